/*
 * Shows end-of-time-table results one at a time. CheckAndOpen collects each rank in
 * RaidBoss2.rankLog whose popup has not been viewed, marks it viewed, and opens the popup only if
 * something was collected. Each OK press advances viewStep, and View downloads that time table's
 * details, works out the flag and medal prize for the rank, and fills either the FlagOn or the
 * FlagOff layout. After the last entry, the present box list is downloaded before the popup
 * closes.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries.L2;

public class RaidBoss2_TimeTableResult : MonoBehaviour {
	/// <summary>
	/// Index into timeTableIds and ranks, which stay parallel: the same index refers to the same
	/// time table.
	/// </summary>
	private int viewStep = 0;
	/// <summary>
	/// Static, so these lists are shared by every instance and rebuilt on each CheckAndOpen.
	/// </summary>
	private static List<int> ranks;
	private static List<int> timeTableIds;
	
	private Transform TF;
	
	public void CheckAndOpen() {
		ranks = new List<int>();
		timeTableIds = new List<int>();
		foreach (KeyValuePair<int, int> rankData in RaidBoss2.rankLog) {
			// Entries are marked viewed when collected, before display, so a later call skips them
			// even if the popup is never finished.
			if (UserData.RaidBoss2_IsEndPopupViewed(RaidBoss2.currentRaidBossId, rankData.Key)) {
				continue;
			}
			timeTableIds.Add(rankData.Key);
			ranks.Add(rankData.Value);
			UserData.RaidBoss2_SetEndPopupViewed(RaidBoss2.currentRaidBossId, rankData.Key, true);
		}
		// With nothing new, no popup opens.
		if (timeTableIds.Count == 0) {
			return;
		}
		OpenPopup();
	}
	
	private void OpenPopup() {
		TF = transform;
		
		GetComponent<PopupController>().OpenPopup();
		// Starts at the first collected entry; View is asynchronous and fills the layout once its
		// download returns.
		viewStep = 0;
		View();

		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/EndPopup_ButtonOK"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Click();
		});
		
	}
	
	private void Click() {
		viewStep++;
		// Shows the next entry while any remain; after the last, the popup closes only once the
		// present box list has downloaded.
		if (viewStep < timeTableIds.Count) {
			View();
		}
		else {
			Prize.DownLoadPresentBoxList(() => {
				GetComponent<PopupController>().ClosePopup();
			});
		}
	}
	
	private void View() {
		RaidBoss2.DownLoadTimeTableDetail(timeTableIds[viewStep], 0, () => {
			RaidBoss2.BattleFieldSetting stage = RaidBoss2.GetTimeTableDetail(timeTableIds[viewStep]);
			
			// The prize is the value of the last tier whose key is at or below the rank, scanned
			// in enumeration order and starting from tier 1; e.g. tiers {1:500, 4:300, 11:100}
			// with rank 7 give 300, and the scan stops at key 11.
			int flagCount = stage.timeTablePrizeFlag[1];
			foreach (KeyValuePair<int, int> flagSet in stage.timeTablePrizeFlag) {
				if (flagSet.Key > ranks[viewStep]) {
					break;
				}
				flagCount = flagSet.Value;
			}
			
			// Medals use the same tier lookup as flags.
			int medalCount = stage.timeTablePrizeMedal[1];
			foreach (KeyValuePair<int, int> medalSet in stage.timeTablePrizeMedal) {
				if (medalSet.Key > ranks[viewStep]) {
					break;
				}
				medalCount = medalSet.Value;
			}

			PopupController pop = GetComponent<PopupController>();
			
			// Zero flags selects the FlagOff layout, otherwise FlagOn; both are filled the same
			// way with their own offsets, and only one is shown.
			if (flagCount != 0) {
				pop.FindUILabel("Alpha/Contents/FlagOn/Name").text = stage.fieldStageName;
				pop.Find("Alpha/Contents/FlagOn/Rank").GetComponent<ImageNumber2US>().SetNumber(ranks[viewStep]);
				// Counts are formatted with thousands separators, e.g. 12345 as 12,345.
				pop.FindUILabel("Alpha/Contents/FlagOn/Flag").text = string.Format("{0:#,0}", flagCount) + "フラッグ獲得";
				pop.FindUILabel("Alpha/Contents/FlagOn/Medal").text = string.Format("{0:#,0}", medalCount) + "にゃんこメダル獲得";
				
				// The rank image and number move right by fixed steps as the rank gains digits:
				// one digit, two digits, then three or more.
				if (ranks[viewStep] <= 9) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_Image5").localPosition = new Vector3(-34f, 64f, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Rank").localPosition = new Vector3(-109f, 70f, 0);
				}
				else if (ranks[viewStep] <= 99) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_Image5").localPosition = new Vector3(-10f, 64f, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Rank").localPosition = new Vector3(-85f, 70f, 0);
				}
				else {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_Image5").localPosition = new Vector3(8f, 64f, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Rank").localPosition = new Vector3(-67f, 70f, 0);
				}
				
				// The flag icon moves left as the prize gains digits, from x 9 for up to four
				// digits to x -33 above 9,999,999; the label stays at x 21.
				if (flagCount <= 999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(9, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				else if (flagCount <= 9999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(9, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				else if (flagCount <= 99999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(1, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				else if (flagCount <= 999999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(-10, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				else if (flagCount <= 9999999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(-22, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				else {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageFlag").localPosition = new Vector3(-33, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Flag").localPosition = new Vector3(21, 0, 0);
				}
				
				// Likewise, the medal icon moves left from x 17 to x -17 across one, two, three,
				// and four or more digits.
				if (medalCount <= 9) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageMedal").localPosition = new Vector3(17, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Medal").localPosition = new Vector3(21, -79, 0);
				}
				else if (medalCount <= 99) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageMedal").localPosition = new Vector3(6, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Medal").localPosition = new Vector3(21, -79, 0);
				}
				else if (medalCount <= 999) {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageMedal").localPosition = new Vector3(0, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Medal").localPosition = new Vector3(21, -79, 0);
				}
				else {
					pop.FindTransform("Alpha/Contents/FlagOn/EndPopup_ImageMedal").localPosition = new Vector3(-17, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOn/Medal").localPosition = new Vector3(21, -79, 0);
				}
				pop.Show("Alpha/Contents/FlagOn");
				pop.Hide("Alpha/Contents/FlagOff");
			}
			else {
				pop.FindUILabel("Alpha/Contents/FlagOff/Name").text = stage.fieldStageName;
				pop.Find("Alpha/Contents/FlagOff/Rank").GetComponent<ImageNumber2US>().SetNumber(ranks[viewStep]);
				pop.FindUILabel("Alpha/Contents/FlagOff/Flag").text = string.Format("{0:#,0}", flagCount) + "フラッグ獲得";
				pop.FindUILabel("Alpha/Contents/FlagOff/Medal").text = string.Format("{0:#,0}", medalCount) + "にゃんこメダル獲得";
				
				// Same rank offsets as FlagOn, at the lower FlagOff heights.
				if (ranks[viewStep] <= 9) {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_Image5").localPosition = new Vector3(-34f, -7f, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Rank").localPosition = new Vector3(-109f, -1f, 0);
				}
				else if (ranks[viewStep] <= 99) {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_Image5").localPosition = new Vector3(-10f, -7f, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Rank").localPosition = new Vector3(-85f, -1f, 0);
				}
				else {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_Image5").localPosition = new Vector3(8f, -7f, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Rank").localPosition = new Vector3(-67f, -1f, 0);
				}
				
				// Medal offsets match FlagOn; only the label height differs.
				if (medalCount <= 9) {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_ImageMedal").localPosition = new Vector3(17, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Medal").localPosition = new Vector3(21, -68, 0);
				}
				else if (medalCount <= 99) {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_ImageMedal").localPosition = new Vector3(6, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Medal").localPosition = new Vector3(21, -68, 0);
				}
				else if (medalCount <= 999) {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_ImageMedal").localPosition = new Vector3(0, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Medal").localPosition = new Vector3(21, -68, 0);
				}
				else {
					pop.FindTransform("Alpha/Contents/FlagOff/EndPopup_ImageMedal").localPosition = new Vector3(-17, 0, 0);
					pop.FindTransform("Alpha/Contents/FlagOff/Medal").localPosition = new Vector3(21, -68, 0);
				}
				
				pop.Hide("Alpha/Contents/FlagOn");
				pop.Show("Alpha/Contents/FlagOff");
			}
		});
	}
}
