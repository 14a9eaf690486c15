/*
 * Runs the raid boss shop screen. Header buttons route to other shops, scenes and the diamond
 * purchase layout. SetImage fills in diamond counts and wires three offers: a fixed-price stamina
 * repair, a stamina booster sold in steps, and a Musougiri level-up. Each offer opens a popup and
 * rewires that popup's buy button. The buy handlers check the balance, spend diamonds through
 * MelvaviaStone, then call SetImage again so labels, prices and buttons match the new level, while
 * one static flag guards every buy button against repeated taps.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_RaidBossShop : L2_LayoutController {

	public Layout_RaidBossShop () {
// 購入価格を辞書登録
		Dictionary<int, int> d = new Dictionary<int, int>();
		// The key is the booster level reached by buying, read as staminaBoosterLevel+1: at level
		// 0 the price is the key 1 entry, 800, and at level 1 it is the key 2 entry, 1200.
		d.Add(1, 800);
		d.Add(2, 1200);
		staminaBoostPrice = d;
	}


	//****************************************


	public override void Initialize(){
		// Back picks one of two raid boss scenes depending on whether the current year-month-day
		// value has reached a fixed cutoff.
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonBack"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			if ( LGS.Time.Ymd >= 20160428 ) {
				Control.ChangeScene("RaidBoss2Scene", string.Empty, false);
			} else {
				Control.ChangeScene("RaidBossScene", string.Empty, false);
			}
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_FarmShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout ("Layout_FarmShop");
		});
		// The character shop lives in another scene, so this changes scene with that layout as the
		// target instead of only switching layout here.
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_CharaShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeScene("PowerUpScene", "Layout_AddCharacter", false);
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_BattleShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout ("Layout_BattleShop");
		});
		// Both diamond buttons lead to the same purchase layout.
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTop_DiaPlus"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout ("Layout_BuyDia");
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Shop_ButtonDiaBuy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout ("Layout_BuyDia");
		});
	}


	/// <summary>
	/// Runs on every activation, so SetImage rebuilds all offer state each time the screen is
	/// shown.
	/// </summary>
	public override void OnActiveLayout(){
// ヘッダーREDグレー
		GlobalLayoutController.SetHeaderActive (true);
// ボトムボタンREDグレー
		GlobalLayoutController.SetBottomButtonActive (true);
// ダイヤ数再計算
		SetImage ();

// キャラ解禁済みで表示
		if ( GlobalLayoutController.IsBottomOpen(6) ) {
			// Once bottom menu entry 6 is open, the real character and battle shop buttons replace
			// their placeholder versions; otherwise the placeholders show.
			Show ("Scroll/Header/Button_CharaShop_g");
			Hide ("Scroll/Header/Button_CharaShop_Hatena");
			Show ("Scroll/Header/Button_BattleShop_g");
			Hide ("Scroll/Header/Button_BattleShop_Hatena");
		} else {
			Hide ("Scroll/Header/Button_CharaShop_g");
			Show ("Scroll/Header/Button_CharaShop_Hatena");
			Hide ("Scroll/Header/Button_BattleShop_g");
			Show ("Scroll/Header/Button_BattleShop_Hatena");
		}
	}


	public override void Loop(){
	}


	/// <summary>
	/// Called on activation and after each successful purchase; it refreshes the labels and also
	/// re-registers every click handler, so handlers read the current level and prices.
	/// </summary>
	void SetImage () {
// ヘッダーのダイヤ数
		FindUILabel ("Scroll/Header/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);

// ポップアップ左 現在ダイヤ数
		GetLayout("Popup_RaidBossShop").FindUILabel ("Alpha/Contents/NowDia").text
			= "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";

// ポップアップ右 現在ダイヤ数
		GetLayout("Popup_RaidBossShop_OniMusouGiri").FindUILabel ("Alpha/Contents/NowDia").text
			= "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";

// バッファローのセットアップ
		ClickEvent.SetOnClickEvent(Find("Scroll/Left/RaidBossShop_LeftButton"), () => {
			// Clearing the shared guard on each popup open lets one buy tap through per opening.
			antiDoubleClick = false;
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
// ポップアップ画像
			GetLayout("Popup_RaidBossShop").FindUISprite("Alpha/Contents/Image").spriteName = "RaidBossShop_LeftPopupImage";
// ポップアップ購入額
			GetLayout("Popup_RaidBossShop").FindUILabel("Alpha/Contents/Price").text = "100ダイヤで購入";
// ポップアップ購入ボタン
			ClickEvent.SetOnClickEvent(GetLayout("Popup_RaidBossShop").Find("Alpha/Contents/Popup_ButtonBuy"), () => {
				// Any tap after the first, while the flag is set, returns here without buying.
				if ( antiDoubleClick ) return;
				antiDoubleClick = true;

				// The repair costs a fixed 100; on a shortfall the popup closes and the
				// not-enough-diamonds popup is shown instead.
				if ( ! MelvaviaStone.IsBuyable(100) ) {
// ダイヤが足りなかった
					GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().ClosePopup();
					GlobalLayoutController.ViewDiaTarinaiPopup();
					return;
				}

// ダイヤがあるので購入する
				RaidBoss.StaminaRepair(() => {
					// Once the repair completes, the popup closes and SetImage shows the reduced
					// balance.
					GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().ClosePopup();
					SetImage();
				});
			});
// ポップアップ表示
			GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().OpenPopup();
		});
// バッファローラベル
		if ( RaidBoss.staminaBoosterLevel <= 1 ) {
// 販売中
			FindUISprite("Scroll/Right/RightImage").spriteName = "RaidBossShop_RightImage" + RaidBoss.staminaBoosterLevel;
			// Levels 0 and 1 still have a next step with a price, so the greyed button hides and
			// the label shows the next cost, e.g. level 1 reads key 2 and shows 1200.
			Hide("Scroll/Right/RaidBossShop_Button_g");
			FindUILabel("Scroll/Right/RaidBossShop_RightButton/Label").text = "" + staminaBoostPrice[RaidBoss.staminaBoosterLevel+1];
// ダイヤ数
// カラム購入ボタンのセットアップ
			ClickEvent.SetOnClickEvent(Find("Scroll/Right/RaidBossShop_RightButton"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
// ポップアップ画像
				GetLayout("Popup_RaidBossShop").FindUISprite("Alpha/Contents/Image").spriteName = "RaidBossShop_RightPopupImage_" + RaidBoss.staminaBoosterLevel;
// ポップアップ購入額ラベル
				GetLayout("Popup_RaidBossShop").FindUILabel("Alpha/Contents/Price").text = "" + staminaBoostPrice[RaidBoss.staminaBoosterLevel+1] + "ダイヤで購入";
// ポップアップ購入ボタン
				ClickEvent.SetOnClickEvent(GetLayout("Popup_RaidBossShop").Find("Alpha/Contents/Popup_ButtonBuy"), () => {
					// The left offer uses the same popup and buy button, so whichever offer opened
					// the popup last decides what buy does.
					BuyBooster();
				});
// 購入ボタンの二重押し防止フラグ:消してはいけないだろ!!
				antiDoubleClick = false;
// ポップアップ表示
				GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().OpenPopup();
			});
		} else {
// 売り切れ
			FindUISprite("Scroll/Right/RightImage").spriteName = "RaidBossShop_RightImage1";
			// Above level 1 the table has no next price, so the buy button is swapped for its
			// greyed form.
			Hide("Scroll/Right/RaidBossShop_RightButton");
			Show("Scroll/Right/RaidBossShop_Button_g");
		}



// 武蒼覚醒のセットアップ
		PopupController Popup_OniMusouGiri = GetLayout("Popup_RaidBossShop_OniMusouGiri").GetComponent<PopupController>();

		// At max level there is no next-level entry, so before and after show the same current
		// values and the buy button is greyed.
		if ( Musougiri.IsMaxLevel ( UserData.GetMusouGiriLevel() ) ) {
// 最大レベル

// モンスターカード上昇値
			Find("Scroll/OniMusouGiri/BeforTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()] );
			Find("Scroll/OniMusouGiri/AfterTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()] );
			Find("Scroll/OniMusouGiri/BeforMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()] );
			Find("Scroll/OniMusouGiri/AfterMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()] );

			Hide ( "Scroll/OniMusouGiri/Button" );
			Show ( "Scroll/OniMusouGiri/Button_g" );

		} else {
// モンスターカード上昇値
			Find("Scroll/OniMusouGiri/BeforTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()] );
			// Below max, the after columns read level+1, e.g. level 2 shows tapCount[2] beside
			// tapCount[3] and the button shows price[3].
			Find("Scroll/OniMusouGiri/AfterTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()+1] );
			Find("Scroll/OniMusouGiri/BeforMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()] );
			Find("Scroll/OniMusouGiri/AfterMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()+1] );

// 値段チェンジ
			Find("Scroll/OniMusouGiri/Button/Price").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.price[UserData.GetMusouGiriLevel()+1] );
			Show ( "Scroll/OniMusouGiri/Button" );
			Hide ( "Scroll/OniMusouGiri/Button_g" );
// ボタン登録
			ClickEvent.SetOnClickEvent (Find ("Scroll/OniMusouGiri/Button"), () => {
				// The popup reads the level again at tap time, so its numbers match what
				// BuyMusouGiri will charge.
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
// モンスターカード上昇値
				Popup_OniMusouGiri.Find("Alpha/Contents/BeforTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()] );
				Popup_OniMusouGiri.Find("Alpha/Contents/AfterTap").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.tapCount[UserData.GetMusouGiriLevel()+1] );
				Popup_OniMusouGiri.Find("Alpha/Contents/BeforMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()] );
				Popup_OniMusouGiri.Find("Alpha/Contents/AfterMaxDead").GetComponent<ImageNumber2US>().SetNumber ( Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()+1] );
// 値段
				Popup_OniMusouGiri.FindUILabel("Alpha/Contents/Price").text = "" + Musougiri.price[UserData.GetMusouGiriLevel()+1] + "ダイヤで購入";

// ポップアップ購入ボタン
				ClickEvent.SetOnClickEvent(Popup_OniMusouGiri.Find("Alpha/Contents/Popup_ButtonBuy"), () => {
					BuyMusouGiri();
				});
// 購入ボタンの二重押し防止フラグ:消してはいけないだろ!!
				antiDoubleClick = false;
// ポップアップ表示
				Popup_OniMusouGiri.OpenPopup();
			});
		}
	}

	/// <summary>
	/// Static, so one flag is shared by every instance and all three buy paths; true means a
	/// purchase is under way until the next popup opening or a retry clears it.
	/// </summary>
	static bool antiDoubleClick;	// 購入ボタンの二重対策:消してはいけないだろ!!


	/// <summary>
	/// The price is the next-level entry, read both for the balance check and for the spend.
	/// </summary>
	void BuyBooster () {
		if ( antiDoubleClick ) return;
		antiDoubleClick = true;

		if ( ! MelvaviaStone.IsBuyable(staminaBoostPrice[RaidBoss.staminaBoosterLevel+1]) ) {
// ダイヤが足りなかった
			GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().ClosePopup();
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}

// ダイヤがあるので購入する
// リトライ登録
		GlobalLayoutController.serverErrorRetryAction = ()=>{
			// Registered before the server call so the error dialog's retry can run the purchase
			// again; the flag must be cleared first or the guard at the top would return at once.
			antiDoubleClick = false;
			BuyBooster();
		};
// コネクティング
		GlobalLayoutController.ViewConnecting();

// ダイヤを消しずレベルアップしてセーブ
		MelvaviaStone.UseStone(staminaBoostPrice[RaidBoss.staminaBoosterLevel+1],()=>{
			// The booster level is raised only after the diamonds are spent; closing the popup and
			// calling SetImage then show the next price or the sold-out state.
			RaidBoss.StaminaBoosterGet(()=>{
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu",typeof(AudioClip)) as AudioClip, 0.7f);//課金完了
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte",typeof(AudioClip)) as AudioClip, 0.7f);//再生時間でかい方鳴らす
				GetLayout("Popup_RaidBossShop").GetComponent<PopupController>().ClosePopup();
				SetImage();
			});
		},()=>{
// 失敗:ダイヤが使えない
			GlobalLayoutController.ViewServerError();
		}, "StaminaBooster");
	}

	/// <summary>
	/// Same flow as BuyBooster, but it raises the Musougiri level itself inside the spend callback.
	/// </summary>
	void BuyMusouGiri () {
		if ( antiDoubleClick ) return;
		antiDoubleClick = true;

		if ( ! MelvaviaStone.IsBuyable(Musougiri.price[UserData.GetMusouGiriLevel()+1]) ) {
// ダイヤが足りなかった
			GetLayout("Popup_RaidBossShop_OniMusouGiri").GetComponent<PopupController>().ClosePopup();
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}

// ダイヤがあるので購入する
// リトライ登録
		GlobalLayoutController.serverErrorRetryAction = ()=>{
			antiDoubleClick = false;
			BuyMusouGiri();
		};
// コネクティング
		GlobalLayoutController.ViewConnecting();

		// Captured before the asynchronous spend, so the price, the new level and the tag all use
		// one level, e.g. level 2 spends price[3], sets level 3 and passes "Musougiri LV3".
		int nowLevel = UserData.GetMusouGiriLevel();

// ダイヤを消しずレベルアップしてセーブ
		MelvaviaStone.UseStone(Musougiri.price[nowLevel+1],()=>{
			GlobalLayoutController.HideConnecting();
			// Sets the level only in the success callback, so a failed spend leaves the level
			// unchanged.
			UserData.SetMusouGiriLevel(nowLevel+1);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu",typeof(AudioClip)) as AudioClip, 0.7f);//課金完了
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte",typeof(AudioClip)) as AudioClip, 0.7f);//再生時間でかい方鳴らす
			GetLayout("Popup_RaidBossShop_OniMusouGiri").GetComponent<PopupController>().ClosePopup();
			SetImage();

		},()=>{
// 失敗:ダイヤが使えない
			GlobalLayoutController.ViewServerError();
		},"Musougiri LV"+(nowLevel+1));
	}



	/// <summary>
	/// Set once in the constructor and only read afterwards, always with the next booster level as
	/// the key.
	/// </summary>
	Dictionary<int,int> staminaBoostPrice;
}
