/*
 * Shows an item count as an image number beside an icon, and on each count-up plays a sound and a
 * short scale pulse on the icon. Initialize must run first because it looks up both children and
 * loads the digit sprites that SetNumber and CountUp use.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class ItemGetCounterController : MonoBehaviour {

    public int nowCount;
    Animator animator = new Animator();

    Transform iconTransform;

    ImageNumber number;
    public void Initialize() {
        number = transform.Find("Count").GetComponent<ImageNumber>();
        number.Initialize(Asset.LoadAllSprite("CommonSprite"));
        iconTransform = transform.Find("Icon");
        number.SetNumber(0);
    }

    void Update() {
        animator.Update(Time.time);
    }

    public void SetNumber(int setNumber) {
        nowCount = setNumber;
        number.SetNumber(nowCount);
    }

    public void CountUp(int upCount) {
        nowCount += upCount;
        number.SetNumber(nowCount);

        // Clearing first restarts the pulse when pickups arrive faster than it lasts.
        animator.AllClear();
        Sound.PlaySE_GetFood();
        animator.Add("IconPoyon", 0.3f, 0, 150, 100f, Animator.Animation.Linear,
           () => {
           }
           ,
           () => {
           }
           ,
           (r) => {
               // Writing the same value to all three axes keeps the icon's proportions while it
               // pulses.
               iconTransform.localScale = new Vector3(r, r, r);
           }
           ,
           () => {
           }
       );
    }

}
