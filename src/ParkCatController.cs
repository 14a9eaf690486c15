/*
 * Drives a looping sprite-flipbook animation for a cat made of three child renderers: body, tail
 * and heart. Awake caches the renderers, and OnEnable clears the shared animator and queues two
 * independent chains, one named "Animation" for the body and heart and one named "TailAnimation"
 * for the tail. Each chain ends with a task whose callback rebuilds the chain, so both keep
 * looping. Update is what advances every queued task, using the absolute game time.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class ParkCatController : MonoBehaviour {

    public SpriteManager spriteManager;

    private SpriteRenderer catImage;
    private SpriteRenderer tailImage;
    private SpriteRenderer heartImage;

    /// <summary>
    /// One animator holds both chains; clearing it clears both, which is why OnEnable rebuilds both
    /// after AllClear.
    /// </summary>
    private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

    // Use this for initialization
    public void Awake() {

        // Each child must exist under these exact names; if Find returns null, GetComponent throws
        // here.
        catImage = this.transform.Find("Cat").GetComponent<SpriteRenderer>();
        tailImage = this.transform.Find("Tail").GetComponent<SpriteRenderer>();
        heartImage = this.transform.Find("Heart").GetComponent<SpriteRenderer>();

    }

    // Update is called once per frame
    public void Update() {

        // Receives Time.time, the seconds since startup, rather than the frame delta.
        animator.Update(UnityEngine.Time.time);
    }

    public void OnEnable() {
        // Without the clear, each disable/enable cycle would queue another copy of both chains on
        // top of the ones still pending.
        animator.AllClear();
        SetAnimation();
        SetTailAnimation();
    }

    private void SetAnimation() {

        // Both sprites are set back to frame 1 on every rebuild; this is the only place the heart
        // returns to its first frame after the chain sets it to 2 and 3.
        catImage.sprite =           spriteManager.GetSprite("ParkCat_1");
        heartImage.sprite =         spriteManager.GetSprite("ParkCatHeart_1");

        // Only this first body task has a non-zero value in its second argument (3f), unlike the 0
        // in every later task. The body then runs frames 2,3,4,1,2,3,4,1,2,3 at 0.3 each.
        animator.Add("Animation",0.3f, 3f, 0, 1,com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null,null,null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_2");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_3");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_4");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_1");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_2");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_3");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_4");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_1");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_2");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_3");
        });

        // The heart changes to frames 2 and 3 while the body holds on frame 3.
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            heartImage.sprite = spriteManager.GetSprite("ParkCatHeart_2");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            heartImage.sprite = spriteManager.GetSprite("ParkCatHeart_3");
        });
        animator.Add("Animation", 0.3f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            catImage.sprite = spriteManager.GetSprite("ParkCat_4");
        });
        
        // This last task uses 1 instead of 0.3 in its first argument, and its callback re-enters
        // SetAnimation, which resets the sprites and queues the whole sequence again.
        animator.Add("Animation", 1, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            SetAnimation();
        });

    }

    private void SetTailAnimation() {

        tailImage.sprite =           spriteManager.GetSprite("ParkCatTail_1");

        // The random 0.5 to 2 in the second argument varies from one pass to the next. The tail
        // then steps 2,3,4,5,6,1,2,3,4,5,6 at 0.2 each.
        animator.Add("TailAnimation", 0.2f, Random.Range(0.5f, 2), 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            tailImage.sprite = spriteManager.GetSprite("ParkCatTail_2");
        });

        for (int i = 3; i <= 6; i++) {
            // A for-loop variable is shared by every iteration, so without this copy each callback
            // would read the final value 7 and ask for a sprite named "ParkCatTail_7".
            int i_copy = i;
            animator.Add("TailAnimation", 0.2f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
                tailImage.sprite = spriteManager.GetSprite("ParkCatTail_" + i_copy);
            });
        }

        for (int i = 1; i <= 6; i++) {
            int i_copy = i;
            animator.Add("TailAnimation", 0.2f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
                tailImage.sprite = spriteManager.GetSprite("ParkCatTail_" + i_copy);
            });
        }

        // Re-entering SetTailAnimation sets frame 1 and queues a new pass with a fresh random
        // value.
        animator.Add("TailAnimation", 0.2f, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () => {
            SetTailAnimation();
        });

    }

}
