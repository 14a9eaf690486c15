/*
 * Plays the reveal for a gacha pull. When the layout becomes active it finds the girl that was won
 * and picks one of three treasure-chest sequences by her attack-per-second rank. It fills the
 * chest with her image and stats through SetStatus. Each sequence then schedules light effects,
 * sound effects and the unlocking of taps through AddWaitTask. The enableTap flag is shared
 * between those scheduled tasks and the background click handler set up in Initialize, so a tap
 * opens the result popup only after the chosen sequence's unlock task has run. The popup's two
 * buttons each leave for another scene.
 */
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_GachaResult : L2_LayoutController{
    /// <summary>
    /// Cleared on every activation and set only by an "enableTapWait" task; until then background
    /// taps are ignored.
    /// </summary>
    bool enableTap=false;
    /// <summary>
    /// Filled in OnActiveLayout from the prizes and read by the rank check and by SetStatus, so it
    /// must be set before either runs.
    /// </summary>
    GirlSetting.RealGirlData realGirlData;
    /// <summary>
    /// Fixed local positions for the girl's Position node, keyed by girlId; an entry here replaces
    /// the value derived from the girl data in SetStatus rather than adding to it.
    /// </summary>
    static Dictionary<string, Vector3> positionAdjust = new Dictionary<string, Vector3>(){
        {"Ver2Rapunzel",new Vector3(26,-51,0)},
        {"Ver2DarkAlice",new Vector3(-21,-75,0)},
        {"Ver2Michael",new Vector3(-35,70,0)},
        {"Ver2Uriel",new Vector3(-35,70,0)},
        {"Ver2Gabriel",new Vector3(-35,70,0)},
        {"Ver2Ruby",new Vector3(-200,114,0)},
        {"Ver2Diamond",new Vector3(35,130,0)},
        {"Ver2Emerald",new Vector3(-70,70,0)},
        {"Ver2Raijin",new Vector3(38,22,0)},
		{"Ver2Amaterasu",new Vector3(36,119,0)},
	};
    /// <summary>
    /// Scale for the Position node; ids missing here keep the prefab's own scale, since SetStatus
    /// writes the scale only when the id is found.
    /// </summary>
    static Dictionary<string, Vector3> sizeAdjust = new Dictionary<string, Vector3>(){
        {"Ver2Ruby",new Vector3(0.8f,0.8f,0.8f)},
        {"Ver2Diamond",new Vector3(0.8f,0.8f,0.8f)},
        {"Ver2Emerald",new Vector3(0.8f,0.8f,0.8f)},
		{"Ver2Amaterasu",new Vector3(0.8f,0.8f,0.8f)},
	};
    /// <summary>
    /// Moves the name sprite only for listed ids; all others keep the chest prefab's name position.
    /// </summary>
    static Dictionary<string, Vector3> namePositionAdjust = new Dictionary<string, Vector3>(){
		{"Ver2Amaterasu",new Vector3(-270,0,0)},
	};
    public override void Initialize() {
        // The popup layout is looked up once here and captured by all three handlers below.
        var popup= GetLayout("Popup_GachaResult");
        ClickEvent.SetOnClickEvent(this.Find("Background"), () => {
            // Taps arriving before the effect's unlock task fires, or during a rank that schedules
            // no effect at all, do nothing.
            if(!enableTap)return;
            Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap",typeof(AudioClip)));
            popup.GetComponent<PopupController>().OpenPopup();
        });
        // Closing the popup leads to the add-character layout of the power-up scene, not back to
        // this layout.
        ClickEvent.SetOnClickEvent(popup.Find("Alpha/Contents/PopUp_Peke"), () => {
            Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap",typeof(AudioClip)));
            Control.ChangeScene("PowerUpScene","Layout_AddCharacter");
        });
        // The popup's main button opens the present box layout of the farm scene.
        ClickEvent.SetOnClickEvent(popup.Find("Alpha/Contents/PopupButton"), () => {
            Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap",typeof(AudioClip)));
            Control.ChangeScene("FarmUIScene","Layout_PresentBox");
        });
    }

    public override void OnActiveLayout(){
        GlobalLayoutController.SetHeaderActive(false);
        GlobalLayoutController.SetBottomButtonActive(false);
        // Reset on each activation so a repeat visit does not inherit the unlocked state left by
        // the previous pull.
        enableTap = false;
        // Only prizes of type "girl" count; with several, each overwrites the one before and the
        // last wins, and with none the field keeps whatever it held before.
        foreach(Prize.PrizeSettingBase i in Gacha.gotPrize){
            if(i.type!="girl")continue;
            realGirlData = GirlSetting.GetRealGirlData(i.value,0,1);
        }
        // All sound is stopped before any effect is scheduled, and the result BGM is started only
        // after the effect and the download request are set up.
        Sound.AllSoundStop();
        // SSSSSS or SSSSS2 gives level 3, SSSSS gives level 2, and SSSS or SSSS2 gives level 1.
        // Any other rank, such as SSS, creates no chest and schedules no unlock, so enableTap
        // stays false for that activation.
        if(realGirlData.attackPerSecondRank=="SSSSSS"||realGirlData.attackPerSecondRank=="SSSSS2"){
            EffectLevel3();
        }else if(realGirlData.attackPerSecondRank=="SSSSS"){
            EffectLevel2();
        }else if(realGirlData.attackPerSecondRank=="SSSS"||realGirlData.attackPerSecondRank=="SSSS2"){
            EffectLevel1();
        }
        // Nothing in this layout waits on this request; its callback is empty.
        Prize.DownLoadPresentBoxList (()=>{

        });
        Sound.PlayBGM(Asset.Load("GachaResultBGM",typeof(AudioClip)) as AudioClip,true,0.6f);
    }
    /// <summary>
    /// Shortest tier, with light effects at 4 and 4.2 and taps unlocked at 4. Timings are the
    /// second argument of each AddWaitTask, and the listing order does not follow them: Sound2 at 2
    /// is listed after Sound1-2 at 2.8.
    /// </summary>
    void EffectLevel1(){
        Object targetPrefab=Resources.Load("Scenes/GachaScene/Gatya/TreasureChest_Lv1_Prefab");
        GameObject TreasureChest = Instantiate(targetPrefab) as GameObject;
        TreasureChest.transform.parent = transform;
        TreasureChest.transform.localScale = new Vector3(1,1,1);
        TreasureChest.transform.localPosition = new Vector3(0,0,0);
        // SetStatus runs right after the chest is placed and before any task is scheduled, so the
        // chest already carries the girl when the effects begin.
        SetStatus(TreasureChest);
        AddWaitTask("LightEffect",4.2f,()=>{
        },()=>{
            // Reassigns the method-level targetPrefab captured by the closure; each task sets it
            // just before instantiating, so the value left from the chest load is never reused.
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect");
            GameObject LightEffect = Instantiate(targetPrefab) as GameObject;
            LightEffect.transform.parent = transform;
            LightEffect.transform.localScale = new Vector3(1,1,1);
            LightEffect.transform.localPosition = new Vector3(0,-150,0);
        });
        AddWaitTask("LightEffect2",4f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/LightEffect_Lv1");
            GameObject LightEffect2 = Instantiate(targetPrefab) as GameObject;
            LightEffect2.transform.parent = transform;
            // Scaled by 300 on every axis, unlike the chest and the opening light at 1, and offset
            // 200 units left.
            LightEffect2.transform.localScale = new Vector3(300,300,300);
            LightEffect2.transform.localPosition = new Vector3(-200,0,0);
        });
        
        // Unlocks the background tap at 4, while the light effect at 4.2 is still to come.
        AddWaitTask("enableTapWait",4f,null,()=>{
          enableTap = true;
        });  
        AddWaitTask("Sound0",0.8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_BoxIn1",typeof(AudioClip)));
        });
        AddWaitTask("Sound1",2f,null,()=>{
        // Volume 0.5; the same clip plays again 0.8 later as Sound1-2.
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-2",2.8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound2",2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_OpeningBox1",typeof(AudioClip)),0.8f);
        });
        AddWaitTask("Sound3",4f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Open1",typeof(AudioClip)));
        });
        AddWaitTask("Sound4",4.2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Fanfare1",typeof(AudioClip)),0.6f);
        });
    }

    /// <summary>
    /// Middle tier, which adds a spotlight and extra bursts of opening light and delays taps until
    /// 6, two steps later than level 1.
    /// </summary>
    void EffectLevel2(){
        Object targetPrefab=Resources.Load("Scenes/GachaScene/Gatya/TreasureChest_Lv2_Prefab");
        GameObject TreasureChest = Instantiate(targetPrefab) as GameObject;
        TreasureChest.transform.parent = transform;
        TreasureChest.transform.localScale = new Vector3(1,1,1);
        TreasureChest.transform.localPosition = new Vector3(0,0,0);
        SetStatus(TreasureChest);
        // Same prefab as level 1's LightEffect2 with the same 300 scale, but centred and fired
        // much earlier, at 1.2.
        AddWaitTask("LightEffect5",1.2f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/LightEffect_Lv1");
            GameObject LightEffect5 = Instantiate(targetPrefab) as GameObject;
            LightEffect5.transform.parent = transform;
            LightEffect5.transform.localScale = new Vector3(300,300,300);
            LightEffect5.transform.localPosition = new Vector3(0,0,0);
        });
        AddWaitTask("SpotLight",4.85f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Gatya/SpotLight_SD2_Prefab");
            GameObject SpotLight = Instantiate(targetPrefab) as GameObject;
            SpotLight.transform.parent = transform;
            SpotLight.transform.localScale = new Vector3(1,1,1);
            SpotLight.transform.localPosition = new Vector3(0,0,0);
        });
        AddWaitTask("LightEffect",3.9f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect");
            GameObject LightEffect = Instantiate(targetPrefab) as GameObject;
            LightEffect.transform.parent = transform;
            LightEffect.transform.localScale = new Vector3(1,1,1);
            LightEffect.transform.localPosition = new Vector3(0,-150,0);
        });
        // Open_LightEffect is spawned twice, at 3.9 and 4.5, at the same spot, giving two separate
        // instances.
        AddWaitTask("LightEffect4",4.5f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect");
            GameObject LightEffect4 = Instantiate(targetPrefab) as GameObject;
            LightEffect4.transform.parent = transform;
            LightEffect4.transform.localScale = new Vector3(1,1,1);
            LightEffect4.transform.localPosition = new Vector3(0,-150,0);
       });
        // LightEffect3 and LightEffect2 share the 5 mark with the Fanfare2 sound.
        AddWaitTask("LightEffect3",5f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect_Lv2");
            GameObject LightEffect3 = Instantiate(targetPrefab) as GameObject;
            LightEffect3.transform.parent = transform;
            LightEffect3.transform.localScale = new Vector3(1,1,1);
            LightEffect3.transform.localPosition = new Vector3(0,-350,-50);
       });
        AddWaitTask("LightEffect2",5f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/LightEffect_Lv2");
            GameObject LightEffect2 = Instantiate(targetPrefab) as GameObject;
            LightEffect2.transform.parent = transform;
            LightEffect2.transform.localScale = new Vector3(1,1,1);
            LightEffect2.transform.localPosition = new Vector3(0,0,-60);
        });
        // Taps open at 6, one step after the last effects at 5.
        AddWaitTask("enableTapWait",6f,null,()=>{
          enableTap = true;
        });  
        AddWaitTask("Sound0",0.8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_BoxIn1",typeof(AudioClip)));
        });
        AddWaitTask("Sound1",1.7f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-2",2.5f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound2",2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_OpeningBox2",typeof(AudioClip)),0.8f);
        });
        AddWaitTask("Sound3",4.5f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Open1",typeof(AudioClip)));
        });
        AddWaitTask("Sound4",5f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Fanfare2",typeof(AudioClip)),0.6f);
        });
    }

    /// <summary>
    /// Top tier and longest sequence: five katakata sounds at 0.8 steps from 2 to 5.2, spotlight
    /// and final light at 8, and taps unlocked at 8.
    /// </summary>
    void EffectLevel3(){
        Object targetPrefab=Resources.Load("Scenes/GachaScene/Gatya/TreasureChest_Lv3_Prefab");
        GameObject TreasureChest = Instantiate(targetPrefab) as GameObject;
        TreasureChest.transform.parent = transform;
        TreasureChest.transform.localScale = new Vector3(1,1,1);
        TreasureChest.transform.localPosition = new Vector3(0,0,0);
        SetStatus(TreasureChest);
        // Unlike level 2, this light prefab is used at unit scale.
        AddWaitTask("LightEffect5",1.2f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/LightEffect_Lv3");
            GameObject LightEffect5 = Instantiate(targetPrefab) as GameObject;
            LightEffect5.transform.parent = transform;
            LightEffect5.transform.localScale = new Vector3(1,1,1);
            LightEffect5.transform.localPosition = new Vector3(0,0,-3);
            // Registered only once LightEffect5 exists, so it can capture that instance and move
            // it. If delays count from registration, the move lands at 1.2 + 7 = 8.2 into the
            // sequence.
            AddWaitTask("LightEffect5_2",7f,()=>{
            },()=>{
                LightEffect5.transform.localPosition = new Vector3(-180,0,-300);
            });
        });
        AddWaitTask("LightEffect6",7.25f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect_Lv3");
            GameObject LightEffect = Instantiate(targetPrefab) as GameObject;
            LightEffect.transform.parent = transform;
            LightEffect.transform.localScale = new Vector3(1,1,1);
            LightEffect.transform.localPosition = new Vector3(0,0,-100);
        });
        AddWaitTask("SpotLight",8f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Gatya/SpotLight_SD2_Prefab");
            GameObject SpotLight = Instantiate(targetPrefab) as GameObject;
            SpotLight.transform.parent = transform;
            SpotLight.transform.localScale = new Vector3(1,1,1);
            SpotLight.transform.localPosition = new Vector3(0,0,0);
        });
        AddWaitTask("LightEffect",5f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect");
            GameObject LightEffect = Instantiate(targetPrefab) as GameObject;
            LightEffect.transform.parent = transform;
            LightEffect.transform.localScale = new Vector3(1,1,1);
            LightEffect.transform.localPosition = new Vector3(0,-150,0);
        });
        // Listed after LightEffect at 5 but fires at 2.5, so the two Open_LightEffect instances
        // appear in the reverse of listing order.
        AddWaitTask("LightEffect4",2.5f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect");
            GameObject LightEffect4 = Instantiate(targetPrefab) as GameObject;
            LightEffect4.transform.parent = transform;
            LightEffect4.transform.localScale = new Vector3(1,1,1);
            LightEffect4.transform.localPosition = new Vector3(0,-150,0);
       });
        AddWaitTask("LightEffect3",8f,()=>{
        },()=>{
            targetPrefab=Resources.Load("Scenes/GachaScene/Effect/Open_LightEffect_Lv2");
            GameObject LightEffect3 = Instantiate(targetPrefab) as GameObject;
            LightEffect3.transform.parent = transform;
            LightEffect3.transform.localScale = new Vector3(1,1,1);
            LightEffect3.transform.localPosition = new Vector3(0,-350,-50);
       });
        // Taps unlock at 8, alongside the spotlight, the last light and the fanfare.
        AddWaitTask("enableTapWait",8f,null,()=>{
          enableTap = true;
        });  
        AddWaitTask("Sound0",0.8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_BoxIn1",typeof(AudioClip)));
        });
        AddWaitTask("Sound1",2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-2",2.8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-3",3.6f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-4",4.4f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound1-5",5.2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_katakata",typeof(AudioClip)),0.5f);
        });
        AddWaitTask("Sound2",2f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_OpeningBox3",typeof(AudioClip)),0.8f);
        });

        AddWaitTask("Sound3",6.7f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Open3",typeof(AudioClip)));
        });
        AddWaitTask("Sound4",8f,null,()=>{
        Sound.PlaySEAutoChannel((AudioClip)Asset.Load("GachaResult_Fanfare3",typeof(AudioClip)),0.7f);
        });
    }

    /// <summary>
    /// Builds the girl's image and fills the chest's stat widgets from realGirlData. Every path is
    /// looked up by name under the passed chest, so all three chest prefabs must share the
    /// Mover/Girl/GameObject/Position and Mover/SD/... hierarchy.
    /// </summary>
    void SetStatus(GameObject TreasureChest){
        GameObject Ver2Image;
        // The asset name is the data's Ver2ImagePrefabName with "_prefab" appended.
        Object targetPrefab=Asset.Load(realGirlData.Ver2ImagePrefabName+"_prefab",typeof(GameObject));
        Ver2Image = Instantiate((Object)targetPrefab) as GameObject;
        // Parented to Position, so the moves and scales applied to Position below carry the image
        // along; the image itself stays at the origin with unit scale.
        Ver2Image.transform.parent = TreasureChest.transform.Find("Mover/Girl/GameObject/Position");
        Ver2Image.transform.localScale = new Vector3(1,1,1);
        Ver2Image.transform.localPosition = new Vector3(0,0,0);
        // A table entry wins outright. Otherwise the data offset is divided by 0.28, so (14,-28,0)
        // becomes (50,-100,0).
        if (positionAdjust.ContainsKey(realGirlData.girlId)) {
            TreasureChest.transform.Find("Mover/Girl/GameObject/Position").localPosition=positionAdjust[realGirlData.girlId];
        }else{
            TreasureChest.transform.Find("Mover/Girl/GameObject/Position").localPosition=realGirlData.positionAdjust/0.28f;
        }
        if (sizeAdjust.ContainsKey(realGirlData.girlId)) {
            TreasureChest.transform.Find("Mover/Girl/GameObject/Position").localScale=sizeAdjust[realGirlData.girlId];
        }
        if (namePositionAdjust.ContainsKey(realGirlData.girlId)) {
            TreasureChest.transform.Find("Mover/SD/Name").localPosition=namePositionAdjust[realGirlData.girlId];
        }
        // Sprite names are built from the id and the ranks. For example, rank SSSSS selects
        // Lineup_ListRank_SSSSS, so every possible value needs a matching sprite.
        TreasureChest.transform.Find("Mover/SD/Name").GetComponent<UISprite>().spriteName = "Name_"+realGirlData.girlId;
        TreasureChest.transform.Find("Mover/SD/Attack").GetComponent<UISprite>().spriteName = "Lineup_ListRank_"+realGirlData.attackPerSecondRank;
        TreasureChest.transform.Find("Mover/SD/Item").GetComponent<UISprite>().spriteName = "Lineup_ListRank_"+realGirlData.dropItemRank;
        // Absence time is shown in minutes: 5400 seconds appears as 90.
        TreasureChest.transform.Find("Mover/SD/Absence").GetComponent<ImageNumber2US>().SetNumber(realGirlData.absenceTimeSecond/60);
        // The special attack's two values are cast to long before display, which drops any
        // fraction, so 2.9 would show as 2.
        TreasureChest.transform.Find("Mover/SD/HisatsuAttack").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value1);
        TreasureChest.transform.Find("Mover/SD/Enemy").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value2);
    }
}
