/*
 * Drives one witch who bobs in the air, flies into the farm on a timer, drops gold and flies back
 * out. Initialize builds the witch prefab under this object, starts the endless bobbing, loads the
 * settings for the id and pays gold for the time away. A caller passes the current Unix time to
 * AppearanceCheck, and once that time reaches nextAppearanceTime, ForceAppearance flies her in
 * with MoveGo. MoveGo's end runs DropGold, which pays out, sets the next time and after 4 s calls
 * Leave and MoveBack. isInFarm stays true for the trip and blocks a second appearance until
 * MoveBack finishes.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using Animator = UnityEngine.Animator;

public class GoldBarMagicianController : L2_MonoBehaviour
{
    private string magicianId;
    /// <summary>
    /// Loaded by Reload and read by every timing and payout step; Absense and
    /// UpdateNextAppearanceTime write nextAppearanceTime into it.
    /// </summary>
    private MagicGroundSetting.RealMagicianData realMagicianData;

    public void Initialize(string setMagicianId)
    {
        magicianTF = base.transform;


        // Only the id "Sakura" gets its own prefab, start point and target x; every other id
        // shares the second branch.
        if (setMagicianId == "Sakura")
        {
            newGO = (GameObject) Instantiate(Asset.Load("Ver2SakuraWitch_Prefab", typeof(GameObject)) as GameObject);
            newGO.transform.parent = magicianTF;
            moveTF = newGO.transform;
            magicianTF.localPosition = new Vector3(2744, 1264, magicianTF.localPosition.z);
            derectionXPosition = -50;
        }
        else
        {
            newGO = (GameObject) Instantiate(Asset.Load("Ver2FukatsuWitch_Prefab", typeof(GameObject)) as GameObject);
            newGO.transform.parent = magicianTF;
            moveTF = newGO.transform;
            magicianTF.localPosition = new Vector3(2744, 1364, magicianTF.localPosition.z - 50);
            derectionXPosition = 150;
        }

        // The witch stays hidden until an appearance. moveTF must be set before FlyMove, and
        // magicianId before Reload and Absense, which look it up.
        moveTF.gameObject.SetActive(false);
        _anim = moveTF.GetComponent<Animator>();
        moveTF.localScale = new Vector3(0.3f, 0.3f, 1f);
        moveTF.localPosition = new Vector3(0f, 0f, 0f);
        FlyMove();
        magicianId = setMagicianId;
        Reload();
        Absense();
    }

    public void Reload()
    {

        realMagicianData = MagicGroundSetting.GetRealMagicianData(magicianId);
    }

    public void AppearanceCheck(int unixTime)
    {
        // Does nothing while the witch is disabled, already on her trip, or before her next time.
        if (!realMagicianData.isEnable)
        {
            return;
        }

        if (isInFarm)
        {
            return;
        }

        if (unixTime < realMagicianData.nextAppearanceTime)
            return;

        ForceAppearance();

    }

    public void ForceAppearance()
    {

        isInFarm = true;
        moveTF.gameObject.SetActive(true);
        moveTF.Find("Front/Cane/bag_empty").gameObject.SetActive(false);
        moveTF.Find("Front/Cane/bag_full").gameObject.SetActive(true);
        moveTF.Find("Front/Cane/bag_full").gameObject.GetComponent<SpriteRenderer>().color =
            new Color(1, 1, 1, 1);
        // Integer Random.Range makes the target y fall between 386 and 435; the x comes from
        // Initialize.
        MoveGo(derectionXPosition, 411 + UnityEngine.Random.Range(-25, 25));
    }

    public void FirstAppearance()
    {
        //  損リセット
		TaskAllClear();
        // Clearing all tasks also stops the bobbing loop and any flight in progress, so FlyMove is
        // started again before she is placed directly in the farm.
        FlyMove();


        isInFarm = true;
        moveTF.gameObject.SetActive(true);
        if (magicianId == "Kyouka")
        {
            magicianTF.localPosition = new Vector3(150, 408, magicianTF.localPosition.z);
        }
        else
        {
            magicianTF.localPosition = new Vector3(50, 408, magicianTF.localPosition.z);
        }

        moveTF.Find("Front/Cane/bag_empty").gameObject.SetActive(true);
        moveTF.Find("Front/Cane/bag_full").gameObject.SetActive(false);
        moveTF.Find("goldIngot").gameObject.SetActive(false);
        moveTF.Find("light").gameObject.SetActive(false);

        _anim.Play("Witch_front_move", 0, 0);

        // Counts as a visit: the stored last-visit time and the next appearance are both reset
        // from now.
        UpdateNextAppearanceTime();

        // After 2 s she flies out again; no gold is dropped on this first visit.
        AddWaitTask("wait", 2,()=>{},()=>
        {
            isInFarm = false;
            MoveBack(-1754f, 1394);
        });
    }

    private void Absense()
    {
        if (!realMagicianData.isEnable)
        {
            return;
        }

        // A stored time of 0 means no visit has been recorded, so no catch-up payout is made.
        int lastAccessTime = UserData.GetGoldMagicianLastVisitTime(magicianId);
        if (lastAccessTime == 0)
        {
            return;
        }
        //レジュメ機能作ってない段階では過大金貨支給事件が勃発するので開始前は動かさない

        int elapsedTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() - lastAccessTime;

        // Example: with a 600 s cycle and 1500 s away, 2 whole cycles pay 2 × dropCount gold, the
        // 300 s left over put the next appearance 300 s from now, and the last visit is saved as
        // 300 s ago.
        int absenseGoldCount = elapsedTime / realMagicianData.cycle;
        int absenseGoldCountSurplus = elapsedTime % realMagicianData.cycle;
        MagicGroundController.DropGoldFromWitch(realMagicianData.dropCount * absenseGoldCount, true);
        // The leftover seconds count toward the next visit, and the last visit is stored one cycle
        // before it, so saved state matches a normal visit.
        realMagicianData.nextAppearanceTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() + realMagicianData.cycle - absenseGoldCountSurplus;

        UserData.SetGoldMagicianLastVisitTime(magicianId,
            realMagicianData.nextAppearanceTime - realMagicianData.cycle);
    }

    private void Leave()
    {
        // The Back bags are used because MoveBack plays the back-facing animation.
        moveTF.Find("Back/Cane/bag_empty").gameObject.SetActive(true);
        moveTF.Find("Back/Cane/bag_full").gameObject.SetActive(false);
        MoveBack(-1754f, 1394);
    }

    private void UpdateNextAppearanceTime()
    {
        int unixTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime();
        UserData.SetGoldMagicianLastVisitTime(magicianId, unixTime);
        // The next visit is due 8 s short of a full cycle after now, for example 592 s later for a
        // 600 s cycle, while the stored last visit is exactly now.
        realMagicianData.nextAppearanceTime = unixTime + realMagicianData.cycle - 8;
    }

    private void DropGold()
    {
        //  小判追加
        MagicGroundController.DropGoldFromWitch(realMagicianData.dropCount);
        //  次回の登場時間を調整
        UpdateNextAppearanceTime();

        // Gold and timing are settled before the motions start, so the next appearance is counted
        // from the drop, not from her exit.
        BagEmptyMotion();
        DropGoldMotion();
        // Leave, and with it the flight out, begins 4 s after the drop.
        AddWaitTask("wait", 4,()=>{},()=>
        {
            Leave();
        });
    }

    //	上下運動
    private void FlyMove()
    {
        // Bobs moveTF 20 units up and back with two 1.5 s QuinticJump tasks named "FlyMove"; the
        // second task's end calls FlyMove again, so the loop runs until TaskAllClear removes it.
        float startY = moveTF.localPosition.y;
        Action endFunction = () => { };

        AddAnimationTask(
            "FlyMove",1.5f,0,0,startY
    		,moveTF.localPosition.y+20f
    		,L3_Easing.QuinticJump,null,null,
            (float r) => {
                moveTF.localPosition = new Vector3(moveTF.localPosition.x, r,moveTF.localPosition.z);
            }
            ,endFunction
        );
        startY = moveTF.localPosition.y;
        endFunction = () => { FlyMove();};
        AddAnimationTask(
            "FlyMove",1.5f,0,0, startY
    		,moveTF.localPosition.y-20f
    		,L3_Easing.QuinticJump,null,null,
            (float r) => {
                moveTF.localPosition = new Vector3(moveTF.localPosition.x, r,moveTF.localPosition.z);
            }
            ,endFunction
        );
    }


    GameObject newGO;

//--------------------------------------------------------------------------------------------
//    前後運動
//--------------------------------------------------------------------------------------------

    private int goldCount = 1;

    /// <summary>
    /// True from the moment an appearance starts until MoveBack ends; AppearanceCheck returns early
    /// while it is set.
    /// </summary>
    public bool isInFarm;

    private Transform magicianTF;
    private Transform moveTF;
    private Transform imageTF;

    private Animator _anim;

    /// <summary>
    /// Shared by the two tasks of MoveGo or MoveBack: the X task only stores its value here, and
    /// the Y task writes both axes.
    /// </summary>
    private float Xposition;

    /// <summary>
    /// Target x for ForceAppearance; Initialize overwrites any value set in the inspector.
    /// </summary>
    [SerializeField]
    private float derectionXPosition;

    private string selfMagicianId;

    private void MoveGo(float xPoint, float ypoint)
    {
        moveTF.Find("goldIngot").gameObject.SetActive(false);
        moveTF.Find("light").gameObject.SetActive(false);
        _anim.Play("Witch_front_move", 0, 0);

        // Both tasks get the same 7 to 9 s duration, so x and y arrive together and DropGold fires
        // once, from the Y task.
        float duration = UnityEngine.Random.Range(-1f, 1f);

        float startX = magicianTF.localPosition.x;

        Action endFunction = () => { };

        AddAnimationTask(
            "DirectionMoveX",8f+duration,0, 0, startX, xPoint, L3_Easing.QuadraticOut,null,null,
            (float r) => { Xposition = r;}, endFunction
        );

        float startY = magicianTF.localPosition.y;
        endFunction = () => { DropGold(); };
        AddAnimationTask(
            "DirectionMoveY",8f+duration,0, 0, startY, ypoint, L3_Easing.QuinticOut,null,null,
            (float r) =>
            {
                magicianTF.localPosition = new Vector3(Xposition, r, magicianTF.localPosition.z);
            }, endFunction
        );
    }

    private void MoveBack(float xPoint, float ypoint)
    {
        // The flight out takes 5 s with QuadraticIn easing, so she speeds up as she leaves.
        _anim.Play("Witch_back_move", 0, 0);

        float startX = magicianTF.localPosition.x;

        Action endFunction = () => { };

        AddAnimationTask(
            "DirectionMoveX",5f, 0, 0, startX, xPoint, L3_Easing.QuadraticIn,null,null,
            (float r) => { Xposition = r;}, endFunction
        );

        float startY = magicianTF.localPosition.y;
        endFunction = () =>
        {
            // At the end she is parked back at the offscreen point and hidden, and clearing
            // isInFarm lets AppearanceCheck send her again.
            isInFarm = false;
            magicianTF.localPosition = new Vector3(2744, 1264, magicianTF.localPosition.z);
            moveTF.gameObject.SetActive(false);
        };
        AddAnimationTask(
            "DirectionMoveY",5f, 0, 0, startY, ypoint, L3_Easing.QuadraticIn,null,null,
            (float r) => {magicianTF.localPosition = new Vector3(Xposition, r, magicianTF.localPosition.z);
            }, endFunction
        );
    }

    private void DropGoldMotion()
    {
        // Shows the gold ingot and light while the deliver animation plays; MoveGo hides both
        // again on the next appearance.
        _anim.Play("Witch_front_deliver", 0, 0);
        moveTF.Find("goldIngot").gameObject.SetActive(true);
        moveTF.Find("light").gameObject.SetActive(true);
        goldCount++;
        Action endFunction = () => { };
        AddWaitTask("Step2", 3,null, endFunction);
    }

    private void BagEmptyMotion()
    {
        // Both bags are shown and the empty one is made transparent. Over 1 s the empty bag fades
        // in as the full one fades out, and the full bag is hidden at the end.
        moveTF.Find("Front/Cane/bag_empty").gameObject.SetActive(true);
        moveTF.Find("Front/Cane/bag_full").gameObject.SetActive(true);
        moveTF.Find("Front/Cane/bag_empty").gameObject.GetComponent<SpriteRenderer>().color =
            new Color(1, 1, 1, 0);
        Action endFunction = () =>
        {
            moveTF.Find("Front/Cane/bag_full").gameObject.SetActive(false);
        };

        AddAnimationTask(
            "BagEmptyMotion",1f,0,0, 0, 1, L3_Easing.Linear,null,null,
            (float r) =>
            {
                moveTF.Find("Front/Cane/bag_empty").gameObject.GetComponent<SpriteRenderer>().color =
                    new Color(1, 1, 1, r);
                moveTF.Find("Front/Cane/bag_full").gameObject.GetComponent<SpriteRenderer>().color =
                    new Color(1, 1, 1, 1 - r);
            }, endFunction
        );
    }
}
