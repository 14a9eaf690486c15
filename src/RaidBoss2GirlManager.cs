/*
 * Builds and drives the raid battle party. Initialize reads the saved battle slots and extra
 * characters and creates one controller for each filled slot and for each extra character with a
 * nonzero level. The controllers go into one static dictionary keyed from 1: keys 1..n are the
 * filled regular slots in slot order, with empty slots skipped, and extra characters follow from
 * n+1. Initialize also places, scales and tunes the controllers, hides effect objects when the
 * party is large, and records attack totals. The tap, special attack and cooldown methods all
 * index that dictionary, so Initialize must run before them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

// 戦闘時のキャラクターを管理する
public class RaidBoss2GirlManager : L2_MonoBehaviour {

	// 戦闘メンバー
	static private Dictionary<int, RaidBoss2GirlController> girlController;


	/// <summary>
	/// Used as a key into girlController, whose keys count only filled slots.
	/// </summary>
	private int leaderPositionNumber;
	/// <summary>
	/// The one regular member that attacks on a tap; see TapAttack.
	/// </summary>
	private RaidBoss2GirlController leaderGirlController;

	/// <summary>
	/// Attack per second summed over regular members only. It is static, so it holds the value from
	/// the most recent Initialize on any instance.
	/// </summary>
	static public long partyTotalAttackWithoutExCharacter;
	/// <summary>
	/// Attack per second of regular members plus extra characters, and the base passed to every
	/// special attack. Initialize does not clear it, and the isInitialized guard keeps it from
	/// being summed twice on one instance.
	/// </summary>
	private long realTotalAttackParSecond;

	/// <summary>
	/// Set only after every setup step finishes, so an exception partway through leaves it false
	/// and a later call rebuilds from scratch.
	/// </summary>
	private bool isInitialized;

	// 初期化
	public void Initialize()
	{
		// Runs at most once per instance; a second call returns here and leaves the static
		// dictionary untouched.
		if (isInitialized) return;
		
		// コントローラー生成
		{
			// Replacing the static dictionary drops the controllers made by any earlier instance,
			// and GetAllPartyMemberTotalAttack then sees only the new party.
			girlController = new Dictionary<int, RaidBoss2GirlController>();
			
			partyTotalAttackWithoutExCharacter = 0;
			// Counts only filled slots and doubles as the dictionary key. With slots 1 and 3
			// filled and slot 2 empty, the two members get keys 1 and 2.
			int characterCount = 0;
			for (int battleMemberIndex = 1; battleMemberIndex <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; battleMemberIndex++)
			{
				int girlListIndex = UserData.GetBattleMemberGirlListIndex(battleMemberIndex);
				// A girl list index of 0 marks an empty battle slot.
				if (girlListIndex == 0)
				{
					continue;
				}
				
				string girlId = UserData.GetGirlListId(girlListIndex);
				int girlLimitOverLevel = UserData.GetGirlLimitOverLevel(girlListIndex);
				int girlLevel = UserData.GetGirlLevel(girlListIndex);
				
				characterCount++;
				
				girlController[characterCount] = RaidBoss2GirlController.MakeNewGirl();
				// The fourth argument marks the first filled slot. The fifth is false for regular
				// members and true for the extra characters created below.
				girlController[characterCount].Reset(girlId, girlLimitOverLevel, girlLevel, characterCount == 1, false);
				
				// Regular members count toward both totals, but extra characters add only to
				// realTotalAttackParSecond.
				partyTotalAttackWithoutExCharacter += girlController[characterCount].realGirlData.attackPerSecond;
				
				realTotalAttackParSecond += girlController[characterCount].realGirlData.attackPerSecond;
			}

			// 友情幼馴染の生成
			leaderPositionNumber = UserData.GetLeaderPositionNumber();
			// The saved leader number must lie between 1 and characterCount, because the
			// dictionary indexer throws for a missing key.
			leaderGirlController = girlController[leaderPositionNumber];

			int excharaCount = 0;
			string[] girlIdList = GirlSetting.GetExCharacterIdList();
			foreach (string girlId in girlIdList)
			{
				// Extra characters with level 0 are skipped, so excharaCount counts only those
				// with a nonzero level.
				if(UserData.GetExCharacterLevel(girlId) == 0) continue;

				excharaCount++;
				// Keys continue after the regular members. With 3 members and 2 extra characters,
				// these take keys 4 and 5.
				girlController[characterCount + excharaCount] = RaidBoss2GirlController.MakeNewGirl();
				girlController[characterCount + excharaCount].Reset(girlId, 0, UserData.GetExCharacterLevel(girlId), false, true);
				realTotalAttackParSecond += girlController[characterCount + excharaCount].realGirlData.attackPerSecond;
			}
			
			// 戦闘時にキャラクターの位置を規定の位置に移動
			{
				// Position keys follow a different order from controller keys: the first member
				// comes first, then the extra characters, then the remaining members.
				int positionKey = 1;
				
				Dictionary<int, Vector3> girlPositionList = BattleGirlPositionSetting.GetBattlePosition(girlController.Count);
				// Key 1 is read here without a check, so this step needs at least one regular
				// member.
				girlController[positionKey].TF.localPosition = girlPositionList[positionKey];
				
				for(int i = 1; i <= excharaCount; i++)
				{
					//俺幼馴染のスポーン位置
					positionKey++;
					girlController[characterCount + i].TF.localPosition = girlPositionList[positionKey];
				}


				// With 3 members and 2 extra characters, member 1 gets position 1 and the extra
				// characters (keys 4 and 5) get positions 2 and 3. Members 2 and 3 then get
				// positions 4 and 5, so positionKey ends equal to the party size.
				for (int battleMemberIndex = 2; battleMemberIndex <= characterCount; battleMemberIndex++)
				{
					positionKey++;
					girlController[battleMemberIndex].TF.localPosition = girlPositionList[positionKey];
				}

				// 戦闘時にキャラクターのサイズを規定のサイズに変更
				foreach (var element in girlController)
				{
					//ミニキャラ設定のキャラのスケール設定
					if(!UserData.Setting_IsMiniCharacter())
               		{
                   		element.Value.TF.localScale = new Vector3(1f, 1f, 1f);
               		}
               		else
               		{
                   		// Mini-character mode draws every controller at 0.8 scale; otherwise all
                   		// of them use unit scale.
                   		element.Value.TF.localScale = new Vector3(0.8f, 0.8f, 0.8f);
               		}
				}
				
				// 初期化
				GirlManager.useSSPercentage = MachineSpec.GetUseSSPercentage(girlController.Count);
				foreach (var element in girlController)
				{
					element.Value.PositionAdjust();
					// The cycle multiplier is indexed by the total party size, so every member
					// gets the same value, and the table must have an entry at that size.
					element.Value.AttackCycleAdjust(GirlSetting.battleMemberCountAttackCycleMagnification[characterCount + excharaCount]);
				}
				
				{
					// The meter manager receives the live dictionary, extra characters included.
					Layout_RaidBoss2Battle.specialAttackMeterManager.Initialize(girlController);
				}
				
				// tapAttackMagnification is static, so it is shared by every controller.
				RaidBoss2GirlController.tapAttackMagnification = BattleSetting.tapAttackMagnification[UserData.GetTapAttackLevel()];
				
				// The reported total includes extra characters, unlike
				// partyTotalAttackWithoutExCharacter.
				Analysis.SentPartyTotalAttack(GetAllPartyMemberTotalAttack());

				//ver.2のキャラ演出用処理
				for(int i =1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
				{
					// For a Ver2Diamond member, four child objects under its prefab are hidden by
					// their hierarchy paths. Transform.Find returns null for a path that does not
					// exist, so each path must match the prefab exactly.
					if(UserData.GetBattleMemberId(i) == GirlId.Ver2Diamond.ToString())
					{
						var select = girlController[i].TF;
						//ダイヤ
						select.Find("SRImage/Ver2Diamond_Prefab(Clone)/troso/head/3 ").gameObject.SetActive(false);
						select.Find("SRImage/Ver2Diamond_Prefab(Clone)/horse/horse_troso1/horse_neck/horse_head/2").gameObject.SetActive(false);
						select.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/back_effect5").gameObject.SetActive(false);
						select.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/back_effect4").gameObject.SetActive(false);
					}
				}

				//大人数の時はキャラのエフェクトを非表示にする
				if(positionKey >= 20)
				{
					// Runs only when positionKey, which ended at the party size, is at least 20.
					// Slot 1 and slots 5, 12 and 19 are left untouched.
					for (int battleMemberIndex = 2; battleMemberIndex <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; battleMemberIndex++)
                	{
						switch(battleMemberIndex)
						{
							case 5:
								break;
							case 12:
								break;
							case 19:
								break;
							default:
								// Each check below hides that character's effect objects by
								// hierarchy path. The checks are separate ifs, but one id can
								// match only one of them.
								string id = UserData.GetBattleMemberId(battleMemberIndex);
								if(id == GirlId.Ver2Amaterasu.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/effect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect2").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect3").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect4").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Amaterasu_Prefab(Clone)/mirror/mirror_effect5").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Tsukuyomi.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/effect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/1").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/2").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Tsukuyomi_Prefab(Clone)/troso/arm_right2/arm_right1/weapon2/3").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Ruby.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/red_light4").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect2").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/weaponEffect3").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/troso/arm_left2/arm_left1/weapon2/red_light1").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/skirt/red_light3").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Ruby_Prefab(Clone)/chair_leg_back/red_light2").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Raijin.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/cloud/thunder7").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/cloud/effect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/troso/arm_right2/arm_right1/stick").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_front").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object2").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object3").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Raijin_Prefab(Clone)/drum_back/drum_object4").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Fujin.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Fujin_Prefab(Clone)/cloud/effect").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Fujin_Prefab(Clone)/cloud/thunder7").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Michael.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Michael_Prefab(Clone)/troso1/wing_left2/wing_light_left").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Michael_Prefab(Clone)/troso1/wing_right2/wing_light_right").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Uriel.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light1").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light2").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/arm_right2/arm_right1/weapon/light3").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Uriel_Prefab(Clone)/troso1/book/book_light").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Gabriel.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Gabriel_Prefab(Clone)/troso1/letter").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Diamond.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/4").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Diamond_Prefab(Clone)/effect/5").gameObject.SetActive(false);
								}
								if(id == GirlId.Ver2Emerald.ToString())
								{
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/greenlight").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/drogon_neck/drogon_head/drogon_jewel_light").gameObject.SetActive(false);
									girlController[battleMemberIndex].TF.Find("SRImage/Ver2Emerald_Prefab(Clone)/drogon_toroso/drogon_neck/drogon_head/drogon_jewel_light2").gameObject.SetActive(false);
								}
                		        break;
						}
					}
           		}

				isInitialized = true;
			}
		}
	}
	
	// 全員の合計攻撃力
	static public long GetAllPartyMemberTotalAttack()
	{
		// Returns 0 when no Initialize has yet built the static dictionary.
		if (girlController == null)
		{
			return 0;
		}
		
		long tempAttack = 0;
		foreach (var element in girlController)
		{
			// Sums every controller, extra characters included: members at 100 and 50 with an
			// extra character at 30 give 180.
			tempAttack += element.Value.GetRealGirlData().attackPerSecond;
		}
		
		return tempAttack;
	}

	// 女の子の攻撃
	public void TapAttack()
	{
		// Taps are ignored while battle progress is disabled.
		if (RaidBoss2BattleManager.enableBattleProgress == false)
		{
			return;
		}
		
		// Among regular members only the leader attacks on a tap, and every extra character
		// attacks as well. The leader was created with the extra-character flag set to false, so
		// it is not tapped twice.
		leaderGirlController.TapAttack();
		foreach (var element in girlController)
		{
			if (element.Value.isExCharacter)
			{
				element.Value.TapAttack();
			}
		}
	}
	
	// スペシャル攻撃
	public SpecialAttack.SpecialAttackResult SpecialAttackFire(int battleMenberIndex)
	{
		// Builds a one-entry setting list for the controller at this key and fills the static
		// cut-in and effect collections with this girl's images only. It then schedules her motion
		// and returns the computed result. The setting is added here without a null check.
		List<SpecialAttack.SpecialAttackSetting> girlAttackSetting = new List<SpecialAttack.SpecialAttackSetting>();

		girlAttackSetting.Add(girlController[battleMenberIndex].GetRealGirlData().specialAttackSetting);

		{
			// Each call replaces these static collections with new ones, so only this attack's
			// images remain in them.
			SpecialAttackManager.allCutIn = new List<string>();
			SpecialAttackManager.allCutIn.Add(
				girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInGirlImage);
			
			SpecialAttackManager.cutInImages = new Dictionary<string, string>();
			SpecialAttackManager.cutInImages
				[girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInGirlImage] =
					girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.cutInBaseImage;
			
			SpecialAttackManager.effectName = new List<string>();
			SpecialAttackManager.effectName.Add(
				girlController[battleMenberIndex].GetRealGirlData().specialAttackImageSetting.effectPrefabName);
		}
		
		// Cancelling by name first leaves at most one pending motion task, so a second fire within
		// 1.5 seconds replaces the first one's pending motion.
		TaskCancel("SpecialAttackGirlMotionWait");
		AddWaitTask("SpecialAttackGirlMotionWait", 1.5f, () => {}, () => { girlController[battleMenberIndex].SpecialAttackMotion(); });
		
		// The damage base is realTotalAttackParSecond, the whole party including extra characters,
		// not just the firing girl.
		return SpecialAttack.SpecialAttackFire(realTotalAttackParSecond, girlAttackSetting.ToArray());
	}

	/// <summary>
	/// The combined form of SpecialAttackFire. Members whose specialAttackSetting is null are left
	/// out of the setting list and the image collections, but the delayed callback still plays
	/// SpecialAttackMotion for every key in memberList.
	/// </summary>
	public SpecialAttack.SpecialAttackResult SpecialAttackFire_AllMember(int[] memberList)
	{
		List<SpecialAttack.SpecialAttackSetting> girlAttackSetting = new List<SpecialAttack.SpecialAttackSetting>();

		{
			SpecialAttackManager.allCutIn = new List<string>();
			SpecialAttackManager.cutInImages = new Dictionary<string, string>();
			SpecialAttackManager.effectName = new List<string>();
		}

		foreach(int member in memberList)
		{
			if(girlController[member].GetRealGirlData().specialAttackSetting == null) continue;

			girlAttackSetting.Add(girlController[member].GetRealGirlData().specialAttackSetting);

			SpecialAttackManager.allCutIn.Add(
				girlController[member].GetRealGirlData().specialAttackImageSetting.cutInGirlImage);
			
			// cutInImages is keyed by cut-in image, so two members sharing one image leave a
			// single entry holding the later member's base image, while allCutIn keeps both.
			SpecialAttackManager.cutInImages
				[girlController[member].GetRealGirlData().specialAttackImageSetting.cutInGirlImage] =
					girlController[member].GetRealGirlData().specialAttackImageSetting.cutInBaseImage;
			
			SpecialAttackManager.effectName.Add(
				girlController[member].GetRealGirlData().specialAttackImageSetting.effectPrefabName);
		}
		
		TaskCancel("SpecialAttackGirlMotionWait");
		// The callback captures memberList, so changing the array's contents before the wait ends
		// changes which controllers move.
		AddWaitTask("SpecialAttackGirlMotionWait", 1.5f, () => {}, () => 
		{ 
			foreach(int member in memberList)
			{
				girlController[member].SpecialAttackMotion(); 
			}
		});
		
		// An empty memberList, or one whose members all have null settings, passes an empty array.
		return SpecialAttack.SpecialAttackFire(realTotalAttackParSecond, girlAttackSetting.ToArray());
	}

	// 次回SPAまでの時間
	public void SetGirlSpecialAttackNextTime(int[] memberList)
	{

		
		// For each member, stores the end of the cooldown as the current Unix time plus that
		// member's wait. The int cast drops the fraction, so at time 1000 with a 30.7-second wait
		// the stored value is 1030.
		foreach(int member in memberList)
		{
			int girlListIndex = UserData.GetBattleMemberGirlListIndex(member);
			UserData.SetGirlSpecialAttackMaxTime(girlListIndex, 
					L2.LGS.Time.GetUnixTime() + (int)girlController[member].GetRealGirlData().specialAttackWaitSecond);

			
		}

		
	}
}
