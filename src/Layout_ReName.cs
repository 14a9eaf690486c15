/*
 * Shows the player's name, user ID, champion crown and leader character, and lets the player
 * rename while the stored rename count is below two. OnActiveLayout refreshes every label from
 * UserData each time the layout opens, then EnableCheck uses the rename count to decide whether
 * the change button is offered. Pressing change runs DoneRename, which checks the trimmed input
 * and sends it through UserData.Rename. On success it raises the count and opens the
 * Popup_RenameDone popup, whose OK button writes the new name into NowName and closes it. The
 * sprite cache built on activation is freed again in OnLeaveLayout.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// リネームレイアウトを制御するクラス。
/// </summary>
public class Layout_ReName : L2_LayoutController
{
    /// <summary>
    /// Local position for GirlBase for each leader ID, applied in OnActiveLayout; an ID with no
    /// entry leaves GirlBase's position as it already is.
    /// </summary>
    private static Dictionary<string, Vector3> positionAdjust = new Dictionary<string, Vector3>() {
		{"Ver2MiuraAkari",new Vector3(-112,-5,0)},		    //  0010	ヴィヴィ
		{"Ver2KatsuragiYurina",new Vector3(-190,-30,0)},  //  0020	アストリア
		{"Ver2MinamidaEmiri",new Vector3(-185,-25,0)},	    //  0030	エメ
		{"Ver2KamijoRin",new Vector3(-245,-30,0)},		//  0040	りん
		{"Ver2KaguraMomone",new Vector3(-170,-23,0)},		//  0050	キャロル
		{"Ver2MomoseMio",new Vector3(-175,24,0)},     //  0060	みお
		{"Ver2OikawaMinori",new Vector3(-202,7,0)},		//  0070	クーリエ
		{"Ver2OzoraYrika",new Vector3(-185,-68,0)},     //  0080	キリカ
		{"Ver2ShinozakiAiri",new Vector3(-138,-65,0)},		//  0090	リヴィア
		{"Ver2MagicalGirl",new Vector3(-160,-55,0)},   //  0100	優衣
		{"Ver2SwordsWoman",new Vector3(-176,-46,0)},    //  0110	奏
		{"Ver2Morrigan",new Vector3(-155,-13,0)},    //  0120	鈴
		{"Ver2Succubus",new Vector3(-185,-15,0)},    //  0130	薫
    {"Ver2Cinderella",new Vector3(-207,-10,0)},    //  0140	藤永シンデレラ
    {"Ver2LittleRedRidingHood",new Vector3(-153,-5,0)},
    {"Ver2SnowWhite", new Vector3(-191,-34,0)},
    {"Ver2PrincessAurora", new Vector3(-174,16,0)},
    {"Ver2DarkAlice", new Vector3(-187,-43,0)},
    {"Ver2DarkSnowWhite", new Vector3(-185,-36,0)},
    {"Ver2QueenOfHearts", new Vector3(-176,26,0)},
    {"Ver2Mermaid", new Vector3(-176,20,0)},
    {"Ver2SnowQueen", new Vector3(-179,16,0)},
    {"Ver2CheshireCat", new Vector3(-172,-36,0)},
    {"Ver2Rapunzel", new Vector3(-168,-27,0)},
    {"Ver2DarkMermaid", new Vector3(-202,-19,0)},
    {"Ver2Raphael", new Vector3(-200,-30,0)},
    {"Ver2Michael", new Vector3(-200,0,0)},
    {"Ver2Uriel", new Vector3(-200,0,0)},
    {"Ver2Gabriel", new Vector3(-250,-30,0)},
    {"Ver2Ruby", new Vector3(-270,0,0)},
    {"Ver2Diamond", new Vector3(-194,40,0)}, 
    {"Ver2Emerald", new Vector3(-420,10,0)}, 
    {"Ver2Fujin", new Vector3(-390,30,0)}, 
    {"Ver2Raijin", new Vector3(-360,0,0)}, 
    {"Ver2Amaterasu", new Vector3(-170,0,0)},
    {"Ver2Tsukuyomi", new Vector3(-170,0,0)}
	};

    /// <summary>
    /// Scale override that enlarges GirlBase by 1.2 on each axis for two IDs; every other ID keeps
    /// the current scale.
    /// </summary>
    private static Dictionary<string, Vector3> sizeAdjust = new Dictionary<string, Vector3>() {
		{"Ver2Amaterasu",new Vector3(1.2f,1.2f,1.2f)},		//  2020	
		{"Ver2Tsukuyomi",new Vector3(1.2f,1.2f,1.2f)}		//  2021	
    };


    #region インスペクタで編集する場合のフィールド
    #endregion

    /// <summary>
    /// 初期化時に処理したい内容を記入。一度のアプリケーション起動時に、レイアウトごとに一度だけ通ります。
    /// エラー：加工したいUIを取得できない場合、FindExceptionエラーが返ります。言い換えれば、Findのエラーが返ってきた時は、
    /// HierarchyからそのUIを削除しているか、名前を変更しています。
    /// </summary>
    public override void Initialize()
    {
        //バックボタンを押したイベント
        GameObject button_Back = Find("Button_Back");
        ClickEvent.SetOnClickEvent(button_Back, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);    // ＳＥの再生
            Control.ChangeLayout("Layout_Menu");

        }, UIButtonMessage.Trigger.OnClick);

        //変更したイベント
        GameObject button_Change = Find("Button_Change");
        ClickEvent.SetOnClickEvent(button_Change, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);    // ＳＥの再生
            
            //リネーム
            DoneRename();
        }, UIButtonMessage.Trigger.OnClick);

        //変更確認OKボタンを押したイベント
        GameObject Button_OK = L2_LayoutController.GetLayout("Popup_RenameDone").Find("Alpha/Contents/ButtonOK");
        // The OK button belongs to the popup layout, so it is looked up through GetLayout rather
        // than through this layout's Find.
        ClickEvent.SetOnClickEvent(Button_OK, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);    // ＳＥの再生
            
            // ポップアップ前文の表示させる
            SetName();
            // Closing comes after SetName, so the screen behind the popup already shows the new
            // name when it reappears.
            L2_LayoutController.GetLayout("Popup_RenameDone").GetComponent<PopupController>().ClosePopup();
        }, UIButtonMessage.Trigger.OnClick);

        
    }

    /// <summary>
    /// アクティブ化した際に初期化したい内容を記入。
    /// </summary>
    public override void OnActiveLayout()
    {
        // Builds the sprite cache that GirlController.Reset below draws from; OnLeaveLayout clears
        // it.
        GirlController.MakeSpriteCache();
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        FindUILabel("ID").text = UserData.serverUserId;
        // A crown status of 0 hides the crown; any other value picks the sprite "Crown_" plus that
        // value, e.g. status 2 gives "Crown_2".
        if (RaidBoss2.GetChampionCrownStatus(UserData.serverUserId) == 0)
        {
            Find("Crown").gameObject.SetActive(false);
        }
        else
        {
            Find("Crown").GetComponent<UISprite>().spriteName = "Crown_" + RaidBoss2.GetChampionCrownStatus(UserData.serverUserId);
            Find("Crown").gameObject.SetActive(true);
        }
        SetName();
        // Runs after SetName, so an empty or null name overwrites the blank label with the
        // placeholder text; string == does not throw on null.
        if (UserData.GetUserName() == string.Empty || UserData.GetUserName() == null)
            FindUILabel("NowName").text = "未設定";
        // The input box and its visible label both start from the current name, so pressing change
        // without editing sends that same name.
        Find("Input").GetComponent<UIInput>().value = UserData.GetUserName();
        FindUILabel("Input/Label").text = UserData.GetUserName();

        string leaderGirlID = UserData.GetLeaderGirlId();
        Find("GirlBase").GetComponent<GirlController>().Reset(0, leaderGirlID, false);
        if (positionAdjust.ContainsKey(leaderGirlID))
            FindTransform("GirlBase").localPosition = positionAdjust[leaderGirlID];
        if (sizeAdjust.ContainsKey(leaderGirlID))
            FindTransform("GirlBase").localScale = sizeAdjust[leaderGirlID];
        // Runs last, so the notice text it writes is what the player sees on opening.
        EnableCheck();
    }

    /// <summary>
    /// 毎フレーム更新したい内容を記入。
    /// </summary>
    public override void Loop()
    {
        
    }

    /// <summary>
    /// 非アクティブに移る際に行いたい処理を記入。
    /// </summary>
    public override void OnLeaveLayout()
    {
        GirlController.ClearSpriteCache();
    }

    /// <summary>
    /// プレイヤー名を設定。
    /// </summary>
    private void SetName()
    {
        FindUILabel("NowName").text = UserData.GetUserName();
    }

    /// <summary>
    /// 名前を書き換えて良いか確認
    /// </summary>
    private void DoneRename()
    {
        // Both checks use the trimmed text, so input made only of spaces counts as empty.
        if ( Find("Input").GetComponent<UIInput>().value.Trim() == string.Empty )
        {
            FindUILabel("Notice").text = "変更する名前を入力してください";
            return;
        }
        // The limit applies to the trimmed length: "  abcdefghijk " trims to 11 characters and is
        // rejected, while 10 characters pass.
        if ( Find("Input").GetComponent<UIInput>().value.Trim().Length > 10 )
        {
            FindUILabel("Notice").text = "名前は10文字以内で設定してください";
            return;
        }
        // After a server error the retry reruns this whole method, so the input is read and
        // checked again.
        GlobalLayoutController.serverErrorRetryAction = () =>
        {
            DoneRename();
        };
        // The connecting indicator is hidden only in the success callback; the failure callback
        // shows the server error view instead.
        GlobalLayoutController.ViewConnecting();
        string name = Find("Input").GetComponent<UIInput>().value.Trim();
        UserData.Rename(
            name,
            () =>
            {
                // The count is raised locally only after the server accepts the name, then
                // EnableCheck updates the notice and button before the popup opens.
                UserData.SetRenameCount(UserData.GetRenameCount() + 1);
                EnableCheck();
                Layout_ReName.GetLayout("Popup_RenameDone").GetComponent<PopupController>().OpenPopup();
                GlobalLayoutController.HideConnecting();
            },
            () =>
            {
                GlobalLayoutController.ViewServerError();
            }
        );
    }

    /// <summary>
    /// Allows two renames: count 0 shows 2 remaining, count 1 shows 1, and count 2 or more shows
    /// the limit message and hides Button_Change.
    /// </summary>
    private void EnableCheck()
    {
        int renameCount = UserData.GetRenameCount();
        if (renameCount <= 1)
        {
            FindUILabel("Notice").text = "名前の変更は後「" + (2 - renameCount) + "回」できます";
            Show("Button_Change");
        }
        else
        {
            FindUILabel("Notice").text = "名前の変更の上限に達しました。";
            Hide("Button_Change");
        }
    }
}
