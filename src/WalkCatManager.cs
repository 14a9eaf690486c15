/*
 * Keeps the farm stocked with walking cats and decides which of them dash. The first Reset on an
 * instance spawns the starting cats: it puts back those that OnDestroy saved as bound for the main
 * shop, adds paid cats not among them and fills up to about three quarters of the level maximum.
 * When the parade controller reports inited, it spawns nine fixed ids instead and stops there.
 * After that, catInCheck adds one cat every 5 s until inFarmCatCount reaches the maximum, and
 * MainShopCatCountCheck adds or removes dashing according to how many cats are bound for the main
 * shop. At most two active cats may dash, counted each time from the live instances.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using System;

public class WalkCatManager : L2_MonoBehaviour
{
    private const float catInCheckWaitCycle = 5f;

    /// <summary>
    /// Main-shop count at which MainShopCatCountCheck makes cats walk and catInCheck stops adding
    /// dashers; Reset raises it to 9 when the parade is inited.
    /// </summary>
    public static int mainShopCatWalkBorder = 5;
    private const int mainShopCatDashBorder = 1;
    private const int mainShopCatDashCount = 1;

    /// <summary>
    /// How many extra off-screen cats each Reset tries to set dashing, always within
    /// maxDashCatCount.
    /// </summary>
    public static int startDashCatCount = 0;
    /// <summary>
    /// Dash chances are percentages checked against Random.Range(0, 100), which gives 0 to 99, so 1
    /// means a 1 in 100 chance and 15 means 15 in 100.
    /// </summary>
    private const int resetDashParcent = 1;
    private const int newCatDashParcent = 15;

    private const int maxDashCatCount = 2;

    public const int walkCatToMainShopPercent = 70;

    /// <summary>
    /// Static so the count outlives scene changes; it is raised by each counted spawn and lowered
    /// by CatOut.
    /// </summary>
    private static int inFarmCatCount = 0;

    private FarmSetting.FarmLevelDataBase farmLevelSetting;

    /// <summary>
    /// Instance field: only the first Reset on this object spawns cats, and later calls only
    /// restart the walking.
    /// </summary>
    private bool initializedByScneChange;

    /// <summary>
    /// Filled by OnDestroy and read by the next first Reset, so cats bound for the main shop
    /// survive a scene change.
    /// </summary>
    private static List<WalkCatController> inMainShopCatSave = new List<WalkCatController>();
    /// <summary>
    /// Cached by MainShopCatCountCheck; catInCheck reads this cached value instead of counting
    /// again.
    /// </summary>
    private static int nowMainShopCatCount = 0;

    public void Initialize()
    {
    	
    }

    private bool dashFlag_temp;
    public void Reset()
    {
		//リセットするので一度クリア
		TaskAllClear();
		
        //ここからずーーーーっと猫生成処理

        //  ここから、メインの店に行っている猫のデータを復帰させていく
		if(!initializedByScneChange){
			initializedByScneChange = true;
			farmLevelSetting = FarmSetting.GetRealFarmLevelData(UserData.Farm_GetFarmLevel());

	        WalkCatSetting.WalkCatListUp();

	        inFarmCatCount = 0;
	        int numberForFarmCatSpawned = 0;
			if (!L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited)
	        {
	            // Integer division: a maximum of 10 gives 30 / 4 = 7 cats.
	            numberForFarmCatSpawned = (farmLevelSetting.maxWalkCatCount * 3) / 4;  //   とりあえず3/4程度で
	        }
	        else{
        		numberForFarmCatSpawned = 9;  //  const 9
        		mainShopCatWalkBorder = 9;
	        }



	        //  ユーザーデータを参照して復帰させていく
	        string[] MilestoneAppealCatIds = {"","lady","ribbonGirl","princess","witch","Baron","KaneZukin","Otohime","Wedding","Maid"};

	        if(L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited){
				// Index 0 is empty, so the loop spawns the nine named ids and then returns. The
				// dash seeding, checks and timers below are skipped, and inFarmCatCount stays 0.
				for (int i = 1; i <= MilestoneAppealCatIds.Length - 1; i++)
				{
					bool dashFlag = dashFlag_temp;
        			WalkCatController.SetNewStart(true, false, dashFlag, MilestoneAppealCatIds[i]);
				}
				return;
	        }

        	//  課金で追加されたキャラは飼い主部屋からどいていく処理
	        string[] PayIds = WalkCatSetting.GetEnablePayCatList();

	        // Each enabled paid cat starts out as not yet placed; restoring a saved cat with that
	        // id marks it as placed.
	        Dictionary<string, bool> isTookOut = new Dictionary<string, bool>();
	        foreach (string id in PayIds)
	        {
	            isTookOut[id] = false;
	        }




			foreach (WalkCatController wcc in inMainShopCatSave)
	        {
	            //  飼い主部屋に遊びに行っている子は除く
	            WalkCatController.SetNewSavedInMainShopCat(wcc);
	            if (isTookOut.ContainsKey(wcc.realWalkCatData.id))
	            {
	                isTookOut[wcc.realWalkCatData.id] = true;
	            }

	            // Restored cats count toward the farm total and use up starting slots, so fewer
	            // fillers are spawned.
	            inFarmCatCount++;
	            numberForFarmCatSpawned--;
	        }

	        //  有料猫が飼い主の部屋にいないのなら、生成する
	        foreach (KeyValuePair<string, bool> item in isTookOut)
	        {
	            // Only paid cats that were not restored are spawned fresh, and each one also uses
	            // up a filler slot.
	            if (item.Value)
	                continue;


				// While two cats already dash, new ones never do; otherwise the 1 percent roll
				// decides.
				if (GetDashCatCount() >= maxDashCatCount)
	            {
	                dashFlag_temp = false;
	            }
	            else if (UnityEngine.Random.Range(0, 100) < resetDashParcent)
	            {
	                dashFlag_temp = true;
	            }
	            else
	            {
	                dashFlag_temp = false;
	            }
	            bool dashFlag = dashFlag_temp;
	            WalkCatController.SetNewStart(true, false, dashFlag, item.Key);
	            inFarmCatCount++;
	            numberForFarmCatSpawned--;
	        }

			// Example: a starting number of 7, three restored cats and one new paid cat leave 3
			// fillers; at zero or below, the loop does not run.
			for (int i = 1; i <= numberForFarmCatSpawned; i++)
	        {
				if (GetDashCatCount() >= maxDashCatCount)
	            {
	                dashFlag_temp = false;
	            }
	            else if (UnityEngine.Random.Range(0, 100) < resetDashParcent)
	            {
	                dashFlag_temp = true;
	            }
	            else
	            {
	                dashFlag_temp = false;
	            }
	            bool dashFlag = dashFlag_temp;
	        	WalkCatController.SetNewStart(true, false, dashFlag);
	            inFarmCatCount++;
	        }
		}
        else{
            //  次に秒針が来たら歩かせに行く処理を再スタートさせる
            WalkCatController.ReStartCoroutine();
        }


        //  散発的にちょっとづつでも走らせる猫を作っていく
        for (int i = 1; i <= startDashCatCount; i++)
        {
            if (GetDashCatCount() >= maxDashCatCount)
            {
                break;
            }

            // For each slot, the first cat found that is not bound for the main shop, not already
            // dashing and off the screen is set dashing; if none qualifies, that slot changes
            // nothing.
            WalkCatController[] cats = WalkCatController.GetInstances();
            foreach (WalkCatController cat in cats)
            {
                if (cat.goingMainShopFlag)
                {
                    continue;
                }
                if(cat.dashFlag){
					continue;
				}
                Vector3 pos = cat.TF.localPosition;
                if (FarmManager.IsInScreen(pos.x, cat.TF.localPosition.y))
                {
                    continue;
                }

                cat.dashFlag = true;
                break;
            }
        }

        //  メインの店に行く猫を復帰させたあと、行動の妥当性を検証する
        MainShopCatCountCheck();

        //　定期的に残りの猫を検査する処理をスタートさせる
        catInCheck();

        //  確認用デバッグ処理
        DebugCatCountCheck();
    }


    void DebugCatCountCheck()
    {
    	// Reschedules itself every second before writing the counts, so the debug display keeps
    	// updating.
    	AddWaitTask("DebugCatCountCheck_wait",1,()=>{
    	},()=>{
            DebugCatCountCheck();
        });

        Layout_Farm.debugCatCount.SetNumber(inFarmCatCount);
        Layout_Farm.debugDashCatCount.SetNumber(GetDashCatCount());
    }

    public void OnDestroy()
    {
        // Replaces the saved list with the cats that have data and are bound for the main shop,
        // keeping their local positions; with no instances, the previous list is kept.
        WalkCatController[] walkCatControllers = WalkCatController.GetInstances();
        if (walkCatControllers == null)
        {
            return;
        }

        //  メインの店で遊んでいるキャラ達を待避させておく処理
        inMainShopCatSave = new List<WalkCatController>();
        foreach (WalkCatController wcc in walkCatControllers)
        {
            if (wcc.realWalkCatData == null)
            {
                continue;
            }

            if (!wcc.goingMainShopFlag)
            {
                continue;
            }

            wcc.positionSave = wcc.TF.localPosition;
            inMainShopCatSave.Add(wcc);
        }
    }

    public void catInCheck()
    {
        // The next check is scheduled first, so the 5 s cycle continues even when this run returns
        // early.
        AddWaitTask("catInCheck_wait",catInCheckWaitCycle,()=>{
    	},()=>{
            catInCheck();
        });

        // Uses the level setting held by Layout_Farm, not the one Reset loaded.
        if (inFarmCatCount >= Layout_Farm.farmLevelSetting.maxWalkCatCount)
        {
            return;
        }
        if (L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited)
        {
            return;
        }
        // A new cat may dash, at 15 in 100, only while fewer than two cats dash and the cached
        // main-shop count is under the walk border.
        if (GetDashCatCount() >= maxDashCatCount)
        {
            catInCheck_temp_bool = false;
        }
        else if (nowMainShopCatCount >= mainShopCatWalkBorder)
        {
            catInCheck_temp_bool = false;
        }
        else if (UnityEngine.Random.Range(0, 100) < newCatDashParcent)
        {
            catInCheck_temp_bool = true;
        }
        else
        {
            catInCheck_temp_bool = false;
        }
        bool dashFlag = catInCheck_temp_bool;
        WalkCatController.SetNewStart(false, false, dashFlag);
        inFarmCatCount++;
    }

    public static void CatOut()
    {
        inFarmCatCount--;
    }

    public static void CaptainCome()
    {
        // This spawn does not raise inFarmCatCount.
        WalkCatController.SetNewStart(false, true, false);
    }

    public static void ForceDash(int dashCatCount,bool conboBonusDash = false)
    {
        // Each requested dasher gets up to 100 random picks, skipping cats that are inactive,
        // already dashing or bound for the main shop; once two cats dash, no more are set.
        WalkCatController[] AllCats = WalkCatController.GetInstances();

        for (int n = 1; n <= dashCatCount; n++)
        {
            bool settingEnd = false;

            int forCount = 0;
            while (!settingEnd)
            {
                forCount++;

                if (forCount > 100)
                    break;

                if (GetDashCatCount() >= maxDashCatCount)
                {
                    break;
                }

                int catNo = UnityEngine.Random.Range(0, AllCats.Length);
                WalkCatController wcc = AllCats[catNo];

                if (!wcc.GO.activeSelf)
                {
                    continue;
                }
                if (wcc.dashFlag)
                {
                    continue;
                }
                if (wcc.goingMainShopFlag)
                {
                    continue;
                }

                wcc.dashFlag = true;
                // Marks the dash so that ForceWalk leaves this cat running.
                wcc.conboBonusDashFlag = conboBonusDash;
                break;
            }
        }
    }

    /// <summary>
    /// Stops dashing on every active cat except those marked as combo-bonus dashers.
    /// </summary>
    public static void ForceWalk()
    {
        WalkCatController[] AllCats = WalkCatController.GetInstances();

        foreach (WalkCatController wcc in AllCats)
        {
            if (!wcc.GO.activeSelf)
            {
                continue;
            }
            if (wcc.conboBonusDashFlag){
				continue;
			}
            
            wcc.dashFlag = false;
        }
    }

    //  現在ダッシュ設定になっている猫の数を数えてくれる
    static WalkCatController[] GetDashCatCount_temp;
    static int GetDashCatCount_count;
    /// <summary>
    /// Counts live on each call and ignores inactive cats; the static scratch fields are
    /// overwritten every time.
    /// </summary>
    private static int GetDashCatCount()
    {
        GetDashCatCount_temp = WalkCatController.GetInstances();
        GetDashCatCount_count = 0;
        foreach (WalkCatController wcc in GetDashCatCount_temp)
        {
            if (!wcc.GO.activeSelf)
            {
                continue;
            }

            GetDashCatCount_count += wcc.dashFlag ? 1 : 0;
        }

        return GetDashCatCount_count;
    }

    //  現在メインの店に行ってフラグがONになっている猫の数を数えてくれる
	static WalkCatController[] InMainShopCount_temp;
	static int InMainShopCount_Count;
    /// <summary>
    /// Same count as GetDashCatCount, but for active cats bound for the main shop.
    /// </summary>
    public static int InMainShopCount()
    {
        InMainShopCount_temp = WalkCatController.GetInstances();
        InMainShopCount_Count = 0;
        foreach (WalkCatController wcc in InMainShopCount_temp)
        {
            if (!wcc.GO.activeSelf)
            {
                continue;
            }

            InMainShopCount_Count += wcc.goingMainShopFlag ? 1 : 0;
        }

        return InMainShopCount_Count;
    }

    //  メインの店にいっている猫の増減に応じてActionを変更する
    public static void MainShopCatCountCheck()
    {
        // Example with the default border of 5: with 0 or 1 cats bound for the shop, one dasher is
        // added only if MainShopController.SetBuyer, called only in that case, returns true. With
        // 5 or more, ordinary dashers stop, and with 2 to 4 nothing changes.
        nowMainShopCatCount = InMainShopCount();
        //	一匹しかいないときは
        if (nowMainShopCatCount <= mainShopCatDashBorder && MainShopController.SetBuyer())
        {
            ForceDash(mainShopCatDashCount);
        }
        else if (nowMainShopCatCount >= mainShopCatWalkBorder)
        {
            ForceWalk();
        }
    }

    /// <summary>
    /// Sets every cat not bound for the main shop dashing with the combo-bonus mark, including
    /// inactive ones and without the two-cat limit, so ForceWalk will not undo it.
    /// </summary>
    public void ForceDashAllCat()
    {
        WalkCatController[] AllCats = WalkCatController.GetInstances();

        foreach (WalkCatController wcc in AllCats)
        {
            if (wcc.goingMainShopFlag)
            {
                continue;
            }

            wcc.dashFlag = true;
            wcc.conboBonusDashFlag = true;
        }
    }

	private bool catInCheck_temp_bool;
}
