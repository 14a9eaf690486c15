/*
 * Shows the stage-clear bonus panel for a gold, girl or item bonus. Initialize must run before any
 * static member is used: it stores this instance, its GameObject and its transform in static
 * fields and hides the panel. SetReady only records the bonus and raises viewClearBonusFlag.
 * StaticStart later passes the stored values to SetStart, which fills the matching group and shows
 * the panel. A click on the Alpha target hides the panel again, but only once a one-second wait
 * has passed.
 */
using UnityEngine;

public class ClearBonusController : MonoBehaviour
{
    static GameObject GO;
    static Transform TF;
    static ClearBonusController clearBonusController;

    public static bool viewClearBonusFlag = false;
    static string viewClearBonusType;
    static string viewClearBonusValue;

    Transform FlashTF;
    ImageNumber goldNumberImage;

    AudioClip beforBGM;
    float beforBGMVolume;

    /// <summary>
    /// Seconds left before a click is accepted. SetStart sets it to 1 and Update counts it down.
    /// </summary>
    float antiClickWait = 0;

	public void Initialize ()
    {
        GO = gameObject;
        TF = transform;

        clearBonusController = this;

        FlashTF = TF.Find("Flash");
        goldNumberImage = TF.Find("gold/Count").GetComponent<ImageNumber>();
        goldNumberImage.Initialize(Resources.LoadAll<Sprite>("Scenes/BattleScene/Image/BattleUITexture2"));


        GO.SetActive(false);
	}

    public static void SetReady(string bonusType, string bonusValue)
    {
        viewClearBonusFlag = true;
        viewClearBonusType = bonusType;
        viewClearBonusValue = bonusValue;
    }

    public static void StaticStart()
    {
        Debug.Log("type " + viewClearBonusType);
        clearBonusController.SetStart(viewClearBonusType, viewClearBonusValue);
    }

    public void Update()
    {
        // Unity calls Update only while the panel is active, so the click delay counts down only
        // while the panel is shown.
        antiClickWait -= Time.deltaTime;

        // Spins the Flash graphic 30 degrees per second about z in the negative direction.
        FlashTF.Rotate(0, 0, -30 * Time.deltaTime);
    }

    public void SetStart(string bonusType, string bonusValue)
    {
        com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_Fanfare", typeof(AudioClip)) as AudioClip);

        antiClickWait = 1;

        // The handler is assigned rather than added, so showing the panel again still leaves
        // exactly one handler.
        TF.Find("Alpha").GetComponent<ClickTargetController>().onClickAction = () =>
        {
            if(antiClickWait > 0)
            {
                return;
            }
            BattleManager.NextStageText();
            // Hides all three first-encounter labels so the next showing starts with only the one
            // its case turns on.
            TF.Find("gold/Layer26/Label").gameObject.SetActive(false);
            TF.Find("girl/Layer26/Label").gameObject.SetActive(false);
            TF.Find("itemEnable/Layer26/Label").gameObject.SetActive(false);
            GO.SetActive(false);
        };

        // An unknown type matches no case. The lines after the switch then hide every group, and
        // the panel still shows.
        switch(bonusType)
        {
            case "gold":
                // bonusValue must be an integer string here, or int.Parse throws.
                goldNumberImage.SetNumber(int.Parse(bonusValue));
          // The label shows when either first-encounter check passes for GetPlayingStageNumber() -
          // 1. Each case repeats the same test for its own label.
          if(StageSetting.IsFirstEncountEnemyInStage(UserData.GetPlayingStageNumber()-1) ||
                   StageSetting.IsFirstEncountBossInStage(UserData.GetPlayingStageNumber()-1))
                {
                    TF.Find("gold/Layer26/Label").gameObject.SetActive(true);
                }
                break;


            case "girl":
                GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(bonusValue, 0, 1, false, false);
                UISprite GirlSprite = TF.Find("girl/Layer26/GirlImage").GetComponent<UISprite>();
                // The atlas is loaded from a prefab named after the girl's imageFileName, and the
                // sprite name is that file name with _wait0000 appended.
                GirlSprite.atlas = (com.dornetro.unityLibraries.L2.Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
                GirlSprite.spriteName = realGirlData.imageFileName + "_wait0000";
                GirlSprite.MakePixelPerfect();
                GirlSprite.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);

                // The girl button leaves the battle for the Layout_MemberEdit layout of
                // PowerUpScene.
                com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(TF.Find("girl/Layer26/Button"), () => {
                    com.dornetro.unityLibraries.L2.Control.ChangeScene("PowerUpScene", "Layout_MemberEdit");
                });
           if(StageSetting.IsFirstEncountEnemyInStage(UserData.GetPlayingStageNumber()-1) ||
                   StageSetting.IsFirstEncountBossInStage(UserData.GetPlayingStageNumber()-1))
                {
                    TF.Find("girl/Layer26/Label").gameObject.SetActive(true);
                }
                break;


            case "itemEnable":
                TF.Find("itemEnable/ItemImage").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + bonusValue];
             if(StageSetting.IsFirstEncountEnemyInStage(UserData.GetPlayingStageNumber()-1) ||
                   StageSetting.IsFirstEncountBossInStage(UserData.GetPlayingStageNumber()-1))
                {
                    TF.Find("itemEnable/Layer26/Label").gameObject.SetActive(true);
                }
                break;
        }

        // Only the group whose name equals bonusType stays active.
        TF.Find("gold").gameObject.SetActive(bonusType == "gold");
        TF.Find("girl").gameObject.SetActive(bonusType == "girl");
        TF.Find("itemEnable").gameObject.SetActive(bonusType == "itemEnable");

        // Clearing the flag stops EnemyController's boss death from starting this bonus again
        // until SetReady runs once more.
        viewClearBonusFlag = false;
        GO.SetActive(true);
    }


    /// <summary>
    /// Hides the panel and drops any pending bonus without showing it.
    /// </summary>
    public static void ForceDisable()
    {
        viewClearBonusFlag = false;
        GO.SetActive(false);
    }
}
