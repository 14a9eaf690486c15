/*
 * Lists stories as rows under three tabs, battle, farm and event, filtered by the player's
 * progress, and opens the chosen one in Layout_StoryMode. The tab and the chosen story are kept in
 * the static viewMode and storyId, which Layout_StoryMode reads to pick its background and story.
 * SetImage rebuilds the list on activation and on each tab press: it hides every row, then reuses
 * or clones rows named "List_N" from a hidden template and spaces them 110 units apart. Loop then
 * periodically switches rows on or off by their position against the scrolled content.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// ストーリーレイアウトを制御するクラス。
/// </summary>
public class Layout_Story : L2_LayoutController
{
    /// <summary>
    /// バトルストーリー、農場ストーリー、イベントストーリーのどれ見ているか。
    /// </summary>
    public static string viewMode = "Battle";
    /// <summary>
    /// Key of the story clicked in the list; set just before switching to Layout_StoryMode, which
    /// reads it.
    /// </summary>
    public static string storyId;

    /// <summary>
    /// Scroll transform whose local y is added to each row's y in ListPositionActive; set in
    /// Initialize.
    /// </summary>
    Transform scrollTF;
    /// <summary>
    /// Seconds until the next visibility pass: the first pass comes after 0.2 s, later ones every
    /// 0.1 s.
    /// </summary>
    float listPositionActiveCheckWait = 0.2f;
    /// <summary>
    /// Row number, counted from 1, mapped to its row transform; recreated by each SetImage and
    /// walked by ListPositionActive.
    /// </summary>
    Dictionary<int, Transform> listTFList;
    /// <summary>
    /// Ends as the number of rows built, but stays 0 when SetImage returns early inside the
    /// storyTitle loop.
    /// </summary>
    int listCount = 0;

    #region インスペクタで編集する場合のフィールド
    #endregion

    /// <summary>
    /// 初期化時に処理したい内容を記入。一度のアプリケーション起動時に、レイアウトごとに一度だけ通ります。
    /// エラー：加工したいUIを取得できない場合、FindExceptionエラーが返ります。言い換えれば、Findのエラーが返ってきた時は、
    /// HierarchyからそのUIを削除しているか、名前を変更しています。
    /// </summary>
    public override void Initialize()
    {
        scrollTF = FindTransform("Scroll");

        GameObject button_Back = Find("Scroll/Header/Button_Back");
        ClickEvent.SetOnClickEvent(button_Back, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
            Control.ChangeLayout("Layout_Menu");
        }, UIButtonMessage.Trigger.OnClick);

        GameObject Tab_BattleStory_g = Find("Scroll/Header/Tab/Tab_BattleStory_g");
        // Each tab only sets viewMode and rebuilds; the current tab's "_g" object is hidden, so it
        // cannot be pressed again.
        ClickEvent.SetOnClickEvent(Tab_BattleStory_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
            viewMode = "Battle";
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        GameObject Tab_FarmStory_g = Find("Scroll/Header/Tab/Tab_FarmStory_g");
        ClickEvent.SetOnClickEvent(Tab_FarmStory_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
            viewMode = "Farm";
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);

        GameObject Tab_EventStory_g = Find("Scroll/Header/Tab/Tab_EventStory_g");
        ClickEvent.SetOnClickEvent(Tab_EventStory_g, () =>
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
            viewMode = "Event";
            SetImage();
        }, UIButtonMessage.Trigger.OnClick);
    }

    /// <summary>
    /// アクティブ化した際に初期化したい内容を記入。
    /// </summary>
    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);

        SetImage();
    }

    /// <summary>
    /// 毎フレーム更新したい内容を記入。
    /// </summary>
    public override void Loop()
    {
        ListPositionActive();
    }

    private void SetImage()
    {
        listTFList = new Dictionary<int, Transform>();

        //タブによって、押せる画像を変える
        if (viewMode == "Battle")
        {
            // The active tab shows its plain image and hides its tappable "_g" copy, the other two
            // do the opposite; an unknown viewMode leaves the tabs as they were.
            Show("Scroll/Header/Tab/Tab_BattleStory");
            Hide("Scroll/Header/Tab/Tab_BattleStory_g");

            Hide("Scroll/Header/Tab/Tab_FarmStory");
            Show("Scroll/Header/Tab/Tab_FarmStory_g");

            Hide("Scroll/Header/Tab/Tab_EventStory");
            Show("Scroll/Header/Tab/Tab_EventStory_g");
        }
        else if (viewMode == "Farm")
        {
            Hide("Scroll/Header/Tab/Tab_BattleStory");
            Show("Scroll/Header/Tab/Tab_BattleStory_g");

            Show("Scroll/Header/Tab/Tab_FarmStory");
            Hide("Scroll/Header/Tab/Tab_FarmStory_g");

            Hide("Scroll/Header/Tab/Tab_EventStory");
            Show("Scroll/Header/Tab/Tab_EventStory_g");
        }
        else if (viewMode == "Event")
        {
            Hide("Scroll/Header/Tab/Tab_BattleStory");
            Show("Scroll/Header/Tab/Tab_BattleStory_g");

            Hide("Scroll/Header/Tab/Tab_FarmStory");
            Show("Scroll/Header/Tab/Tab_FarmStory_g");

            Show("Scroll/Header/Tab/Tab_EventStory");
            Hide("Scroll/Header/Tab/Tab_EventStory_g");
        }
        // Sprite name is built from the mode, e.g. "Farm" gives "Fukidashi_FarmStory"; the row
        // icons below follow the same pattern.
        Find("Scroll/Header/Fukidashi").GetComponent<UISprite>().spriteName = "Fukidashi_"+viewMode+"Story";

        //リスト一覧
        GameObject srcListTF = Find("Scroll/ListBase");

        // The template is hidden so only its clones appear; its local y is the first row's
        // position.
        srcListTF.SetActive(false);

        Transform listParent = FindTransform("Scroll/ListParent");

        // Every existing row is hidden first and only rows rebuilt below are switched back on, so
        // rows left over from a longer list stay hidden.
        Control.SetChildrenActive(listParent.gameObject, false);

        float start_Y = srcListTF.transform.localPosition.y;
        // Row N sits at start_Y - (N - 1) * 110, e.g. with start_Y 0 row 3 lands at -220.
        float offset_Y = 110;

        // Counts shown rows across both loops, so in Event mode the storyTitle rows are numbered
        // after the event rows.
        int listIndex = 0;
        listCount = 0;

        int stageIndex = 0;

        if (viewMode == "Event")
        {
            // An event entry is listed only when its action() returns true; clicking it sets
            // storyId to its eventStoryTitle key.
            foreach (var itr in StoryController.eventStoryTitle)
            {
                string key = itr.Key;
                if (!itr.Value.action())
                { continue; }
                listIndex++;

                Transform listTF;

                // Reusing rows by name keeps them across rebuilds; a clone is made only the first
                // time a row number is needed, and its local scale is reset to 1 after
                // reparenting.
                if (listParent.Find("List_" + listIndex))
                {
                    listTF = listParent.Find("List_" + listIndex);
                }
                else
                {
                    listTF = (Instantiate(srcListTF) as GameObject).transform;
                    listTF.name = "List_" + listIndex;

                    listTF.parent = listParent;
                    listTF.localScale = new Vector3(1, 1, 1);
                }
                listTFList[listIndex] = listTF;
                float position_y = start_Y - (listIndex - 1) * offset_Y;
                listTF.localPosition = new Vector3(0, position_y, 0);

                //補足名をタイトルに記入
                listTF.Find("StoryName").GetComponent<UILabel>().text = itr.Value.title;
                listTF.Find("ListIcon").GetComponent<UISprite>().spriteName = "ListIcon_" + viewMode + "Story";

                listTF.gameObject.SetActive(true);

                //イベントを付与
                string Key_copy = key;
                // The closure captures this per-row copy of the key, so each row opens its own
                // story.
                ClickEvent.SetOnClickEvent(listTF.Find("ClickTarget"), () =>
                {
                    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
                    storyId = Key_copy;
                    Control.ChangeLayout("Layout_StoryMode");
                });
            }
        }

        foreach (var itr in StoryController.storyTitle)
        {
            string key = itr.Key;
            
            if (viewMode == "Battle")
            {
                //一番最初に表示できるストーリーを見たかどうか
                if (!UserData.IsFirstVisitedBattleScene())
                {
                    // This returns rather than skipping: before the first battle-scene visit no
                    // battle rows are built and listCount is not updated.
                    return;
                    
                }
                //ストーリーID例：BattleBossStage1_1
                if (key.Length < 15)
                {
                    continue;
                }

                // Keys shorter than 15 characters were skipped just above, so this Substring
                // cannot throw.
                if (key.Substring(0, 15) != "BattleBossStage")
                {
                    continue;
                }

                // The stage number is read up to any underscore, e.g.
                // "BattleBossStage12" gives 12 and "BattleBossStage1_1" gives 1.
                stageIndex = int.Parse(key.Substring(15).Split('_')[0]);

                //プレイ状態のステージならスルー(最終ステージの場合は対象とする)
				if (stageIndex == UserData.GetPlayingStageNumber() && UserData.GetPlayingEnemyNumber() != 0)
                {
                    // Example: playing stage 3 with enemy number 2 hides the stage 3 stories; with
                    // enemy number 0 they are listed.
                    continue;
                }

                //現在進行中よりも先のストーリーを表示させない
				if (stageIndex > UserData.GetPlayingStageNumber())
                {
                    // Stages above the current one are never listed; while on stage 3, stages 1 to
                    // 3 qualify.
                    continue;
                }

                listIndex++;
            }
            else if (viewMode == "Farm")
            {
                //ストーリーIDが特殊なものは変換
                if (key == "FarmLV_44_2")
                {
                    // This key is mapped to level 44 directly instead of being parsed.
                    stageIndex = 44;
                }
				else if (key.Length > 6)
                {
                    if (key.Substring(0, 6) == "FarmLV")
                    {
						// After "FarmLV", an underscore means the level is the rest of the key,
						// e.g. "FarmLV_12" gives 12; otherwise only the single character after
						// "FarmLV" is read, e.g. "FarmLV3" gives 3.
						if (key.Substring(6, 1) == "_")
                        {
                            stageIndex = int.Parse(key.Substring(7));
                        }
                        else
                        {
                            stageIndex = int.Parse(key.Substring(6, 1));
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // Keys of six characters or fewer are not farm level stories and are skipped.
                    continue;
                }

                //開放されていないストーリーはスルー
				if (stageIndex > UserData.Farm_GetFarmLevel())
                {
                    // Levels above the current farm level stay hidden, so level 12 needs a farm
                    // level of at least 12.
                    continue;
                }

                listIndex++;
            }
            else if (viewMode == "Event")
            {
                //チュートリアルが終わっているなら表示
                if (!UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd"))
                {
                    // Like the battle check this returns: rows already built from eventStoryTitle
                    // stay shown, but no storyTitle rows are added and listCount is not updated.
                    return;
                }

                // Substring(0) is the whole key, so only a key equal to "test" is dropped.
                if (key.Substring(0) == "test")
                {
                    continue;
                }

                // The event tab lists the remaining storyTitle keys that are neither battle boss
                // nor farm level stories.
                if (key.Length > 15)
                {
                    if (key.Substring(0, 15) == "BattleBossStage")
                    {
                        continue;

                    }
                }

                if (key.Length > 6)
                {
                    if (key.Substring(0, 6) == "FarmLV")
                    {
                        continue;
                    }
                }
                listIndex++;
            }

            Transform listTF;

            // Same reuse-or-clone and placement as in the event loop above.
            if (listParent.Find("List_" + listIndex))
            {
                listTF = listParent.Find("List_" + listIndex);
            }
            else
            {
                listTF = (Instantiate(srcListTF) as GameObject).transform;
                listTF.name = "List_" + listIndex;

                listTF.parent = listParent;
                listTF.localScale = new Vector3(1, 1, 1);
            }
            listTFList[listIndex] = listTF;
            float position_y = start_Y - (listIndex - 1) * offset_Y;
            listTF.localPosition = new Vector3(0, position_y, 0);

            //補足名をタイトルに記入
            listTF.Find("StoryName").GetComponent<UILabel>().text = StoryController.storyTitle[key];
            listTF.Find("ListIcon").GetComponent<UISprite>().spriteName = "ListIcon_" + viewMode + "Story";

            listTF.gameObject.SetActive(true);
            
            //イベントを付与
            string Key_copy = key;
            ClickEvent.SetOnClickEvent(listTF.Find("ClickTarget"), () =>
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);     // ＳＥの再生
                storyId = Key_copy;
                Control.ChangeLayout("Layout_StoryMode");
            });
        }
        listCount += listIndex;
    }


    private void ListPositionActive()
    {
        // Frame time is subtracted and nothing happens until the wait runs out, so the position
        // check runs about ten times a second rather than every frame.
        listPositionActiveCheckWait -= Time.deltaTime;
        if (listPositionActiveCheckWait > 0)
        {
            return;
        }
        listPositionActiveCheckWait = 0.1f;

        int listIndex = 0;
        foreach (KeyValuePair<int, Transform> tf in listTFList)
        {
            listIndex++;
            if (listIndex == listTFList.Count)
            { break; }
            // A row is active when its y plus the scroll y lies strictly between -800 and 800; a
            // row at -1000 is shown with scroll y 300 (sum -700) and hidden with scroll y 100 (sum
            // -900).
            if (tf.Value.localPosition.y + scrollTF.localPosition.y < 800 &&
                tf.Value.localPosition.y + scrollTF.localPosition.y > -800)
            {
                tf.Value.gameObject.SetActive(true);
            }
            else
            {
                tf.Value.gameObject.SetActive(false);
            }
        }
    }
}
