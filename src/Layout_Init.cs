/*
 * Animates a loading indicator. Every half second one more of three period objects appears, and
 * once all three show, they hide together and the cycle restarts.
 */
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_Init : L2_LayoutController
{
    private GameObject[] periodObject;

    private int animationStep;

    private float animationWait;

    private float animationCycle = 0.5f;

    public override void Initialize()
    {
        periodObject = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            periodObject[i] = Find("Init_Period_" + (i + 1));
            periodObject[i].SetActive(false);
        }
        animationStep = 0;
        animationWait = animationCycle;
    }

    public override void Loop()
    {
        // The timer is reset to a full cycle rather than carrying over, so a long frame doesn't
        // shorten the next wait.
        animationWait -= Time.deltaTime;
        if (animationWait > 0)
            return;

        animationWait = animationCycle;
        animationStep++;
        // Step 4 is the blank beat: at 0.5, 1.0 and 1.5 s one, two and three periods show, and at
        // 2.0 s all hide and the step returns to 0.
        if (animationStep > 3)
        {
            for (int i = 0; i < 3; i++)
            {
                periodObject[i].SetActive(false);
            }
            animationStep = 0;
            return;
        }
        for (int i = 0; i < animationStep; i++)
        {
            periodObject[i].SetActive(true);
        }
    }
}
