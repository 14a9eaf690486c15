/*
 * Drives a share prompt and two bonus buttons. SetTweetButton hides all five children and stops on
 * iOS; otherwise it starts the prompt and sets the buttons from saved status. Showing and hiding
 * call each other through wait tasks named "ShowTweetFukidashi", with waits of 30 then 60.
 * SetTweetText sends the built text and saves today's date and both bonus statuses, which keeps
 * the prompt from showing again today.
 */
using System;
using UnityEngine;

using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class TweetController : L2_MonoBehaviour {
	private Transform TF;

	//ツイート文章に使う番号を記録する
	public static int tweetFukidashiNumber = 0;
	/// <summary>
	/// Built by TweetIconChange when the prompt is shown, and sent as-is by SetTweetText.
	/// </summary>
	public static string kakusanString = "";
	public static float tweetOKTime = 10f;

	/**************************************************/
	//初期化
	public void SetTweetButton () {
		// Runs before any new wait task is added by this setup.
		TaskAllClear();

		TF = transform;
		TF.Find("TweetIcon").gameObject.SetActive(false);
		TF.Find("Tweet_Fukidashi").gameObject.SetActive(false);
		TF.Find("FukidashiText").gameObject.SetActive(false);
		TF.Find("ButtonCatDash").gameObject.SetActive(false);
		TF.Find("ButtonMedalGet").gameObject.SetActive(false);

		//トリプルバッジ対応　iOSの場合ここでリターン
		if(L2.Globals.platformMode == L2.PlatformMode.iOS) {
			// On iOS everything stays hidden, including the bonus buttons.
			return;
		}

		ShowTweetFukidashi();
		ShowBonusButton();
	}

	/**************************************************/
	//ツイートデータからランダムで吹き出しデータをセットする
	void TweetIconChange () {
		//ツイート文章に使う番号をランダムで取得
		tweetFukidashiNumber = UnityEngine.Random.Range(1, 16);

		//ツイートアイコンを変更
		TF.Find("TweetIcon").GetComponent<UISprite>().spriteName = "TweetIcon_" + Tweet.tweetSetting[tweetFukidashiNumber].tweetIcon;

		//吹き出しテキストをセット
		TF.Find("FukidashiText").GetComponent<UILabel>().text = (string.Empty + Tweet.tweetSetting[tweetFukidashiNumber].text);

		//ツイート本文
		kakusanString = string.Empty + Tweet.tweetSetting[tweetFukidashiNumber].text + " " + L2.Globals.GetStoreURL(string.Empty, true) + " #成金電鉄 #アンドロイド48";
	}

	/**************************************************/
	//ツイート吹き出しの表示
	void ShowTweetFukidashi () {
		//チュートリアルが終了していない
		if(UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd") == false) {
			// Each early return schedules no retry, so the show/hide cycle ends until
			// SetTweetButton runs again.
			return;
		}

		//既にツイートしている
		if(UserData.GetLastTweetDate() == L2.LGS.Time.Ymd) {
			return;
		}

		//キャットラッシュ取得貼ってる
		if(UserData.GetCatDashStatus()) {
			return;
		}

		//メダル取得貼ってる
		if(UserData.GetMedalStatus()) {
			return;
		}

		//パレード中は出さない
		if(L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited) {
			return;
		}

		// Picks an index from 1 to 15, since the int upper bound is exclusive. It then sets the
		// icon, the bubble text and kakusanString from that entry.
		TweetIconChange();

		TF.Find("TweetIcon").gameObject.SetActive(true);
		TF.Find("Tweet_Fukidashi").gameObject.SetActive(true);
		TF.Find("FukidashiText").gameObject.SetActive(true);

		//ツイートボタン消去タスク
		Action complateAction = () => {
			HideTweetFukidashi();
		};
		// After the wait of 30 the prompt hides, and HideTweetFukidashi schedules the next show.
		AddWaitTask("ShowTweetFukidashi", 30, null, complateAction);
	}

	/**************************************************/
	//ツイート吹き出しの非表示
	void HideTweetFukidashi () {
		TF.Find("TweetIcon").gameObject.SetActive(false);
		TF.Find("Tweet_Fukidashi").gameObject.SetActive(false);
		TF.Find("FukidashiText").gameObject.SetActive(false);


		//ツイートボタン表示タスク
		Action complateAction = () => {
			ShowTweetFukidashi();
		};
		// The next show re-checks every gate, so a share or a parade in between stops the cycle.
		AddWaitTask("ShowTweetFukidashi", 60, null, complateAction);
	}

	/**************************************************/
	//キャットラッシュボタン表示
	public void ShowBonusButton () {
		//キャットラッシュ取得状況で表示非表示を判定
		if(UserData.GetCatDashStatus()) {
			// Each button simply mirrors its saved status flag.
			TF.Find("ButtonCatDash").gameObject.SetActive(true);
		} else {
			TF.Find("ButtonCatDash").gameObject.SetActive(false);
		}

		//メダル取得状況で表示非表示を判定
		if(UserData.GetMedalStatus()) {
			TF.Find("ButtonMedalGet").gameObject.SetActive(true);
		} else {
			TF.Find("ButtonMedalGet").gameObject.SetActive(false);
		}
	}

	/**************************************************/
	//ツイート文章を共有する
	public void SetTweetText () {
		// The text is handed to the plugin before any status is saved.
		dornetroUnityPlugin3.sendPlaneTextIntent(kakusanString);

		//今日ツイートしたことを記録
		UserData.SetLastTweetDate(L2.LGS.Time.Ymd);

		//キャットラッシュ取得状態にして保存
		UserData.SetCatDashStatus(true);

		// メダル取得状態にして保存
		UserData.SetMedalStatus(true);

		// With today's date stored and both statuses true, a later ShowTweetFukidashi call returns
		// early.
		TaskAllClear();
		TF.Find("TweetIcon").gameObject.SetActive(false);
		TF.Find("Tweet_Fukidashi").gameObject.SetActive(false);
		TF.Find("FukidashiText").gameObject.SetActive(false);
	}
}
