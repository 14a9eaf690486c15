/*
 * Animates one gold bar that flies outward and then turns into a medal that travels to a fixed
 * target. Initialize resets the transform and starts a chain of steps. Step1 throws the bar
 * outward in a random direction while it spins, and the end of the spin task calls Step2. Step2
 * waits a short random time and then calls Step3. Step3 swaps the bar for a spawned FlyingMedal,
 * moves it under the shared static paradeObject and slides it through three points, then notifies
 * the combo controller. It also shows a header effect and, two seconds later, destroys the effect,
 * the medal and this object.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class FlyingGoldController : L2_MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and assigned by FlyingGoldManager.Initialize; it must be set before
    /// any instance reaches Step3, which reparents the medal under it.
    /// </summary>
    public static Transform paradeObject;

    public void Initialize()
    {
        TF = this.transform;
        TF.localScale = new Vector3(1f, 1f, 1f);
        TF.localPosition = new Vector3(0f, 0f, 0f);
        // Cached because Step1 animates this child and Step3 reparents it.
        goldBarImage = TF.Find("RotateParent/GoldBarImage");

        gameObject.SetActive(true);

        Step1();
    }

    void Step1()
    {
        Transform rotateParent = TF.Find("RotateParent");
        // Random.Range with ints excludes the upper bound, so the parent gets a whole-degree angle
        // from 0 to 359; since the bar then moves only along its local x, this angle picks the
        // direction it flies.
        rotateParent.eulerAngles = new Vector3(0f, 0f, Random.Range(0, 360));

        // Both Step1 tasks use this one duration, so the outward move and the spin finish
        // together.
        float duration = Random.Range(0.5f, 0.8f);


        float startX = 0;
        float endX = Random.Range(100f, 600f);
        AddAnimationTask("Step1X", duration, 0, 0, startX, endX, L3_Easing.QuarticOut,()=>{},()=>{},
        (float r) =>
        {
            goldBarImage.localPosition = new Vector3(r, 0f, 0);
        }
        ,()=>{});


        float startR = Random.Range(0f, 90f);
        float endR = Random.Range(200f, 360f);
        // Only this task's end starts Step2; the end callback of the X task does nothing.
        AddAnimationTask("Step1Rotate", duration, 0, 0, startR, endR, L3_Easing.QuarticOut,()=>{},()=>{},
        (float r) =>
        {
            goldBarImage.eulerAngles = new Vector3(0, 0, r);
        }
        ,()=>
        {
            Step2();
        });
    }

    void Step2()
    {
        // A random pause of 0 to 0.5 s before the bar is swapped for a medal.
        AddWaitTask("Step2_Wait", Random.Range(0, 0.5f),()=>{},()=>{
            Step3();
        });
    }

    void Step3()
    {
        // Setting Transform.parent keeps the world position, so the bar's localPosition is now
        // read in Parent's space, and the medal placed under the same Parent can copy it directly.
        goldBarImage.parent = TF.Find("Parent");


        GameObject newFlyingMedalGo = (GameObject)Instantiate(Asset.Load("FlyingMedal", typeof(GameObject)) as GameObject);
        Transform flyingMedalTF = newFlyingMedalGo.transform;
        Transform img = flyingMedalTF.Find("FlyingMedal");


        flyingMedalTF.parent = TF.Find("Parent");
        flyingMedalTF.localScale = new Vector3(1f, 1f, 1f);
        flyingMedalTF.localPosition = goldBarImage.localPosition;

        // Only the bar's sprite is hidden; its object goes away when this root is destroyed at the
        // end.
        goldBarImage.GetComponent<SpriteRenderer>().enabled = false;

        goldBarImage.eulerAngles = new Vector3(0, 0, 0);

        flyingMedalTF.eulerAngles = new Vector3(0f, 0f, 0f);
        img.Find("effect2").gameObject.SetActive(false);
        newFlyingMedalGo.transform.Find("effect1").gameObject.SetActive(false);
        newFlyingMedalGo.transform.Find("effect2").gameObject.SetActive(false);
        // Scales every Step3 timing: each of the first two hops lasts 0.05 × 2 = 0.1 s, and the
        // final leg and the header wait last 0.1 × 2 = 0.2 s.
        float nextTime = 2f;

        // Reparenting again keeps the world position, so startPosition below is the same spot read
        // in paradeObject's space; the local scale is reset because keeping world scale under a
        // new parent can change it.
        flyingMedalTF.parent = paradeObject;
        flyingMedalTF.localScale = new Vector3(1f, 1f, 1f);
        Vector3 startPosition = flyingMedalTF.localPosition;
        Vector3 lastPosition = new Vector3(532, 265, 0);
        // Integer Random.Range gives −50 to 49 on each axis. Example: start (300, 0) with offset
        // (20, −10) gives first (320, −10) and second (340, 40), since the second point doubles
        // the x offset and adds 50 to y.
        Vector3 randomPoint = new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), 0);
        Vector3 firstPosition = new Vector3(startPosition.x + randomPoint.x, startPosition.y + randomPoint.y, 0);
        Vector3 secondPosition =
            new Vector3(startPosition.x + randomPoint.x * 2, startPosition.y + randomPoint.y + 50, 0);
        Transform effect2 = img.Find("effect2");

        // The three tasks share one name, and each interpolates from the point where the previous
        // one ends, tracing start, first, second and then the fixed lastPosition.
        AddAnimationTask("MedalGet2Animation", 0.05f*nextTime, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,null,null,
            (float r) =>
            {
                flyingMedalTF.localPosition = new Vector3(
                    startPosition.x + (firstPosition.x - startPosition.x) * r,
                    startPosition.y + (firstPosition.y - startPosition.y) * r,
                    0);
            }
        ,null);
        AddAnimationTask("MedalGet2Animation", 0.05f*nextTime, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,null,null,
            (float r) =>
            {
                flyingMedalTF.localPosition =
                    new Vector3(
                        firstPosition.x + (secondPosition.x - firstPosition.x) *
                        r,
                        firstPosition.y + (secondPosition.y - firstPosition.y) *
                        r, 0);
            },()=>{
            
                    // Turns effect2 to lie along the last leg: the vector runs from lastPosition
                    // back to secondPosition, and subtracting 90 degrees makes the effect's local
                    // y axis point that way. Its scale starts at zero so it stays invisible until
                    // the final task grows it.
                    float x1 = secondPosition.x - lastPosition.x;
                    float y1 = secondPosition.y - lastPosition.y;
                    float angle = Mathf.Atan2(y1, x1);
                    effect2.eulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg - 90);
                    effect2.localScale = new Vector3(0, 0, 0);
                    effect2.gameObject.SetActive(true);
                }
            );

        AddAnimationTask("MedalGet2Animation", 0.1f*nextTime, 0, 0,0, 1, com.dornetro.unityLibraries.L2.Easing.Linear,null,null,
            (float r) => {
                // The trail stretches on y from 0 to 150 while the medal covers the final leg.
                effect2.localScale = new Vector3(100, r*150, 100);
                flyingMedalTF.localPosition = new Vector3(
                            secondPosition.x + (lastPosition.x - secondPosition.x)*r,
                            secondPosition.y + (lastPosition.y - secondPosition.y)*r,
                            0);
            }
            ,()=>
            {
                flyingMedalTF.gameObject.SetActive(false);
                // Hides the medal on arrival and reports it to the farm's combo controller.
                Layout_Farm.coinComboController.ArrivalFlyingCoin(0);
            }
        );

        AddWaitTask("medalGet2Animation", 0.1f * nextTime,()=>{},()=>{
            GameObject medalGetAnimation =
                (GameObject) Instantiate(Resources.Load("Scenes/FarmScene/Parade/Prefab/CollectHeaderMedal2"));
            medalGetAnimation.transform.parent = paradeObject;
            medalGetAnimation.transform.localScale = new Vector3(1f, 1f, 1f);
            medalGetAnimation.transform.localPosition = new Vector3(401f, -63f, 0f);

            AddWaitTask("medalGetAnimationDestroyWait", 2, ()=>
            {},()=>{
                Destroy(medalGetAnimation);
                Destroy(flyingMedalTF.gameObject);
                Destroy(gameObject);
            });
        });
    }

    Transform TF;
    Transform goldBarImage;
}
