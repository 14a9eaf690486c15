/*
 * Settings screen with three two-way options: sound mute, a notification effect switch, and normal
 * or mini size for the resident character. Each option button plays the tap sound, writes the new
 * value to Sound.mute or UserData, then calls SetImage, which redraws all three options from the
 * stored values. The same redraw runs each time the layout opens, so the screen always matches the
 * stored settings. A separate object named Dummy leads to Layout_BackUpRestore.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// 設定レイアウトを制御するクラス。
/// </summary>
public class Layout_Setting : L2_LayoutController
{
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

        // 音設定 on
        GameObject Setting_ButtonOn_g = Find("Sound/Setting_ButtonOn_g");
        // Handlers sit only on the "_g" objects, and SetImage shows those only for the choice not
        // in effect, so the current choice cannot be tapped again.
        ClickEvent.SetOnClickEvent(Setting_ButtonOn_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Sound.mute = false;
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        // 音設定 off
        GameObject Setting_ButtonOff_g = Find("Sound/Setting_ButtonOff_g");
        ClickEvent.SetOnClickEvent(Setting_ButtonOff_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Sound.mute = true;
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        // 通知演出設定 on
        GameObject Setting_ButtonOn_g2 = Find("Effect/Setting_ButtonOn_g");
        // The effect and size rows follow the same pattern but store their value through UserData
        // setters instead of Sound.
        ClickEvent.SetOnClickEvent(Setting_ButtonOn_g2, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            UserData.Setting_SetEffectEnable(true);
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        // 通知設定 off
        GameObject Setting_ButtonOff_g2 = Find("Effect/Setting_ButtonOff_g");
        ClickEvent.SetOnClickEvent(Setting_ButtonOff_g2, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            UserData.Setting_SetEffectEnable(false);
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        // キャラ表示サイズ設定（常設キャラのサイズ） 通常
        GameObject Setting_SizeNormal_g = Find("Size/Setting_SizeNormal_g");
        ClickEvent.SetOnClickEvent(Setting_SizeNormal_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            UserData.Setting_SetMiniCharacter(false);
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        // キャラ表示サイズ設定（常設キャラのサイズ） ミニ
        GameObject Setting_SizeMini_g = Find("Size/Setting_SizeMini_g");
        ClickEvent.SetOnClickEvent(Setting_SizeMini_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            UserData.Setting_SetMiniCharacter(true);
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);
        
        // ダミー
        GameObject Dummy = Find("Dummy");
        // Despite its name, this object opens the backup and restore layout.
        ClickEvent.SetOnClickEvent(Dummy, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_BackUpRestore");
        }, UIButtonMessage.Trigger.OnClick);

        
    }

    /// <summary>
    /// アクティブ化した際に初期化したい内容を記入。
    /// </summary>
    public override void OnActiveLayout()
    {
        // Layout_StoryMode turns the shared header and bottom buttons off, so this layout switches
        // them back on when it opens.
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        SetImage();
    }

    /// <summary>
    /// 毎フレーム更新したい内容を記入。
    /// </summary>
    public override void Loop()
    {
    }
    
    /// <summary>
    /// 設定に従って、UIを編集する。
    /// </summary>
    private void SetImage()
    {
        //サウンド状態画像
        Find("Sound/Setting_ButtonOn").SetActive(!Sound.mute);          // on状態の画像
        // For each option the plain image marks the current state and the "_g" image is the
        // tappable one, always opposite; with Sound.mute true, On is hidden and On_g shown, Off
        // shown and Off_g hidden, so only "on" can be pressed.
        Find("Sound/Setting_ButtonOn_g").SetActive(Sound.mute);         // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする）

        Find("Sound/Setting_ButtonOff").SetActive(Sound.mute);          // off状態の画像
        Find("Sound/Setting_ButtonOff_g").SetActive(!Sound.mute);       // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする）

        // 表示演出状態画像
        Find("Effect/Setting_ButtonOn").SetActive(UserData.Setting_IsEffectEnable());             // on状態の画像
        // Here the stored flag means enabled rather than muted, so On is visible when it is true,
        // the reverse of the sound row.
        Find("Effect/Setting_ButtonOn_g").SetActive(!UserData.Setting_IsEffectEnable());          // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする） 

        Find("Effect/Setting_ButtonOff").SetActive(!UserData.Setting_IsEffectEnable());           // off状態の画像
        Find("Effect/Setting_ButtonOff_g").SetActive(UserData.Setting_IsEffectEnable());          // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする）

        // キャラ表示サイズ画像
        Find("Size/Setting_SizeNormal").SetActive(!UserData.Setting_IsMiniCharacter());                 // on状態の画像
        // Mini corresponds to Setting_IsMiniCharacter being true, so Normal_g becomes tappable
        // only while mini is in effect.
        Find("Size/Setting_SizeNormal_g").SetActive(UserData.Setting_IsMiniCharacter());                // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする） 

        Find("Size/Setting_SizeMini").SetActive(UserData.Setting_IsMiniCharacter());                 // on状態の画像
        Find("Size/Setting_SizeMini_g").SetActive(!UserData.Setting_IsMiniCharacter());          // 押せるかどうかの画像（onの時は、押せない画像を表示して、押せるようにする）
    }
}
