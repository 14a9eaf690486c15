/*
 * Drives a power-up screen that lists the player's characters and lets each one be levelled up,
 * limit-broken or bulk-upgraded for gold. Initialize wires the header, bottom and popup buttons
 * once. OnActiveLayout starts a server login, and its callback reaches SetImage. SetImage gathers
 * either the filled battle slots (viewMode "Main") or every other owned character ("Sub") and
 * hands them to a ScrollViewObjectController, which fills each row through SetListImage. Row
 * buttons call LevelUp or LimitOver, which spend gold, write UserData and adjust
 * partyTotalAttackCache. Loop advances row animations and, while IkkatsuLevelUpingFlag is set,
 * calls IkkatsuLevelUpLoop three times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Overrides the L2_LayoutController hooks Initialize, OnActiveLayout, Loop and OnLeaveLayout; all
/// screen state lives in the fields below and in UserData.
/// </summary>
public class Layout_PowerUp : L2_LayoutController
{
/// <summary>
/// Static, so the chosen tab survives leaving and re-entering this layout. Only "Main" and "Sub"
/// are acted on; any other value makes SetImage build an empty list.
/// </summary>
public static string viewMode = "Main";

/// <summary>
/// Set once in Initialize; ListPositionActive adds its y to each row's y to judge whether the row
/// is in range.
/// </summary>
Transform scrollTF;
/// <summary>
/// Row count of the current list, read back from the scroll controller in SetImage;
/// UpdateBuyableGirlCount and ListPositionActive depend on it being current.
/// </summary>
int listCount;
/// <summary>
/// Scroll y recorded when a level-up press begins. Presses are ignored, and long taps stopped, once
/// the scroll has since moved more than 10 units either way, so dragging the list does not level
/// anyone up.
/// </summary>
float longTapStartY;
Transform listPositionTarget;
/// <summary>
/// Holds per-row level-up animations keyed by girl id; Loop advances it with Time.time.
/// </summary>
Animator animator = new Animator();

//ゲームオブジェクトの設定
#region ButtonClickAction

public override void Initialize()
{
//起動時に一回呼ばれる

	isFirstLayout = true;

	//スクロールに入ってる親オブジェクト
	scrollTF = FindTransform("Scroll");

	//ボタンのオブジェクトの参照を追加
	//戻るボタン
	GameObject backObject = Find("Scroll/Header/PowerUp_HeaderButtonBack");
	// Every handler below plays the same tap sound before acting.
	backObject.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeScene("FarmScene");
	});
	GameObject buttonMain = Find("Scroll/Header/PowerUp_ButtonMainMember");
	buttonMain.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		// Switching tabs rebuilds the list and returns to the top, because SetImage gets
		// remakeListFlag true and the default resetScrollFlag.
		viewMode = "Main";
		SetImage(true);
	});
	GameObject buttonSub = Find("Scroll/Header/PowerUp_ButtonSubMember");
	buttonSub.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		viewMode = "Sub";
		SetImage(true);
	});
	//販売キャラを見るボタン
	GameObject buttonSale = Find("Scroll/Header/PowerUp_ButtonSaleChara");
	buttonSale.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_SaleCharacter");
	});

	//キャラクター追加ボタン
	GameObject buttonAddChara = Find("Scroll/Header/PowerUp_ButtonAddChara");
	buttonAddChara.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_CharacterShopTop");
	});
	GameObject buttonAddCharaBottom = Find("Scroll/BottomButton/PowerUp_ButtonAddChara");
	buttonAddCharaBottom.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_CharacterShopTop");
	});

	//メンバー編集ボタン
	GameObject buttonMemberEdit = Find("Scroll/Header/PowerUp_ButtonMemberEdit");
	buttonMemberEdit.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_MemberEdit");
	});
	GameObject buttonMemberEditBottom = Find("Scroll/BottomButton/PowerUp_ButtonMemberEdit");
	buttonMemberEditBottom.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_MemberEdit");
	});

	//隊列作成ボタン
	GameObject buttonLeaderEdit = Find("Scroll/Header/PowerUp_ButtonLeaderEdit");
	buttonLeaderEdit.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Control.ChangeLayout("Layout_LeaderEdit");
	});

	//ヘルプボタン
	GameObject buttonHelp = Find("Scroll/Header/PowerUp_ButtonHelp");
	buttonHelp.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		PopupController popupController = L2_LayoutController.GetLayout("Popup_AboutStatus").GetComponent<PopupController>();
		popupController.OpenPopup();
	});

	//増強指ボタン
	GameObject buttonFinger = Find("Scroll/Finger/Finger");
	buttonFinger.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		// Hides the whole Finger group, not only the tapped object.
		Hide("Scroll/Finger");
	});

	//チュートリアルポップアップ閉じるボタン
	GameObject tutorialClose = L2_LayoutController.GetLayout("Popup_Tutorial").Find("Alpha/Contents/Popup_ButtonClose");
	// This close button belongs to another layout's popup, so it is reached through GetLayout
	// rather than this layout's Find.
	tutorialClose.SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		L2_LayoutController.GetLayout("Popup_Tutorial").GetComponent<PopupController>().ClosePopup();
	});

	//必殺技ポップアップ用ぺけボタン
	Find("SpecialAttackPopup/Peke").SetOnClickEvent(()=>{
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		Hide("SpecialAttackPopup");
	});

	//コメント表示の設定
	NiconicoCommentController.parentTF = FindTransform("NiconicoComment");
	NiconicoCommentController.baseObject = Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentBase") as GameObject;
	NiconicoCommentController.spriteManager = (Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentTexture_Prefab") as GameObject).GetComponent<SpriteManager>();

	MonoPlatFormObject(PlatformMode.Android, Find("Scroll/Header/PowerUp_ButtonSaleChara"));
}

#endregion



//ネットワークのやり取りなくても終わる処理
#region OnActiveLayout

//レイアウトのコントローラーオンの時一回だけ呼ばれる
public override void OnActiveLayout()
{
	GlobalLayoutController.SetHeaderActive(true);
	GlobalLayoutController.SetBottomButtonActive(true);

	Sound.PlayBGM_Farm();
	
	//総合力キャッシュをクリア
	partyTotalAttackCache = 0;
	
	//このレイアウトではログインしてからアイテム付与する
	GlobalAction.ServerLogin(()=>{
		// SetImage is reached only from this callback, so on activation the list is not rebuilt
		// until the login completes.
		AfterLogin();
	});	
	
	// Hidden on every activation so that a special-attack popup left open on an earlier visit does
	// not reappear.
	Hide("SpecialAttackPopup");
}

//サーバーログイン後に呼ぶ処理
private void AfterLogin() {
	
	// The sprite cache built here is cleared in OnLeaveLayout, so the two calls pair up once per
	// visit.
	GirlController.MakeSpriteCache();
	
	SetImage(true);
}
#endregion

//ネットワーク通信後の処理
#region AfterNetwork

public override void Loop()
{
	//列ボタンアニメの更新
	animator.Update(Time.time);

	//一括レベルアップ中ならさらにボタンを押しているモノとする
	if(IkkatsuLevelUpingFlag) {
		// Each step spends gold for one level or one limit break. Once a step clears the flag, the
		// remaining calls in this loop return at once.
		for(int i=1; i<=3; i++) {
			IkkatsuLevelUpLoop();
		}
	}

}

//レイアウトコントローラーがオフになったときに呼ばれる
public override void OnLeaveLayout()
{
	GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
	GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	
	GirlController.ClearSpriteCache();
}

//画像をサーバーから取ってきた値に更新
void SetImage(bool remakeListFlag, bool resetScrollFlag = true, bool resetGirlController = true) {
	//ボタンの表示調整------------

	//ボタンを初期位置へ
	if(resetScrollFlag) {
		// Both the transform and the UIPanel clip offset are zeroed, so the list shows from its
		// top.
		Find("Scroll").transform.localPosition = new Vector3(0, 0, 0);
		Find("Scroll").GetComponent<UIPanel>().clipOffset = (Vector2)new Vector3(0, 0, 0);
	}

	// Each tab has a normal and a "_g" variant. The current tab's normal button is hidden and its
	// "_g" form shown, and the other tab is set the opposite way.
	if(viewMode == "Main") {
		Hide("Scroll/Header/PowerUp_ButtonMainMember");
		Show("Scroll/Header/PowerUp_ButtonMainMember_g");

		Show("Scroll/Header/PowerUp_ButtonSubMember");
		Hide("Scroll/Header/PowerUp_ButtonSubMember_g");
	} else if(viewMode == "Sub") {
		Show("Scroll/Header/PowerUp_ButtonMainMember");
		Hide("Scroll/Header/PowerUp_ButtonMainMember_g");

		Hide("Scroll/Header/PowerUp_ButtonSubMember");
		Show("Scroll/Header/PowerUp_ButtonSubMember_g");
	}

	
	
	
	
	
	//デフォルトの順番に文字列配列のやつを追加
	Dictionary<int, int> girls = new Dictionary<int, int>();

	//編成中の数をカウント
	int count = 0;

	//リスト数カウント
	listCount = 0;

	//編成中の女の子を抽出
	if(viewMode == "Main") {
		//メインを見る時は出撃メンバーのみ見る
		for(int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++) {
			// girls maps 1-based row numbers to girl list indexes in battle-slot order. Empty
			// slots (index 0) are skipped, so the rows stay contiguous. Example: slots 1..3
			// holding 7, 0, 4 give girls {1:7, 2:4} and count 2.
			int girlListIndex = UserData.GetBattleMemberGirlListIndex(i);

			//列が空ならスキップ
			if(girlListIndex == 0) {
				continue;
			}

			count++;

			//IDの考慮と名前表示ができなかった理由はデフォルトの昇順固定になっていたから
			girls[count] = girlListIndex;
		}
	} else if(viewMode == "Sub") {
		//サブを見る時は全員見る
		//まずメインキャラを除くマップを作成
		Dictionary<int, int> inMainMemberGirlDictionary = new Dictionary<int, int>();
		// Keyed by girl list index, so all empty slots share key 0. Only ContainsKey is used
		// below, so the stored slot numbers do not matter.
		for(int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++) {
			inMainMemberGirlDictionary[UserData.GetBattleMemberGirlListIndex(i)] = i;
		}

		// Walks every list index from 1. Unowned entries (null or empty id) and entries in a
		// battle slot are skipped, and the rest become rows 1, 2, 3... in index order.
		for(int i = 1; i <= GirlSetting.MaxGirlListIndex; i++) {
			//キャラクター未所持なら
			if(UserData.GetGirlListId(i) == string.Empty || UserData.GetGirlListId(i) == null) {
				continue;
			}

			//メインキャラなら
			if(inMainMemberGirlDictionary.ContainsKey(i)) {
				continue;
			}

			count++;
			//IDの考慮と名前表示ができなかった理由はデフォルトの昇順固定になっていたから
			girls[count] = i;
		}
	}

	
	
	
	
	
	
	ScrollViewObjectController scrollViewObjectController = Find("Scroll").GetComponent<ScrollViewObjectController>();

	// A full rebuild resets the controller's targets, row count and per-row callback, then
	// restarts it. The else path keeps the girls dictionary captured at the last rebuild, so the
	// one built above is not used.
	if(remakeListFlag) {
		scrollViewObjectController.scrollTF = FindTransform("Scroll");
		scrollViewObjectController.listBaseGO = Find("Scroll/ListBase");
		scrollViewObjectController.listParentTF = FindTransform("Scroll/ListParent");
		scrollViewObjectController.outOfCameraObjectMode = ScrollViewObjectController.OutOfCameraObjectMode.Off;
		scrollViewObjectController.listCount = girls.Count;
		scrollViewObjectController.listHeight = 240;
		// listNumber is used directly as a key of girls, whose keys run from 1 to girls.Count.
		scrollViewObjectController.setOneListAction = (int listNumber, Transform listObject) => {
			SetListImage(listObject, girls[listNumber]);
		};
		scrollViewObjectController.SetStart();
	} else {
		//リスト数の更新のみ
		scrollViewObjectController.ForceUpdate();
	}




	//一つのリストで何個開けていくかを取ってくる
	float itemOffset_y = scrollViewObjectController.listHeight;

	// Read back from the controller rather than from girls.Count, so on the ForceUpdate path it is
	// the count set at the last rebuild.
	listCount = scrollViewObjectController.listCount;

	//回収中のボタンの表示更新
	Find("Scroll/Header/PowerUp_ButtonAddChara").SetActive(true);
	Find("Scroll/Header/PowerUp_ButtonAddChara_g").SetActive(false);

	Find("Scroll/BottomButton/PowerUp_ButtonAddChara").SetActive(true);
	
	// Places the bottom buttons below the last row. Example: with listHeight 240 and 3 rows, y is
	// 230 - 720 = -490.
	FindTransform("Scroll/BottomButton").localPosition = new Vector3(0, 230 - itemOffset_y * listCount, 0);

	Find("Scroll/NoSubMember").SetActive( listCount == 0 );
	// With no rows the position becomes a fixed -18. The group is hidden just below, and it stays
	// hidden because the IsBottomOpen check further down applies only when rows exist.
	if(listCount == 0) {
		FindTransform("Scroll/BottomButton").localPosition = new Vector3(0, -18, 0);
	}

	//数に応じてボタンの表示調整
	if(listCount == 0) {
		Hide("Scroll/BottomButton");

		Hide("Scroll/Header/MemberCount");
		Hide("Scroll/Header/PowerUp_MemberCountBase");
		Hide("Scroll/Header/PowerUp_ButtonLeaderEdit");
		Hide("Scroll/Header/PowerUp_ButtonMemberEdit");
		Hide("Scroll/Header/PowerUp_EtcImage1");
	} else {
		Show("Scroll/BottomButton");

		Show("Scroll/Header/MemberCount");
		Show("Scroll/Header/PowerUp_MemberCountBase");
		Show("Scroll/Header/PowerUp_ButtonLeaderEdit");
		Show("Scroll/Header/PowerUp_ButtonMemberEdit");
		Show("Scroll/Header/PowerUp_EtcImage1");
	}

	//編成中の数をメンバーオブジェクトがあったとろこに反映
	if(viewMode == "Main") {
		// count is the number of filled battle slots found above, shown against 19. On the Sub tab
		// this counter is hidden even if the block above showed it.
		FindUILabel("Scroll/Header/MemberCount").text = count + "/19人";
	} else {
		Hide("Scroll/Header/MemberCount");
		Hide("Scroll/Header/PowerUp_MemberCountBase");
	}

	//総合力キャッシュをクリア
	partyTotalAttackCache = 0;
	// Zeroing the cache forces UpdatePartyTotalAttack to recompute the total from the battle
	// slots.
	UpdatePartyTotalAttack();

	//下部開放度
	Find("Scroll/Header/PowerUp_ButtonAddChara").SetActive(GlobalLayoutController.IsBottomOpen(6));
	// IsBottomOpen(6) overrides the earlier show/hide for the header add button, the no-member
	// banner and, when rows exist, the bottom button group.
	if(listCount != 0) {
		Find("Scroll/BottomButton").SetActive(GlobalLayoutController.IsBottomOpen(6));
	}
	Find("Scroll/NoSubMember/Banner").SetActive(GlobalLayoutController.IsBottomOpen(6));

	//下部ミニバナー表示
	Find("Front/MiniBanner").SetActive(UserData.Farm_GetFarmLevel() >= 8);

	//キャラクター購入できる数を更新
	UpdateBuyableGirlCount();
}

//リスト内の画像を取ってくる
void SetListImage(Transform listObject, int girlListIndex, bool resetGirlController = true) {

	//購入ボタンを非表示
	listObject.Find("UI25/PowerUp_ListButton_Buy").gameObject.SetActive(false);
	listObject.Find("UI25/PowerUp_ListButton_Buy_g").gameObject.SetActive(false);

	//リスト用のレベルなどを考慮した真のキャラデータ
	GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), viewMode == "Main", false);
	
	//リーダーの場合
	if(girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber())) {
		//リーダー表示
		listObject.Find("IsLeader").gameObject.SetActive(true);
		//リーダーボーナスも乗せたリアルデータに更新
		realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), true, true);
	} else {
		//リーダー非表示
		listObject.Find("IsLeader").gameObject.SetActive(false);
	}

	//各パーツ
	UISprite girlImage = listObject.Find("GirlImage/Image").GetComponent<UISprite>();
	// By this point realGirlData carries the leader bonus if this row holds the leader slot's
	// girl. Otherwise its fourth flag is true only on the Main tab.
	girlImage.atlas = (Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
	// resetGirlController is false when a level-up redraws the row, so the attack frame set by
	// LevelUpAnimation is not reset to the wait frame.
	if(resetGirlController) {
		girlImage.spriteName = realGirlData.imageFileName + "_wait0000";
		girlImage.MakePixelPerfect();
	}

	// The coin effect is reinitialised and shown on every fill of the row.
	FlyingCoinController flyingCoinController = listObject.Find("FlyingCoin/CoinBase").GetComponent<FlyingCoinController>();
			flyingCoinController.Initialize(1);

			listObject.Find("FlyingCoin").gameObject.SetActive(true);

	listObject.Find("Name").GetComponent<UILabel>().text = "[ffde00]" + realGirlData.name;
	// Name suffix: at the cap it shows MAX, above zero it shows the current limit-over level in
	// red, and at zero it shows nothing. Example: level 2 of cap 5 gives name + " [ff0000]2".
	if(realGirlData.limitOverLevel == realGirlData.maxLimitOverLevel) {
		listObject.Find("Name").GetComponent<UILabel>().text += " [ff0000]MAX";
	} else if(realGirlData.limitOverLevel != 0) {
		listObject.Find("Name").GetComponent<UILabel>().text += " [ff0000]" + realGirlData.limitOverLevel;
	}

	listObject.Find("UI25/LV").GetComponent<ImageNumber>().Initialize(Asset.LoadAllSprite("CommonSprite"));
	listObject.Find("UI25/LV").GetComponent<ImageNumber>().SetNumber(realGirlData.level);

	//生産・吸収ランク
	listObject.Find("Status/AttackRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
	listObject.Find("Status/AbsenceRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.absenceTimeRank;
	listObject.Find("Status/ItemRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.dropItemRank;

	listObject.Find("UI25/AttackNumber").GetComponent<ImageNumber2>().SetNumber(realGirlData.attackPerSecond);
	// Absence time is divided by 60 before display.
	listObject.Find("UI25/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(realGirlData.absenceTimeSecond/60);

	// The item-rank icon reuses the SpriteManager of the attack number component rather than
	// loading its own.
	listObject.Find("UI25/ItemRank").GetComponent<SpriteRenderer>().sprite = listObject.Find("UI25/AttackNumber").GetComponent<ImageNumber2>().spriteManager.GetSprite("Item_" + realGirlData.dropItemRank);
	
	//コスト
	listObject.Find("Cost").gameObject.SetActive(true);

	//必殺技ボタン
	listObject.Find("SpecialAttack").gameObject.SetActive(realGirlData.specialAttackSetting != null);

	// The popup handler captures realGirlData from this fill, so it shows values as of the last
	// time the row was drawn.
	if(realGirlData.specialAttackSetting != null) {
		listObject.Find("SpecialAttack").GetComponent<ClickTargetController>().onClickAction = () => {
			Find("SpecialAttackPopup/Name").GetComponent<UITexture>().mainTexture = Asset.Load("SpecialAttackPopup_Name_" + realGirlData.girlId, typeof(Texture2D)) as Texture2D;
			Find("SpecialAttackPopup/CutIn").GetComponent<UITexture>().mainTexture = Asset.Load("SpecialAttackPopup_CutIn_" + realGirlData.girlId, typeof(Texture2D)) as Texture2D;
			Find("SpecialAttackPopup/Attack").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value1);
			Find("SpecialAttackPopup/DeadCount").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value2);

			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Show("SpecialAttackPopup");
		};
	}

	//このキャラが育成可能な場合
	if(realGirlData.enableLevelUp) {
		//レベル情報表示
		listObject.Find("UI25/ButtonIkkatsu").gameObject.SetActive(true);
		listObject.Find("Cost/LevelUpCostNumber").GetComponent<ImageNumber2>().SetNumber(realGirlData.levelUpCost);
		listObject.Find("Cost/LevelUpCostNumber").gameObject.SetActive(true);
		//レベルアップボタン表示
		listObject.Find("Button_LevelUp").gameObject.SetActive(true);
		//レベルアップボタンを有効にする
		//列移動時に「Button_LevelUp」をクリックした状態になるとループしてしまう対策
		listObject.Find("Button_LevelUp").localPosition = new Vector3(0, 0, 0);

		// checkCost is set to the level-up cost here. It is overwritten with limitOverCost if the
		// limit-over branch below also runs.
		listObject.Find("UI25/NoBuyable").GetComponent<NoBuyableController>().checkCost = realGirlData.levelUpCost;

		// Captured for the closures below and holds the data as of this fill; LevelUpAnimation
		// uses only its girl id and image name.
		GirlSetting.RealGirlData realGirlData_copy = realGirlData;

		//短押し
		Action levelUpButtonClick = () => {
			//タップ後、長押しレベルアップする距離まで移動していたら反応しない
			if(longTapStartY > FindTransform("Scroll").localPosition.y + 10 || longTapStartY < FindTransform("Scroll").localPosition.y - 10) {
				// Example: if a press started at scroll y 100, it is ignored once the scroll is
				// above 110 or below 90.
				return;
			}

			// Redraws with resetGirlController false so that the animation's sprite changes are
			// not overwritten.
			if(LevelUp(girlListIndex)) {
				SetListImage(listObject, girlListIndex, false);
				LevelUpAnimation(listObject, realGirlData_copy);
			}
		};

		GameObject levelUpButtonGO = listObject.Find("Button_LevelUp").gameObject;
		//長押しに移動距離をチェックする機能を追加
		Action updatePositionCache = () => {
			longTapStartY = FindTransform("Scroll").localPosition.y;
		};
		//長押し更新
		Dictionary<int, float> processTimes = new Dictionary<int, float>();
		processTimes.Add(1, 0.2f);
		processTimes.Add(2, 1.0f);
		processTimes.Add(3, 0.05f);
		// Each long-tap tick repeats the drift check and tries one LevelUp. It ends the long tap
		// through LongTapForceFinish as soon as the scroll drifts or a level-up fails for level
		// cap or gold.
		Action<int, int, float, float> longTapAction = (id, count, time, deltaTime) => {
			//前調べて
			if(longTapStartY > FindTransform("Scroll").localPosition.y + 10 || longTapStartY < FindTransform("Scroll").localPosition.y - 10) {
				LongTapForceFinish(id);
				return;
			}

			//レベルアップできるか調べて
			if(LevelUp(girlListIndex)) {
				SetListImage(listObject, girlListIndex, false);
				LevelUpAnimation(listObject, realGirlData_copy);
			} else {
				LongTapForceFinish(id);
			}
		};

		//終了時
		Action finishAction = () => {
			// The finish callback reuses the short-press logic, including its drift check.
			levelUpButtonClick();
		};

		// Registered again on every fill of the row, including the redraws that follow each
		// level-up.
		SetLongTapEvent(
										levelUpButtonGO,
										updatePositionCache,
										processTimes,
										longTapAction,
										finishAction);

	} else {
		//レベル上げられないキャラなら
		//レベル情報表示
		listObject.Find("UI25/ButtonIkkatsu").gameObject.SetActive(false);
		// When levelling is not possible, Button_LevelUp is moved 1500 units along x rather than
		// deactivated. The enable branch moves it back to 0, so a row refilled for another
		// character gets its button back.
		listObject.Find("Cost/LevelUpCost").gameObject.SetActive(false);
		listObject.Find("Cost/LevelUpCostNumber").gameObject.SetActive(false);
		//レベルアップボタン非表示
		listObject.Find("Button_LevelUp").localPosition = new Vector3(1500, 0, 0);
	}

	// Both branches can run for one character. This branch hides the bulk button that the level-up
	// branch may have shown.
	if(realGirlData.enableLimitOver) {
		//限界突破エリア有効なら
		
		//レベル情報非表示
			listObject.Find("UI25/ButtonIkkatsu").gameObject.SetActive(false);
		listObject.Find("UI25/PowerUp_List_LV").gameObject.SetActive(true);
		listObject.Find("UI25/LV").gameObject.SetActive(true);

		//コスト表示
		listObject.Find("Cost/LimitOverCostNumber").GetComponent<ImageNumber2>().SetNumber(realGirlData.limitOverCost);
		listObject.Find("Cost/LimitOverCostNumber").gameObject.SetActive(true);

		//限界突破確認ボタン表示
		listObject.Find("UI25/Button_LimitOver").gameObject.SetActive(true);

		listObject.Find("UI25/NoBuyable").GetComponent<NoBuyableController>().checkCost = realGirlData.limitOverCost;

		//限界突破ボタン
		listObject.Find("UI25/Button_LimitOver").GetComponent<ClickTargetController>().onClickAction = () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			//先に確認ボタンに確定の振る舞いを設定する
			L2_LayoutController.GetLayout("Popup_LimitOverConfirm").GetComponent<PopupController>().Find("Alpha/Contents/Button_Yes").SetOnClickEvent(() => {

				// Yes is rebound on every press, so it acts on this row's index. On success the
				// popup closes and the row is fully redrawn; on a gold shortfall, LimitOver closes
				// the popup itself.
				if(LimitOver(girlListIndex)) {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
					L2_LayoutController.GetLayout("Popup_LimitOverConfirm").GetComponent<PopupController>().ClosePopup();
					SetListImage(listObject, girlListIndex);
				}
			});

			//確認ポップアップのアップデートも兼ねて表示
			L2_LayoutController.GetLayout("Popup_LimitOverConfirm").GetComponent<Popup_LimitOverConfirm>().OpenLimitOverConfirm(realGirlData);
		};
	} else {
		//限界突破エリアなしなら
		listObject.Find("UI25/PowerUp_List_LV").gameObject.SetActive(true);
		listObject.Find("UI25/LV").gameObject.SetActive(true);
		
		listObject.Find("Cost/LimitOverCost").gameObject.SetActive(false);
		listObject.Find("Cost/LimitOverCostNumber").gameObject.SetActive(false);
		listObject.Find("UI25/Button_LimitOver").gameObject.SetActive(false);
	}
	
	//一括！ボタン
	listObject.Find("UI25/ButtonIkkatsu").GetComponent<ClickTargetController>().onClickAction = () => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		// realGirlData comes from the last fill of this row and gives IkkatsuLevelUp its starting
		// level.
		OpenIkkatsuPopup(girlListIndex, realGirlData);
	};

	//ダイヤで売られていて未購入だった場合は
	if(!realGirlData.enableLevelUp && !realGirlData.enableLimitOver) {
		// When neither upgrade is possible, the affordability marker and the cost area are both
		// hidden.
		listObject.Find("UI25/NoBuyable").gameObject.SetActive(false);
		listObject.Find("Cost").gameObject.SetActive(false);
	}
}

//購入用の表示とボタンの受付の初期化（販売している物を見たときに使われる）
void SetFirstBuyImage(Transform listObject, string girlId) {
}

//レベルアップを押されたら
bool LevelUp(int girlListIndex) {
	// Recomputes from UserData instead of using the row's captured data, so repeated presses see
	// the current level and cost.
	GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), viewMode == "Main", false);
	
	//レベル上げられないなら戻る
	if(!realGirlData.enableLevelUp) {
		return false;
	}
	//金が足りないなら戻る
	if(!UserData.IsGoldBuyable(realGirlData.levelUpCost)) {
		return false;
	}

	Sound.Voice_LevelUp();

	//先に総合力キャッシュを更新しておく
	if(viewMode == "Main") {
		// On the Main tab the cache grows by the attack gained from the next level, using
		// leader-boosted figures for the leader. Example: 120 now and 135 next adds 15. The Sub
		// tab leaves the cache unchanged.
		if(girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber())) {
			realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), true, true);
		}

		partyTotalAttackCache += realGirlData.nextLevelAttack - realGirlData.attackPerSecond;
	}
	// The displayed total is updated before gold is spent and the new level saved.
	UpdatePartyTotalAttack();

	//レベルアップ
	UserData.UpGoldCount((-1) * realGirlData.levelUpCost);
	UserData.SetGirlLevel(girlListIndex, UserData.GetGirlLevel(girlListIndex) + 1);
	
	//キャラクター購入できる数を更新
	UpdateBuyableGirlCount();
	
	return true;
}

//レベルアップを押された時の列表示アニメーション
void LevelUpAnimation(Transform listObject, GirlSetting.RealGirlData realGirlData) {
	// Cancelling first restarts the animation on rapid presses instead of running two for the same
	// girl.
	animator.Cancel("LevelUpAnimation_" + realGirlData.girlId);
	
	// Runs for 0.5 seconds. Of the four callbacks, one switches the row sprite to an attack frame,
	// the last restores the wait frame, and the other two do nothing.
	animator.Add("LevelUpAnimation_" + realGirlData.girlId, 0.5f, 0f, 0f, 1f, Animator.Animation.Linear, () => {
		//ここは何も起こらない
	}, () => {
		listObject.Find("GirlImage/Image").GetComponent<UISprite>().spriteName = realGirlData.imageFileName + "_attack02_f60000";
		listObject.Find("GirlImage/Image").GetComponent<UISprite>().MakePixelPerfect();
	}, (r) => {
		//ここは何も起こらない
	}, () => {
		listObject.Find("GirlImage/Image").GetComponent<UISprite>().spriteName = realGirlData.imageFileName + "_wait0000";
		listObject.Find("GirlImage/Image").GetComponent<UISprite>().MakePixelPerfect();
	});
}

//限界突破を押されたら
bool LimitOver(int girlListIndex) {
	GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), viewMode == "Main", false);
	
	//限界突破できないなら戻る
	if(!realGirlData.enableLimitOver) {
		return false;
	}

	//金が足りないなら戻る
	if(!UserData.IsGoldBuyable(realGirlData.limitOverCost)) {
		//限界突破確認ポップアップを消す
		L2_LayoutController.GetLayout("Popup_LimitOverConfirm").GetComponent<PopupController>().ClosePopup();

		//足りないポップアップを表示
		GlobalLayoutController.ViewGoldTarinaiPopup();

		return false;
	}

	//限界突破させちゃう
	UserData.UpGoldCount((-1) * realGirlData.limitOverCost);
	UserData.SetGirlLimitOverLevel(girlListIndex, UserData.GetGirlLimitOverLevel(girlListIndex) + 1);
	// A limit break forces a full recompute of the party total, unlike LevelUp, which adjusts the
	// total by a difference.
	partyTotalAttackCache = 0;
	UpdatePartyTotalAttack();
	Sound.PlaySEAutoChannel(Asset.Load("SE_LimitOver", typeof(AudioClip)) as AudioClip);
	
	return true;
}

//表示中のリスト座標を表示したり隠したりする
float listPositionActiveCheckWait = 0.2f;
/// <summary>
/// Throttled: the first pass comes after 0.2 s, then one every 0.1 s. A row is active only when its
/// y plus the scroll y lies strictly between -1200 and 800. Example: row y -900 with scroll y 200
/// gives -700, so the row is active. Expects ListParent to have at least listCount children.
/// </summary>
void ListPositionActive() {
	listPositionActiveCheckWait -= Time.deltaTime;
	
	if(listPositionActiveCheckWait > 0) {
		return;
	}
	
	listPositionActiveCheckWait = 0.1f;
	
	for(int i = 0; i < listCount; i++) {
		listPositionTarget = FindTransform("Scroll/ListParent").GetChild(i);
		
		//範囲内にいるなら
		if(listPositionTarget.localPosition.y + scrollTF.localPosition.y < 800 &&
		listPositionTarget.localPosition.y + scrollTF.localPosition.y > -1200) {
			listPositionTarget.gameObject.SetActive(true);
		} else {
			listPositionTarget.gameObject.SetActive(false);
		}
	}
}

//一括ボタンを押された
void OpenIkkatsuPopup(int girlListIndex, GirlSetting.RealGirlData realGirlData) {
	//一括レベルアップポップアップ表示
	PopupController popupController = L2_LayoutController.GetLayout("Popup_Ikkatsu").GetComponent<PopupController>();

	//女の子の画像
	Transform contentTransform = L2_LayoutController.GetLayout("Popup_Ikkatsu").FindTransform("Alpha/Contents");
	UISprite girlImage = contentTransform.Find("GirlImage/Image").GetComponent<UISprite>();
	girlImage.atlas = (Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
	girlImage.spriteName = realGirlData.imageFileName + "_wait0000";
	girlImage.MakePixelPerfect();

	//ボタン類の表示切替
	contentTransform.Find("Popup_Ikkatsu_Button").gameObject.SetActive(true);
	contentTransform.Find("Doing").gameObject.SetActive(false);

	//レベルアップ実行ボタンを領域しぼってつける
	contentTransform.Find("Popup_Ikkatsu_Button").SetOnClickEvent(() => {
		Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
		IkkatsuLevelUp(girlListIndex, realGirlData);
	});

	popupController.OpenPopup();
}

//レベルアップ実行ボタンのレベルアップ
int IkkatsuFirstLevel = 0;
/// <summary>
/// Set by IkkatsuLevelUp and cleared by IkkatsuLevelUpLoop or IkkatsuLevelUpEnd; while it is true,
/// each Loop call runs bulk steps.
/// </summary>
bool IkkatsuLevelUpingFlag = false;
int IkkatsuLevelUpTargetGirlListIndex;
/// <summary>
/// Popup labels cached by IkkatsuLevelUp; IkkatsuPopupUpdate writes to them, so it must run only
/// after that call.
/// </summary>
UILabel LimitOverCount;
UILabel LevelCount;
/// <summary>
/// Starts a bulk run. It records the start level for the popup text, sets the flag Loop polls,
/// swaps the popup to its running view and binds Doing/Dummy to stop the run.
/// </summary>
void IkkatsuLevelUp(int girlListIndex, GirlSetting.RealGirlData realGirlData) {
	IkkatsuFirstLevel = realGirlData.level;
	IkkatsuLevelUpingFlag = true;
	IkkatsuLevelUpTargetGirlListIndex = girlListIndex;
	
	Transform contentTransform = L2_LayoutController.GetLayout("Popup_Ikkatsu").FindTransform("Alpha/Contents");
	contentTransform.Find("Popup_Ikkatsu_Button").gameObject.SetActive(false);
	contentTransform.Find("Doing").gameObject.SetActive(true);

	LimitOverCount = contentTransform.Find("Doing/LimitOverCount").GetComponent<UILabel>();
	LevelCount = contentTransform.Find("Doing/LevelCount").GetComponent<UILabel>();
	
	LimitOverCount.text = "限界突破:" + realGirlData.limitOverLevel + "回";
	LevelCount.text = "[000000]LV:" + IkkatsuFirstLevel + "⇒" + IkkatsuFirstLevel;
	
	contentTransform.Find("Doing/Dummy").SetOnClickEvent(() => {
		IkkatsuLevelUpEnd();
	});
}

//レベルアップ実行
void IkkatsuLevelUpLoop() {
	if(!IkkatsuLevelUpingFlag) {
		return;
	}

	//レベルアップSEの再生
	if(!Sound.IsPlayingSE(3)) {
		Sound.PlaySE(Sound.SE_LevelUp, 3);
	}
	Sound.PlaySE_Coin();

	GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(IkkatsuLevelUpTargetGirlListIndex), UserData.GetGirlLimitOverLevel(IkkatsuLevelUpTargetGirlListIndex), UserData.GetGirlLevel(IkkatsuLevelUpTargetGirlListIndex), viewMode == "Main", false);

	// Each step does one level-up when possible, otherwise one limit break. The run stops when
	// neither is possible or gold runs short. Example: at max level with limit break enabled, the
	// next step breaks the limit and later steps level up again.
	if(!realGirlData.enableLevelUp && !realGirlData.enableLimitOver) {
		IkkatsuLevelUpingFlag = false;
		return;
	}

	//レベルアップできる状態でググを押されたら
	if(realGirlData.enableLevelUp) {
		//金が足りないなら戻る
		if(!UserData.IsGoldBuyable(realGirlData.levelUpCost)) {
			IkkatsuLevelUpingFlag = false;
			return;
		}

		//レベルアップ
		UserData.UpGoldCount((-1) * realGirlData.levelUpCost);
		UserData.SetGirlLevel(IkkatsuLevelUpTargetGirlListIndex, UserData.GetGirlLevel(IkkatsuLevelUpTargetGirlListIndex) + 1);
		IkkatsuPopupUpdate();

		return;
	}

	//限界突破できる状態でググを押されたら
	if(realGirlData.enableLimitOver) {
		//金が足りないなら戻る
		if(!UserData.IsGoldBuyable(realGirlData.limitOverCost)) {
			IkkatsuLevelUpingFlag = false;
			return;
		}

		//レベルアップ
		UserData.UpGoldCount((-1) * realGirlData.limitOverCost);
		UserData.SetGirlLimitOverLevel(IkkatsuLevelUpTargetGirlListIndex, UserData.GetGirlLimitOverLevel(IkkatsuLevelUpTargetGirlListIndex) + 1);
		IkkatsuPopupUpdate();
		return;
	}
	
	IkkatsuLevelUpingFlag = false;
}

//ポップアップの数字を更新
void IkkatsuPopupUpdate() {
	GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(IkkatsuLevelUpTargetGirlListIndex), UserData.GetGirlLimitOverLevel(IkkatsuLevelUpTargetGirlListIndex), UserData.GetGirlLevel(IkkatsuLevelUpTargetGirlListIndex), viewMode == "Main", false);
	
	LimitOverCount.text = "限界突破:" + realGirlData.limitOverLevel + "回";
	// At maximum level the target shows MAX in red instead of a number.
	if(realGirlData.level == realGirlData.maxLevel) {
		LevelCount.text = "[000000]LV:" + IkkatsuFirstLevel + "⇒[d50000]MAX";
	} else {
		LevelCount.text = "[000000]LV:" + IkkatsuFirstLevel + "⇒" + realGirlData.level;
	}
}

//レベルアップ終了
void IkkatsuLevelUpEnd() {
	// Clearing the flag first stops further steps. The rows are then refreshed without moving the
	// scroll or rebuilding the list.
	IkkatsuLevelUpingFlag = false;
	//最後に一回くらいはリスト更新しておく
	SetImage(false, false, true);
	L2_LayoutController.GetLayout("Popup_Ikkatsu").GetComponent<PopupController>().ClosePopup();
}

//メンバー総合力の更新
//前回呼ばれた時の総合力とする
//0なら算出中にしてる
long partyTotalAttackCache = 0;
/// <summary>
/// Zero marks the cache as stale. The total is then summed over filled battle slots using
/// battle-member figures, with the leader bonus for the leader slot; a non-zero cache is shown as
/// it is.
/// </summary>
void UpdatePartyTotalAttack() {
	if(partyTotalAttackCache == 0) {
		for(int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++) {
			string girlId = UserData.GetBattleMemberId(i);
			if(girlId == null || girlId == string.Empty) {
				continue;
			}
			
			//レベルとID取ってくる
			int girlListIndex = UserData.GetBattleMemberGirlListIndex(i);

			//計算して
			GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(girlId, UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), true, i == UserData.GetLeaderPositionNumber());

			//加算する
			partyTotalAttackCache += realGirlData.attackPerSecond;
		}
	}
	
	Find("Front/TotalAttack").GetComponent<ImageNumber2>().SetNumber(partyTotalAttackCache);
}

//今、キャラクター追加画面にいたら購入可能な女の子の数
int GetBuyableGirlCount() {
	// Candidates depend on the current day of the week from the LGS clock. Characters priced in
	// diamonds, or costing more than the current gold, are not counted.
	GirlSetting.RealGirlData[] randomGirlDatas = GirlSetting.GetAddCharacterList((int)com.dornetro.unityLibraries.L2.LGS.Time.GetDateTime().DayOfWeek);
	
	int count = 0;
	
	foreach(GirlSetting.RealGirlData realGirlData in randomGirlDatas) {
		//ダイヤ売り女の子なら
		if(realGirlData.priceType == GirlSetting.FirstPriceType.Dia) {
			continue;
		}
		
		//お金足りなげならスルー
		if(realGirlData.price > UserData.GetGoldCount()) {
			continue;
		}
		
		
		count++;
	}
	
	return count;
}

//所持しているキャラクターの総数
int GetSelectableGirlCount() {
	//女の子リストに入ってる女の子を全て数える
	int count = 0;
	
	// Counts owned characters by scanning every list index from 1 to MaxGirlListIndex.
	for(int i = 1; i <= GirlSetting.MaxGirlListIndex; i++) {
		//キャラクター未所持なら
		if(UserData.GetGirlListId(i) == string.Empty || UserData.GetGirlListId(i) == null) {
			continue;
		}

		count++;
	}
	

	//プレイヤー選択可能枠の数を返す
	return count;
}


//購入可能女の子初数表示の更新
void UpdateBuyableGirlCount() {
	//購入可能女の子数を表示する
	int buyableCount = GetBuyableGirlCount();

	// The badge on both add-character buttons shows the count and is hidden at zero.
	if(buyableCount == 0) {
		Hide("Scroll/Header/PowerUp_ButtonAddChara/Bottom_NumberBase");
		Hide("Scroll/BottomButton/PowerUp_ButtonAddChara/Bottom_NumberBase");
	} else {
		FindUILabel("Scroll/Header/PowerUp_ButtonAddChara/Bottom_NumberBase/Label").text = string.Empty + buyableCount;
		FindUILabel("Scroll/BottomButton/PowerUp_ButtonAddChara/Bottom_NumberBase/Label").text = string.Empty + buyableCount;
		Show("Scroll/Header/PowerUp_ButtonAddChara/Bottom_NumberBase");
		Show("Scroll/BottomButton/PowerUp_ButtonAddChara/Bottom_NumberBase");
	}
	

	//選択可能女の子数を表示する
	//メインのパターンにてメンバーが一人も選択されてないパターンだと「編成人数一覧に戻るボタン」が出現しないので、こちらでカウントする
	//サブの場合は編成人数一覧に戻るボタンが出現するので、カウントしない
	if(viewMode == "Main") {
		int selectableGirlCount = GetSelectableGirlCount();
		
		//プレイヤー選択枠が19を越えたら
		if(selectableGirlCount > 19) {
			selectableGirlCount = 19;
		}
		
		//プレイヤー選択枠からプレイヤーが編成できているリストの数を引く。
		selectableGirlCount = selectableGirlCount - listCount;
		
		if(selectableGirlCount <= 0) 	{
			Hide("Scroll/Header/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
			Hide("Scroll/BottomButton/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
		} else {
			FindUILabel("Scroll/Header/PowerUp_ButtonMemberEdit/Bottom_NumberBase/Label").text = string.Empty + selectableGirlCount;
			FindUILabel("Scroll/BottomButton/PowerUp_ButtonMemberEdit/Bottom_NumberBase/Label").text = string.Empty + selectableGirlCount;
			Show("Scroll/Header/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
			Show("Scroll/BottomButton/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
		}
	} else {
			// On the Sub tab the member-edit badges are hidden regardless of counts.
			Hide("Scroll/Header/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
			Hide("Scroll/BottomButton/PowerUp_ButtonMemberEdit/Bottom_NumberBase");
	}
}
#endregion
}
