/*
 * Builds and drives the battle party. Reset turns the user's filled battle slots and every
 * unlocked extra character into GirlController instances in a static dictionary keyed from 1. It
 * then lays them out, scales them, tunes their attack cycles and hands them to the special attack
 * meter. Static helpers sum attack per second from saved user data, and two of them cache the
 * total in a field that holds -1 until computed. The instance methods send tap attacks, time away,
 * stage clear poses and special attacks to the controllers in that dictionary, so Reset has to run
 * before any of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class GirlManager : L2_MonoBehaviour {

    /// <summary>
    /// Live controllers built by Reset. Keys 1 to normalCharacterCount hold party members in slot
    /// order with empty slots skipped, and the keys after them hold the extra characters. The field
    /// is null until the first Reset, which GetAllPartyMemberTotalAttack checks for.
    /// </summary>
    public static Dictionary<int, GirlController> girlController;
    /// <summary>
    /// Highest limit-over level among the party members from the last Reset; maxLevelInParty is the
    /// highest level among only those members who reach that limit-over level.
    /// </summary>
    public static int maxLimitOverLevelInParty;
    public static int maxLevelInParty;
    /// <summary>
    /// Value from MachineSpec for the current controller count, refreshed on each Reset.
    /// </summary>
    public static float useSSPercentage;
    /// <summary>
    /// -1 marks the total as not yet computed, and the getter below fills it on first use. Reset
    /// instead starts it at 0 and adds each member's attack per second as it builds them.
    /// </summary>
    public static long partyTotalAttackWithoutExCharacter_catch = -1;
    /// <summary>
    /// Cache for the sum over the whole girl list, using the same -1 not-computed marker.
    /// </summary>
    public static long allGirlTotalAttackWithoutExCharacter_catch = -1;

    /// <summary>
    /// A cached 0 is a valid total, so only the -1 marker triggers a recount.
    /// </summary>
    public static long GetPartyTotalAttackWithoutExCharacter() {
        if (partyTotalAttackWithoutExCharacter_catch == -1) {
            ReTotalPartyTotalAttackWithoutExCharacter();
        }
        return partyTotalAttackWithoutExCharacter_catch;
    }

    /// <summary>
    /// Scratch fields are reused by the recount instead of locals, so after a call they hold the
    /// last filled slot processed.
    /// </summary>
    static GirlSetting.RealGirlData realGirlData_temp3;
    static int girlListIndex_temp;
    /// <summary>
    /// Sums attack per second over battle slots 1 to MaxBattleMemberCount from each girl's saved
    /// limit-over level and level rather than from live controllers, so it works before Reset.
    /// Slots with a null or empty id add nothing. Each counted girl gets true as the fourth
    /// argument, and only slot 1 gets true as the fifth. Example: slots 1 and 3 at 120 and 80 per
    /// second with slot 2 empty gives 200.
    /// </summary>
    private static void ReTotalPartyTotalAttackWithoutExCharacter() {
        partyTotalAttackWithoutExCharacter_catch = 0;
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++) {
            string battleMemberId = UserData.GetBattleMemberId(i);
            if (battleMemberId == null) {
                continue;
            }
            if (battleMemberId == string.Empty) {
                continue;
            }
            // Level and limit-over lookups are keyed by the slot's girl-list index, not by the
            // slot number.
            girlListIndex_temp = UserData.GetBattleMemberGirlListIndex(i);
            realGirlData_temp3 = GirlSetting.GetRealGirlData(
                battleMemberId,
                UserData.GetGirlLimitOverLevel(girlListIndex_temp),
                UserData.GetGirlLevel(girlListIndex_temp),
                true,
                i == 1
            );
            partyTotalAttackWithoutExCharacter_catch += realGirlData_temp3.attackPerSecond;
        }
    }

    public static long GetAllGirlTotalAttackWithoutExCharacter() {
        if (allGirlTotalAttackWithoutExCharacter_catch == -1) {
            ReTotalAllGirlTotalAttackWithoutExCharacter();
        }
        return allGirlTotalAttackWithoutExCharacter_catch;
    }

    static GirlSetting.RealGirlData realGirlData_temp;
    /// <summary>
    /// Sums attack per second over every filled girl-list index from 1 to MaxGirlListIndex, whether
    /// or not the girl is in the party. Membership and slot-1 status are passed in, so each girl's
    /// computed data reflects her current place in the party.
    /// </summary>
    private static void ReTotalAllGirlTotalAttackWithoutExCharacter() {
        allGirlTotalAttackWithoutExCharacter_catch = 0;
        // Here this local holds slot 1's girl-list index, not a slot number like the field of the
        // same name.
        int leaderPositionNumber = UserData.GetBattleMemberGirlListIndex(1);
        // Holds the girl-list indexes of slots 1 to MaxBattleMemberCountWithOutExCharacter; an
        // empty slot still adds whatever index UserData returns for it.
        List<int> battleMemberGirlListIndex = new List<int>();
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) {
            battleMemberGirlListIndex.Add(UserData.GetBattleMemberGirlListIndex(i));
        }

        for (int i = 1; i <= GirlSetting.MaxGirlListIndex; i++) {
            if (UserData.GetGirlListId(i) == null) {
                continue;
            }
            if (UserData.GetGirlListId(i) == string.Empty) {
                continue;
            }
            // Example: if slot 1 maps to list index 7 and slot 2 to index 3, index 7 is passed as
            // member and leader, index 3 as member only, and index 5 as neither.
            realGirlData_temp = GirlSetting.GetRealGirlData(
                UserData.GetGirlListId(i),
                UserData.GetGirlLimitOverLevel(i),
                UserData.GetGirlLevel(i),
                battleMemberGirlListIndex.IndexOf(i) == -1 ? false : true,
                i == leaderPositionNumber
            );
			allGirlTotalAttackWithoutExCharacter_catch += realGirlData_temp.attackPerSecond;
        }
    }

    /// <summary>
    /// Sums the live controllers, extra characters included, so the result reflects the party as
    /// Reset built it; it returns 0 before the first Reset.
    /// </summary>
    public static long GetAllPartyMemberTotalAttack() {
        if (girlController == null) {
            return 0;
        }
        long allMemberTotalAttack = 0;
        foreach (KeyValuePair<int, GirlController> pair in girlController) {
            allMemberTotalAttack += pair.Value.GetRealGirlData().attackPerSecond;
        }
        return allMemberTotalAttack;
    }

    /// <summary>
    /// Unlike GetPartyTotalAttackWithoutExCharacter, this recomputes on every call and touches no
    /// cache.
    /// </summary>
    public static long GetPartyTotalAttackWithoutExCharacter_ForMusouGiri() {
        return ReTotalPartyTotalAttackWithoutExCharacter_ForMusouGiri();
    }

    private static long ReTotalPartyTotalAttackWithoutExCharacter_ForMusouGiri() {
        long playTotalAttackWithoutExCharacter = 0;
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++) {
            int girlListIndex = UserData.GetBattleMemberGirlListIndex(i);
            // Here a girl-list index of 0 marks an empty slot, and the id comes from the girl list
            // rather than from the battle-member id that the cached recount checks.
            if (girlListIndex == 0) {
                continue;
            }
            GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(
                UserData.GetGirlListId(girlListIndex),
                UserData.GetGirlLimitOverLevel(girlListIndex),
                UserData.GetGirlLevel(girlListIndex),
                true,
                i == 1    //リーダーだったら
            );
            playTotalAttackWithoutExCharacter += realGirlData.attackPerSecond;
        }
        return playTotalAttackWithoutExCharacter;
    }

    /// <summary>
    /// Counts from the last Reset; together they give the highest dictionary key, normal plus ex.
    /// </summary>
    int normalCharacterCount = 0;
    int exCharacterCount = 0;

    /// <summary>
    /// Slot number from UserData, used as a dictionary key; TapAttack triggers the controller
    /// stored under it first.
    /// </summary>
    int leaderPositionNumber;
    GirlController leaderGirlController;

    /// <summary>
    /// Rebuilds the party from saved data and must finish before the instance methods below run,
    /// since they read girlController and leaderGirlController. The order matters: normal members
    /// are created first so extra characters take the keys after them, positions need the final
    /// count, and the meter and analytics see the finished dictionary.
    /// </summary>
    public void Reset() {
        maxLimitOverLevelInParty = 0;
        maxLevelInParty = 0;
        girlController = new Dictionary<int, GirlController>();
        // Both totals are rebuilt by the adds below: the first from normal members only, and
        // realTotalAttackParSecond from extra characters too.
        partyTotalAttackWithoutExCharacter_catch = 0;
        realTotalAttackParSecond = 0;

        normalCharacterCount = 0;
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) {
            string id = UserData.GetBattleMemberId(i);

            if (id == null) {
                continue;
            }
            if (id == string.Empty) {
                continue;
            }
            // Keys are packed: with slots 1 and 3 filled and slot 2 empty, slot 3's girl goes to
            // key 2.
            normalCharacterCount++;
            girlController[normalCharacterCount] = GirlController.MakeNewGirl();
            girlController[normalCharacterCount].enabeleBattleAction = true;
            girlController[normalCharacterCount].Reset(
                normalCharacterCount,
                id
                , false
            );
            partyTotalAttackWithoutExCharacter_catch += girlController[normalCharacterCount].attackPerSecond;
            realTotalAttackParSecond += girlController[normalCharacterCount].attackPerSecond;
            // A higher limit-over level resets the level record to 1 so that the next check takes
            // this girl's level. Example: (limit-over 2, level 50), then (3, 10), then (3, 40)
            // ends at limit-over 3 and level 40.
            if (maxLimitOverLevelInParty < girlController[normalCharacterCount].GetRealGirlData().limitOverLevel) {
                maxLimitOverLevelInParty = girlController[normalCharacterCount].GetRealGirlData().limitOverLevel;
                maxLevelInParty = 1;
            }
            if (maxLimitOverLevelInParty == girlController[normalCharacterCount].GetRealGirlData().limitOverLevel
                && maxLevelInParty < girlController[normalCharacterCount].GetRealGirlData().level
            ) {
                maxLevelInParty = girlController[normalCharacterCount].GetRealGirlData().level;
            }
        }

        leaderPositionNumber = UserData.GetLeaderPositionNumber();
        // The dictionary indexer throws if no member was built under the leader position, so that
        // number must be one of the packed keys above.
        leaderGirlController = girlController[leaderPositionNumber];

        string[] exCharacterList = GirlSetting.GetExCharacterIdList();
        exCharacterCount = 0;
        foreach (string id in exCharacterList) {
            // Extra characters with a saved level of 0 are skipped, so only unlocked ones join the
            // battle.
            if (UserData.GetExCharacterLevel(id) == 0) {
                continue;
            }
            exCharacterCount++;
            girlController[normalCharacterCount + exCharacterCount] = GirlController.MakeNewGirl();
            girlController[normalCharacterCount + exCharacterCount].enabeleBattleAction = true;
            girlController[normalCharacterCount + exCharacterCount].Reset(
                normalCharacterCount + exCharacterCount,
                id
                , true
            );
            realTotalAttackParSecond += girlController[normalCharacterCount + exCharacterCount].attackPerSecond;
        }

        // When at least one member exists, index ends equal to girlController.Count: it starts at
        // 1 and rises once per extra character and once per member from key 2 on.
        int index = 1;
        //ポジション調整
        {

            // Key 1 takes position 1, extra characters take the next positions, and members from
            // key 2 onward follow. Example with 3 members and 2 extras: key 1 goes to position 1,
            // keys 4 and 5 to positions 2 and 3, and keys 2 and 3 to positions 4 and 5.
            Dictionary<int, Vector3> positionSetting = BattleGirlPositionSetting.GetBattlePosition(girlController.Count);
            girlController[index].TF.localPosition = positionSetting[index];


            for (int i = 1; i <= exCharacterCount; i++) {
                index++;
                girlController[normalCharacterCount + i].TF.localPosition = positionSetting[index];

                if (UserData.Setting_IsMiniCharacter() == false) {
                    girlController[normalCharacterCount + i].TF.localScale = new Vector3(1f, 1f, 1f);
                }
                else {
                    girlController[normalCharacterCount + i].TF.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                }
            }

            for (int i = 2; i <= normalCharacterCount; i++) {
                index++;
                girlController[i].TF.localPosition = positionSetting[index];

                if (UserData.Setting_IsMiniCharacter() == false) {
                    girlController[i].TF.localScale = new Vector3(1f, 1f, 1f);
                }
                else {
                    girlController[i].TF.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                }
            }

            // Applies the same scale to every controller, which also covers key 1, skipped by both
            // loops above.
            foreach (KeyValuePair<int, GirlController> pair in girlController) {
                if (UserData.Setting_IsMiniCharacter() == false) {
                    pair.Value.TF.localScale = new Vector3(1f, 1f, 1f);
                }
                else {
                    pair.Value.TF.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
            }

        }
        // Computed only after the dictionary is complete because it takes the total count.
        useSSPercentage = MachineSpec.GetUseSSPercentage(girlController.Count);
        foreach (KeyValuePair<int, GirlController> pair in girlController) {
            pair.Value.PositionAdjust();
            // The magnification table is indexed by the total controller count, so it needs an
            // entry for every possible party size.
            pair.Value.AttackCycleAdjust(GirlSetting.battleMemberCountAttackCycleMagnification[normalCharacterCount + exCharacterCount]);
        }
        Layout_Battle.specialAttackMeterManager.Initialize(girlController);

        Analysis.SentPartyTotalAttack(GetAllPartyMemberTotalAttack());

        // Find looks up these exact child paths; if a child is missing, Find returns null and the
        // SetActive call throws. Here the battle slot i is also used as the dictionary key.
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) {
            if (UserData.GetBattleMemberId(i) == "Ver2Diamond") {
                girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/troso/head/3 ").gameObject.SetActive(false);
                girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/horse/horse_troso1/horse_neck/horse_head/2").gameObject.SetActive(false);
                girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/back_effect5").gameObject.SetActive(false);
                girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/back_effect4").gameObject.SetActive(false);
            }

        }

        // Runs only when 20 or more controllers were placed. It hides further effect children on
        // the listed prefabs for members from slot 2 on and leaves slots 5, 12 and 19 untouched.
        // Example: 15 members plus 5 extras gives index 20 and enables this block.
        if (index >= 20) {
            for (int i = 2; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) {
                if (i == 5 || i == 12 || i == 19) { continue; }

                string id = UserData.GetBattleMemberId(i);
                // Only null is skipped here; an empty id matches no case and so does nothing.
                if (id == null) { continue; }

                switch (id) {
                    case "Ver2Amaterasu":
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/effect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect2").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect3").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect4").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect5").gameObject.SetActive(false);
                        break;

                    case "Ver2Tsukuyomi":
                        girlController[i].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/effect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/1").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/2").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/3").gameObject.SetActive(false);
                        break;

                    case "Ver2Ruby":
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/red_light4").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect2").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect3").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/red_light1").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/skirt/red_light3").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/chair_leg_back/red_light2").gameObject.SetActive(false);
                        break;

                    case "Ver2Raijin":
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/cloud/thunder7").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/cloud/effect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/troso/arm_right2/arm_right1/stick").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_front").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object2").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object3").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object4").gameObject.SetActive(false);
                        break;

                    case "Ver2Fujin":
                        girlController[i].TF.Find("SRImage/Ver2Fujin_Prefab(Clone)/cloud/effect").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Fujin_Prefab(Clone)/cloud/thunder7").gameObject.SetActive(false);
                        break;

                    case "Ver2Michael":
                        girlController[i].TF.Find("SRImage/Ver2Michael_Prefab(Clone)/troso1/wing_left2/wing_light_left").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Michael_Prefab(Clone)/troso1/wing_right2/wing_light_right").gameObject.SetActive(false);
                        break;

                    case "Ver2Uriel":
                        girlController[i].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light1").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light2").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light3").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/book/book_light").gameObject.SetActive(false);
                        break;

                    case "Ver2Gabriel":
                        girlController[i].TF.Find("SRImage/Ver2Gabriel_Prefab(Clone)/troso1/letter").gameObject.SetActive(false);
                        break;

                    case "Ver2Diamond":
                        girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/4").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/5").gameObject.SetActive(false);
                        break;
                    case "Ver2Emerald":
                        girlController[i].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/greenlight").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/drogon_neck/drogon_head/drogon_jewel_light").gameObject.SetActive(false);
                        girlController[i].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/drogon_neck/drogon_head/drogon_jewel_light2").gameObject.SetActive(false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// タップアタックの処理です
    /// </summary>
    public void TapAttack() {
        // No tap attack happens at all while battle progress is disabled.
        if (BattleManager.enableBattleProgress == false) {
            return;
        }

        // Among the normal members only the leader reacts to a tap; every extra character then
        // taps too, followed by SummonExManager.
        leaderGirlController.TapAttack();

        foreach (KeyValuePair<int, GirlController> pair in girlController) {
            if (pair.Value.isExCharacter) {
                pair.Value.TapAttack();
            }
        }

        SummonExManager.TapAttack();

    }

    /// <summary>
    /// ゲームを離れている間の処理です
    /// </summary>
    public void Absence(int battleSceneStayTimeGap) {
        // Passes the away time unchanged to each controller, extra characters included.
        foreach (KeyValuePair<int, GirlController> pair in girlController) {
            pair.Value.Absence(battleSceneStayTimeGap);
        }
    }

    public void StageClearAction() {
        foreach (KeyValuePair<int, GirlController> pair in girlController) {
            // Each girl gets a random delay between 0 and 0.1, so the poses start at slightly
            // different moments.
            pair.Value.GutsPose(UnityEngine.Random.Range(0f, 0.1f), 3);
        }

    }

    /// <summary>
    /// Sum of attackPerSecond over all controllers, extra characters included, set by Reset. Both
    /// special attack methods pass it to SpecialAttack as the attack base.
    /// </summary>
    long realTotalAttackParSecond;

    public SpecialAttack.SpecialAttackResult SpecialAttackFire(int battleMenberIndex) {
        List<SpecialAttack.SpecialAttackSetting> settingList = new List<SpecialAttack.SpecialAttackSetting>();
        settingList.Add(girlController[battleMenberIndex].GetRealGirlData().specialAttackSetting);
        // The SpecialAttackManager lists are replaced rather than added to, so only this girl's
        // cut-in and effect remain from any earlier attack.
        SpecialAttackManager.allCutIn = new List<string>();
        SpecialAttackManager.allCutIn.Add(girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInGirlImage);
        SpecialAttackManager.cutInImages = new Dictionary<string, string>();
        SpecialAttackManager.cutInImages[girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInGirlImage] = girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInBaseImage;
        SpecialAttackManager.effectName = new List<string>();
        SpecialAttackManager.effectName.Add(girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.effectPrefabName);
        // Cancelling the pending task first means a second special attack during the wait replaces
        // it, so only the latest girl's motion stays queued.
        TaskCancel("SpecialAttackGirlMotionWait");
        // The first callback is empty; the second starts the firing girl's special attack motion
        // when the task runs.
        AddWaitTask(
            "SpecialAttackGirlMotionWait",
            1.5f,
            () => {
            },
            () => {
                girlController[battleMenberIndex].SpecialAttackMotion();
            }
        );

        // Damage is based on the whole party's live attack total, not only on the firing girl's.
        return SpecialAttack.SpecialAttackFire(realTotalAttackParSecond, settingList.ToArray());

    }

    public SpecialAttack.SpecialAttackResult SpecialAttackFire_AllMember(int[] memberList) {
        List<SpecialAttack.SpecialAttackSetting> settingList = new List<SpecialAttack.SpecialAttackSetting>();
        SpecialAttackManager.allCutIn = new List<string>();
        SpecialAttackManager.cutInImages = new Dictionary<string, string>();
        SpecialAttackManager.effectName = new List<string>();
        foreach (var targetMember in memberList) {
            // Members without a special attack setting add no setting, cut-in or effect, but the
            // motion task below still calls SpecialAttackMotion on every listed member.
            if (girlController[targetMember].GetRealGirlData().specialAttackSetting == null) {
                continue;
            }
            settingList.Add(girlController[targetMember].GetRealGirlData().specialAttackSetting);
            SpecialAttackManager.allCutIn.Add(girlController[targetMember].GetRealGirlData().specialAttackImageSetting.cutInGirlImage);
            // If two members share a cut-in girl image, the dictionary keeps the last base image
            // while allCutIn lists the image twice.
            SpecialAttackManager.cutInImages[girlController[targetMember].GetRealGirlData().specialAttackImageSetting.cutInGirlImage] = girlController[targetMember].GetRealGirlData().specialAttackImageSetting.cutInBaseImage;
            SpecialAttackManager.effectName.Add(girlController[targetMember].GetRealGirlData().specialAttackImageSetting.effectPrefabName);
        }
        TaskCancel("SpecialAttackGirlMotionWait");
        AddWaitTask(
            "SpecialAttackGirlMotionWait",
            1.5f,
            () => {
            },
            () => {
                foreach (var targetMember in memberList) {
                    girlController[targetMember].SpecialAttackMotion();
                }
            }
        );

        return SpecialAttack.SpecialAttackFire(realTotalAttackParSecond, settingList.ToArray());

    }

    /// <summary>
    /// targetMember serves both as the battle slot passed to UserData and as the controller's
    /// dictionary key, so the two must line up.
    /// </summary>
    public void SetGirlSpecialAttackNextTime(int[] memberList) {
        foreach (var targetMember in memberList) {
            int girlListIndex = UserData.GetBattleMemberGirlListIndex(targetMember);
            // The cast drops the fraction: a wait of 90.7 seconds stores the current time plus 90.
            UserData.SetGirlSpecialAttackMaxTime(girlListIndex, LGS.Time.GetUnixTime() + (int)girlController[targetMember].GetRealGirlData().specialAttackWaitSecond);
        }
    }
}
