/*
 * Plays an idle loop on a sprite. Each cycle picks one of two frame sets at random and queues
 * timed steps on a library Animator, each of which swaps the sprite. The last step's callback
 * builds the next cycle. Update feeds Time.time to the animator.
 */
using System;
using UnityEngine;

public class FukubukuroCatAnimation : MonoBehaviour {
    public SpriteManager spriteManager;
    private SpriteRenderer SR;
    private string imageName;
    /// <summary>
    /// Every step is added under the name "Animation", and SetAnimation refills the queue from the
    /// last step's callback.
    /// </summary>
    private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

    /// <summary>
    /// spriteManager must be assigned before Awake, because the first cycle fetches sprites right
    /// away.
    /// </summary>
    public void Awake() {
        SR = GetComponent<SpriteRenderer>();
        SetAnimation();
    }

    public void Update() {
        animator.Update(Time.time);
    }

    private void SetAnimation() {
        // With ints, Random.Range(0, 2) returns 0 or 1, so the two variants have even odds each
        // cycle.
        if (UnityEngine.Random.Range(0, 2) == 0) {
            SR.sprite = spriteManager.GetSprite("FukubukuroCat_1_1");

            // Adds frames 1 to 4 twice as eight 0.2-second steps, then one step back to frame 1.
            for (int i = 1; i <= 2; i++) {
                for (int j = 1; j <= 4; j++) {
                    // The for variable is shared by all the lambdas. Without this copy, every
                    // callback would read its final value 5 and request "FukubukuroCat_1_5".
                    int j_copy = j;
                    animator.Add("Animation", 0.2f,
                                 0f, 0f, 0f,
                                 com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                                 null, null, null, () => {
                                     SR.sprite = spriteManager.GetSprite("FukubukuroCat_1_" + j_copy);
                                 });
                }
            }

            animator.Add("Animation", 0.2f,
                         0f, 0f, 0f,
                         com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                         null, null, null, () => {
                             SR.sprite = spriteManager.GetSprite("FukubukuroCat_1_1");
                         });

            // Adds a pause of 0.5 to 1 second whose callback starts the next cycle.
            animator.Add("Animation", UnityEngine.Random.Range(0.5f, 1f),
                         0f, 0f, 0f,
                         com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                         null, null, null, () => {
                             SetAnimation();
                         });
        } else {
            SR.sprite = spriteManager.GetSprite("FukubukuroCat_2_1");

            for (int i = 1; i <= 2; i++) {
                // Variant 2 plays its five frames twice, giving ten steps.
                for (int j = 1; j <= 5; j++) {
                    int j_copy = j;
                    animator.Add("Animation", 0.2f,
                                 0f, 0f, 0f,
                                 com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                                 null, null, null, () => {
                                     SR.sprite = spriteManager.GetSprite("FukubukuroCat_2_" + j_copy);
                                 });
                }
            }

            animator.Add("Animation", 0.2f,
                         0f, 0f, 0f,
                         com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                         null, null, null, () => {
                             SR.sprite = spriteManager.GetSprite("FukubukuroCat_2_1");
                         });

            animator.Add("Animation", UnityEngine.Random.Range(0.5f, 1f),
                         0f, 0f, 0f,
                         com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
                         null, null, null, () => {
                             SetAnimation();
                         });
        }
    }
}
