/*
 * Plays a story: on activation it hides the shared header and bottom buttons, picks one of three
 * inspector-assigned backgrounds from Layout_Story.viewMode, then starts the story named by
 * Layout_Story.storyId. When the story ends, the callback registered with StoryController returns
 * to Layout_Story.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// ストーリーモードレイアウトを制御するクラス。
/// </summary>
public class Layout_StoryMode : L2_LayoutController
{
    //背景画像の登録
    public Texture2D battleTexture;
    public Texture2D farmTexture;
    public Texture2D eventTexture;

    UITexture background;

    #region インスペクタで編集する場合のフィールド
    #endregion

    /// <summary>
    /// 初期化時に処理したい内容を記入。一度のアプリケーション起動時に、レイアウトごとに一度だけ通ります。
    /// エラー：加工したいUIを取得できない場合、FindExceptionエラーが返ります。言い換えれば、Findのエラーが返ってきた時は、
    /// HierarchyからそのUIを削除しているか、名前を変更しています。
    /// </summary>
    public override void Initialize()
    {
    }

    /// <summary>
    /// アクティブ化した際に初期化したい内容を記入。
    /// </summary>
    public override void OnActiveLayout()
    {
        //共通レイアウトを表示させないように
        GlobalLayoutController.SetHeaderActive(false);
        GlobalLayoutController.SetBottomButtonActive(false);

        background = Find("Background").GetComponent<UITexture>();

        // An unknown viewMode leaves the previous texture on the background.
        if (Layout_Story.viewMode == "Battle")
        {
            background.mainTexture = battleTexture;
        }else if(Layout_Story.viewMode == "Farm")
        {
            background.mainTexture = farmTexture;
        }else if(Layout_Story.viewMode == "Event")
        {
            background.mainTexture = eventTexture;
        }

        PassStory();
    }

    /// <summary>
    /// 毎フレーム更新したい内容を記入。
    /// </summary>
    public override void Loop()
    {
    }

    /// <summary>
    /// パスを開始
    /// </summary>
    private void PassStory()
    {
        // The story is prepared with its id and return callback first, then a Story prefab is
        // loaded from Resources, placed under the layout root and started.
        StoryController.SetStoryReady(Layout_Story.storyId, () =>
        {
            Control.ChangeLayout("Layout_Story");
        });
        
        GameObject storyprefab = (Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject))) as GameObject);
        storyprefab.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
        storyprefab.GetComponent<StoryController>().StoryStart();
    }
}
