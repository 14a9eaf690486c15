/*
 * Shows a full-screen panel that lists street-stall cat candidates, lets the player fill the free
 * slots by hand or automatically, and submits the picks. View builds the one instance from a
 * prefab and hands off to OnActive. OnActive fades in, wires the buttons and, once the fade
 * completes, builds one row per candidate in SetListImage. The static GO and TF, the per-instance
 * selected list and the listItems map are shared by the methods, and ListReset redraws every row
 * from selected after each change. Hide fades out and destroys the instance, which clears
 * isViewing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_SelectStall : L3_MonoBehaviour{
	/// <summary>
	/// Set in View and cleared only by Hide's final step; isViewing reads it.
	/// </summary>
	static GameObject GO;
	static Transform TF;
	public static bool isViewing{get{return GO != null;}}

	/// <summary>
	/// Returns without opening while the balloon departure or item bonus overlays are showing.
	/// Otherwise it hides the farm's cat tutorial, cancels that tutorial's wait task, and parents a
	/// new copy of the prefab under the layout root at unit scale and origin before activating it.
	/// </summary>
	static public void View(){
		//バルーン出撃演出の最中だった場合は呼ばない
		if(BalloonDepartureUIController.isViewing) return;
		//初露出演出中の場合
		if(ItemBonusFullScreenController.isViewing) return;

		//ぬこさんチュートリアル演出を非表示に
		Layout_Farm.self.Find("Scroll/Sizer/TutorialFinger/ReceptionCat").SetActive(false);
		Layout_Farm.self.TaskCancel("BalloonTutorial2_wait");

		GO = (Instantiate(Asset.Load("Layout_SelectStall", typeof(GameObject)) as GameObject)) as GameObject;
		TF = GO.transform;
		TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localScale = new Vector3(1, 1, 1);
		TF.localPosition = new Vector3(0, 0, 0);
		GO.GetComponent<Layout_SelectStall>().OnActive();
	}

	/// <summary>
	/// Mirrors the opening sequence. The first BlackOut tween drives the overlay alpha and, on
	/// completion, restores the bottom buttons and the farm's front UI while hiding this panel's
	/// sections. The second tween's completion destroys the instance.
	/// </summary>
	public void Hide(){
		AddAnimationTask("BlackOut", 0.3f, 0, 0, 0, 1, L3_Easing.Linear, 
		                 ()=>{},()=>{},
		                 (r)=>{blackOut.alpha = r;},
		                 ()=>{
			GlobalLayoutController.SetBottomButtonActive(true);
			TF.Find("Background").gameObject.SetActive(false);
			TF.Find("Contents").gameObject.SetActive(false);
			TF.Find("Bottom").gameObject.SetActive(false);
			Layout_Farm.SetFrontUIActive(true);
		});
		
		AddAnimationTask("BlackOut", 0.3f, 0.2f, 0, 1, 0, L3_Easing.Linear, 
		                 ()=>{},()=>{},
		                 (r)=>{blackOut.alpha = r;},
		                 ()=>{
			// Clearing GO here is what makes isViewing false again.
			Destroy(GO);
			GO = null;
		});
	}
	UISprite blackOut;
	bool antiChainClick;

	/// <summary>
	/// Picks in order; a cat's index plus one is the badge number shown on its row.
	/// </summary>
	List<StreetStall.StreetStallCatData> selected;
	/// <summary>
	/// Maps each cloned row to the cat it shows, so ListReset and Omakase can walk every row.
	/// </summary>
	Dictionary<Transform, StreetStall.StreetStallCatData> listItems;
	int enableSelectCount;

	public void OnActive(){
		selected = new List<StreetStall.StreetStallCatData>();
		listItems = new Dictionary<Transform, StreetStall.StreetStallCatData>();
		// With one cat already in the stall this is 3. With four it is 0, which switches the
		// screen to a view-only state below.
		enableSelectCount = 4 - StreetStall.GetNowStreetStallCat();
		// The sections start hidden and are shown only in the first fade's completion, which is
		// also where the rows get built.
		TF.Find("Bottom").gameObject.SetActive(false);
		TF.Find("Contents").gameObject.SetActive(false);
		TF.Find("Background").gameObject.SetActive(false);
		TF.Find("BlackOut").gameObject.SetActive(true);
		blackOut = TF.Find("BlackOut/White").GetComponent<UISprite>();
		AddAnimationTask("BlackOut", 0.3f, 0, 0, 0, 1, L3_Easing.Linear, 
		                 ()=>{},()=>{},
		                 (r)=>{blackOut.alpha = r;},
		                 ()=>{
			GlobalLayoutController.SetBottomButtonActive(false);
			TF.Find("Background").gameObject.SetActive(true);
			TF.Find("Contents").gameObject.SetActive(true);
			TF.Find("Bottom").gameObject.SetActive(true);
			Layout_Farm.SetFrontUIActive(false);

			SetListImage();
		});
		
		AddAnimationTask("BlackOut", 0.3f, 0.2f, 0, 1, 0, L3_Easing.Linear, 
		                 ()=>{},()=>{},
		                 (r)=>{blackOut.alpha = r;},
		                 ()=>{});

		ClickEvent.SetOnClickEvent(TF.Find("Contents/SelectStall_ButtonBack"), ()=>{
			//押下したらSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Hide();
		});

		// With no free slots, the active OK and auto-pick buttons are switched off, leaving the
		// grey _g and _G variants; otherwise the grey variants are switched off.
		if(enableSelectCount == 0){
			TF.Find("Bottom/SelectStall_ButtonOK").gameObject.SetActive(false);
			TF.Find("Bottom/SelectStall_ButtonOmakase").gameObject.SetActive(false);
		}else{
			TF.Find("Bottom/SelectStall_ButtonOK_g").gameObject.SetActive(false);
			TF.Find("Bottom/SelectStall_ButtonOmakase_G").gameObject.SetActive(false);
		}
		ClickEvent.SetOnClickEvent(TF.Find("Bottom/SelectStall_ButtonOmakase"), ()=>{
			//押下したらSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);

			Omakase();

			// During the first-time tutorial, an auto-pick hides TutrialFinger1 and shows
			// TutrialFinger2.
			if(!UserData.IsTutorialViewed("FirstStreetStall")){
				TF.Find("Bottom/TutrialFinger1").gameObject.SetActive(false);
				TF.Find("Bottom/TutrialFinger2").gameObject.SetActive(true);
			}
		});
		ClickEvent.SetOnClickEvent(TF.Find("Bottom/SelectStall_ButtonOK"), ()=>{
			// Ignores repeat taps until the 2.0 wait task below clears the flag; SetListImage also
			// clears it.
			if(antiChainClick) return;
			antiChainClick = true;
			//押下したらSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);

			// The tutorial is marked viewed and the story flag is set before the empty-selection
			// check, so a tap with no picks still records them.
			if(!UserData.IsTutorialViewed("FirstStreetStall")){
				UserData.SetTutorialViewed("FirstStreetStall", true);
				StreetStallManager.needFirstStreetStallStory = true;
			}

			AddWaitTask("antiChainClick_wait", 2.0f, ()=>{}, ()=>{
				antiChainClick = false;
			});

			if(selected.Count == 0){
				return;
			}
			
			// Sends the picks as an array. Only in the callback is each pick registered with
			// StreetStallManager and the panel closed.
			StreetStall.SelectStreetStallCat(selected.ToArray(), ()=>{
				foreach(StreetStall.StreetStallCatData Value in selected){
					StreetStallManager.SetNewCat(Value);
				}
				Hide();
			});
		});


	}

	/// <summary>
	/// Runs once the opening fade completes. It clones the hidden ListBase template for each
	/// candidate that is not already a stall user and stacks the rows 140 units apart downward: the
	/// third kept row (count 2) sits at the template's y minus 280.
	/// </summary>
	void SetListImage(){
		antiChainClick = false;
		UIAtlas atlas = (Resources.Load("Common/Image/CommonUI/CommonNguiPrefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
		TF.Find("Bottom/TutrialFinger1").GetComponent<UISprite>().atlas = atlas;
		TF.Find("Bottom/TutrialFinger2").GetComponent<UISprite>().atlas = atlas;
		ParadeController.ForceFinish();

		GameObject listBase = TF.Find("Contents/List/ListBase").gameObject;
		Transform listParent = TF.Find("Contents/List/ListParent");
		listBase.SetActive(false);
		
		int count = 0;
		foreach(StreetStall.StreetStallCatData Value in StreetStall.catList){
			if(StreetStall.IsAlreadyUser(Value.userId)){
				continue;
			}
			GameObject obj = (Instantiate(listBase)) as GameObject;
			Transform tf = obj.transform;
			tf.parent = listParent;
			tf.localScale = new Vector3(1, 1, 1);
			tf.localPosition = new Vector3(0, listBase.transform.localPosition.y - 140*count, 0);
			obj.SetActive(true);
			
			// Skipped users get no row, so count, and with it the spacing, advances only for kept
			// ones.
			listItems[tf] = Value;
			
			count++;
		}
		ListReset();
		if(!UserData.IsTutorialViewed("FirstStreetStall")){
			TF.Find("Bottom/TutrialFinger1").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Redraws the counters and every row from selected. For example, 3 slots and 1 pick show 2
	/// remaining and 1/3. With no picks, the OK button is swapped for its grey twin.
	/// </summary>
	void ListReset(){
		TF.Find("Contents/TotalCount").GetComponent<UILabel>().text = "あと" + (enableSelectCount - selected.Count) + "人受け入れ可能です";
		TF.Find("Bottom/Count1").GetComponent<UILabel>().text = selected.Count + "/" + enableSelectCount + "人";
		if(selected.Count == 0){
			TF.Find("Bottom/SelectStall_ButtonOK").gameObject.SetActive(false);
			TF.Find("Bottom/SelectStall_ButtonOK_g").gameObject.SetActive(true);
		}else{
			TF.Find("Bottom/SelectStall_ButtonOK").gameObject.SetActive(true);
			TF.Find("Bottom/SelectStall_ButtonOK_g").gameObject.SetActive(false);
		}
		foreach(KeyValuePair<Transform, StreetStall.StreetStallCatData> Tf in listItems){
			SetOneListImage(Tf.Key, Tf.Value);
		}
	}

	/// <summary>
	/// Fills one row. All five food slots are hidden first, then one slot per itemData entry is
	/// filled in enumeration order, and its amount is added to the total shown in TotalCount.
	/// </summary>
	void SetOneListImage(Transform newTF, StreetStall.StreetStallCatData Value){
		int count = 1;
		int totalCount = 0;
		for(int i = 1; i <= 5; ++i){
			newTF.Find("Food" + i).gameObject.SetActive(false);
			newTF.Find("Count" + i).gameObject.SetActive(false);
			newTF.Find("SelectStall_ListDish" + i).gameObject.SetActive(false);
		}
		foreach(KeyValuePair<int, int> item in Value.itemData){
			newTF.Find("Food" + count).GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + item.Key];
			newTF.Find("Count" + count).GetComponent<UILabel>().text = string.Empty + item.Value;
			newTF.Find("Food" + count).gameObject.SetActive(true);
			newTF.Find("Count" + count).gameObject.SetActive(true);
			newTF.Find("SelectStall_ListDish" + count).gameObject.SetActive(true);
			totalCount += item.Value;
			count++;
		}
		// A crown status of 0 hides the crown; any other value selects the sprite Crown_ followed
		// by that value.
		if(RaidBoss2.GetChampionCrownStatus("" + Value.userId) == 0){
			newTF.Find("Crown").gameObject.SetActive(false);
		}else{
			newTF.Find("Crown").GetComponent<UISprite>().spriteName = "Crown_" + RaidBoss2.GetChampionCrownStatus("" + Value.userId);
			newTF.Find("Crown").gameObject.SetActive(true);
		}

		newTF.Find("Name").GetComponent<UILabel>().text = string.Empty + Value.userName;
		newTF.Find("TotalCount").GetComponent<UILabel>().text = string.Empty + totalCount + "個";
		newTF.Find("CatImage").GetComponent<UISprite>().spriteName = "SelectStall_ListCat" + Value.color;

		// No slots greys the foods and hides the selection marks. An unpicked row with every slot
		// used gets the disable overlay and grey foods. An unpicked row with room shows normal
		// foods and the select button. A picked row shows the selected button and its order badge.
		if(enableSelectCount == 0){
			newTF.Find("SelectStall_ListButtonSelected").gameObject.SetActive(false);
			newTF.Find("SelectStall_ListSelected").gameObject.SetActive(false);
			newTF.Find("SelectStall_ListNumber1").gameObject.SetActive(false);
			for(int i = 1; i <= 5; ++i){
				newTF.Find("Food" + i).GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1);
			}
		}else{
			if(selected.IndexOf(Value) == -1){
				if(selected.Count >= enableSelectCount){
					newTF.Find("SelectStall_ListDisable").gameObject.SetActive(true);

					for(int i = 1; i <= 5; ++i){
						newTF.Find("Food" + i).GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1);
					}
				}else{
					newTF.Find("SelectStall_ListDisable").gameObject.SetActive(false);

					for(int i = 1; i <= 5; ++i){
						newTF.Find("Food" + i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
					}
				}

				newTF.Find("SelectStall_ListButtonSelected").gameObject.SetActive(false);
				newTF.Find("SelectStall_ListSelected").gameObject.SetActive(false);
				newTF.Find("SelectStall_ListNumber1").gameObject.SetActive(false);
				newTF.Find("SelectStall_ListButtonSelect").gameObject.SetActive(true);
			}else{

				newTF.Find("SelectStall_ListDisable").gameObject.SetActive(false);
				for(int i = 1; i <= 5; ++i){
					newTF.Find("Food" + i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
				}

				newTF.Find("SelectStall_ListButtonSelect").gameObject.SetActive(false);
				newTF.Find("SelectStall_ListButtonSelected").gameObject.SetActive(true);
				newTF.Find("SelectStall_ListSelected").gameObject.SetActive(true);
				newTF.Find("SelectStall_ListNumber1").gameObject.SetActive(true);
				// The second entry in selected shows SelectStall_ListNumber2.
				newTF.Find("SelectStall_ListNumber1").GetComponent<UISprite>().spriteName = "SelectStall_ListNumber" + (selected.IndexOf(Value) + 1);
			}
		}
		// Handlers are set again on every redraw and capture this row's cat. The slot check
		// repeats the disable overlay's rule, so a full selection cannot grow.
		ClickEvent.SetOnClickEvent(newTF.Find("SelectStall_ListButtonSelect"), ()=>{
			//押下したらSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);

			if(selected.Count >= enableSelectCount){
				return;
			}
			selected.Add(Value);
			ListReset();
		});

		ClickEvent.SetOnClickEvent(newTF.Find("SelectStall_ListButtonSelected"), ()=>{
			//押下したらSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);

			// Removing a pick shifts later picks down by one, so ListReset renumbers their badges.
			selected.Remove(Value);
			ListReset();
		});
	}

	/// <summary>
	/// Discards the current picks and greedily takes the highest-valued remaining cats. It stops
	/// when the slots are filled or no cat valued above zero is left.
	/// </summary>
	void Omakase(){
		selected = new List<StreetStall.StreetStallCatData>();
		Dictionary<StreetStall.StreetStallCatData, int> catItemValue = new Dictionary<StreetStall.StreetStallCatData, int>();
		foreach(KeyValuePair<Transform, StreetStall.StreetStallCatData> Data in listItems){
			int totalPrice = 0;
			foreach(KeyValuePair<int, int> item in Data.Value.itemData){
				ItemSetting.ItemSettingBase realItem = ItemSetting.GetRealItemData(item.Key);
				// Each item's value is truncated separately, so a priceMagnification of 1.5 with 3
				// items adds 4, not 4.5.
				totalPrice += (int)(realItem.priceMagnification * item.Value);
			}
			catItemValue[Data.Value] = totalPrice;
		}

		for(int i = 1; i <= enableSelectCount; ++i){
			int maxPrice = 0;
			StreetStall.StreetStallCatData maxUser = null;

			Dictionary<StreetStall.StreetStallCatData, int> catItemTmp = new Dictionary<StreetStall.StreetStallCatData, int>();
			foreach(KeyValuePair<StreetStall.StreetStallCatData, int> item in catItemValue){
				catItemTmp[item.Key] = item.Value;
			}

			foreach(KeyValuePair<StreetStall.StreetStallCatData, int> Data in catItemTmp){
				// The comparison is strict and starts from 0, so ties keep the first cat met in
				// enumeration and a cat worth 0 is never picked.
				if(maxPrice < Data.Value){
					maxPrice = Data.Value;
					maxUser = Data.Key;
				}
			}
			if(maxUser == null){
				break;
			}
			// Removing the winner from catItemValue keeps it out of later rounds.
			catItemValue.Remove(maxUser);
			selected.Add(maxUser);
		}
		ListReset();
	}

}
