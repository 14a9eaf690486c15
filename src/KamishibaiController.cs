/*
 * Plays a click-through picture story over a background. SetKamishibai builds the layout and fills
 * the shared texture slots, and KamishibaiStart then shows the first frame, fades it in and
 * records the BGM already playing. Each click on ClickTarget advances the step and frame. The end
 * restores the recorded BGM, runs the finish callback, then fades everything out and destroys the
 * object. The fades move only because Update passes Time.time to the animator each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class KamishibaiController : MonoBehaviour {
	
  
  private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
  
  //[KEY紙芝居番号][VALUE順番,コマ数]
  
  
  private static Dictionary<int , int[]> kamishibaiSetting = new Dictionary<int , int[]>(){
    {1 , new int[] { 1 , 2 , 1 , 2 , 1 , 1 }},
    {2 , new int[] { 2 , 2 , 1}},
    {3 , new int[] { 1 , 1 , 2 , 2 }}
  };
  
  //全部の紙芝居で使う数は統一してる気がする・・・
  //これを見て最大値パネルを作る マジックナンバー注意
  private static int maxFrameCount = 3;
  
  private bool endFlag;
  
  /// <summary>
  /// Static, so every instance shares these slots; SetKamishibai fills slots 1 to maxFrameCount
  /// from the Image_n children before KamishibaiStart reads slot 1.
  /// </summary>
  private static Dictionary<int, UITexture> imageTexture;
  
  private static UITexture backgroundTexture;
  
  
  
  private System.Action finishAction;
  
  private int KamishibaiNumber;
  private int KamishibaiStep;
  private int KamishibaiSubStep;
  
  
  private AudioClip beforPlayBGM;
  private float beforPlayBGMVolume;
  
  /// <summary>
  /// Use this as the entry point: KamishibaiStart and Click index the static texture slots, and
  /// only this method fills them.
  /// </summary>
  public static void SetKamishibai(int kamishibaiNumber , System.Action setFinishAction = null){
    GameObject kamishibaiController = Instantiate(Resources.Load("Common/Story/Layout_Kamishibai", typeof(GameObject))as GameObject) as GameObject;
    kamishibaiController.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
    kamishibaiController.transform.localScale = new Vector3(1, 1, 1);
    kamishibaiController.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    
    backgroundTexture = kamishibaiController.transform.Find("Background").GetComponent<UITexture>();
    backgroundTexture.alpha = 0;
    
    imageTexture = new Dictionary<int, UITexture>();
    for(int i = 1 ; i <= maxFrameCount ; i ++ ) {
      imageTexture[i] = kamishibaiController.transform.Find("Image_" + i).GetComponent<UITexture>();
      imageTexture[i].gameObject.SetActive(false);
    }
    kamishibaiController.GetComponent<KamishibaiController>().KamishibaiStart(kamishibaiNumber , setFinishAction);
  }
  
  public void Update() {
    animator.Update(Time.time);
  }
	
  public void KamishibaiStart(int setKamishibaiNumber , System.Action setFinishAction) {
    finishAction = setFinishAction;
    
    KamishibaiNumber = setKamishibaiNumber;
    KamishibaiStep = 1;
    KamishibaiSubStep = 1;
    imageTexture[1].alpha = 0.0f;
    // Frame assets are named story_step_frame, so the first frame of story 3 loads "3_1_1".
    imageTexture[1].mainTexture = (L2.Asset.Load(KamishibaiNumber + "_" + KamishibaiStep + "_" + KamishibaiSubStep , typeof(Texture2D)) as Texture2D);
    
    imageTexture[1].gameObject.SetActive(true);
    
    // This is captured before the story BGM starts so KamishibaiEnd can put it back at its old
    // volume.
    beforPlayBGM = L2.Sound.GetPlayingBGM();
    beforPlayBGMVolume = L2.Sound.GetPlayingBGMVolume();
    
    
    // The value r sets the alpha of image 1 and the background together. The story BGM starts only
    // when this animation completes, looping at volume 0.5.
    animator.Add("Start",0.5f, 0 , 0 , 1 , com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null , null, (r) => {
      imageTexture[1].alpha = r;
      backgroundTexture.alpha = r;
    } ,() => {
    
      L2.Sound.PlayBGM(L2.Asset.Load("BGM_Kamishibai", typeof(AudioClip)) as AudioClip , true , 0.5f);
    });
    
    L2.ClickEvent.SetOnClickEvent(transform.Find("ClickTarget"), () => { Click(); });
    endFlag = false;
  }
  
  private void Click() {
    if(endFlag) {
      return;
    }
    
    KamishibaiSubStep ++;
    // kamishibaiSetting gives each story one entry per step, holding that step's frame count. For
    // story 1 {1,2,1,...}, a click at step 1 makes substep 2, which is over 1, so it moves to step
    // 2 frame 1. The next click gives substep 2, within 2, so frames 1 and 2 show. The click after
    // that moves to step 3.
    if (KamishibaiSubStep > kamishibaiSetting[KamishibaiNumber][KamishibaiStep - 1]) {
      KamishibaiSubStep = 1;
      KamishibaiStep ++;
    }
    
    // Past the last entry, for example step 7 of story 1's six, the story ends instead of loading
    // frames.
    if (KamishibaiStep > kamishibaiSetting[KamishibaiNumber].Length) {
      KamishibaiEnd();
      return;
    }
    
    for(int i = 1 ; i <= maxFrameCount ; i ++ ) {
      imageTexture[i].gameObject.SetActive(false);
    }
    
    // Frames within a step stack: frames 1 up to the current substep are all shown, so no step's
    // count may exceed maxFrameCount.
    for(int i = 1 ; i <= KamishibaiSubStep ; i ++ ) {
      imageTexture[i].mainTexture = (L2.Asset.Load(KamishibaiNumber + "_" + KamishibaiStep + "_" + i , typeof(Texture2D)) as Texture2D);
      imageTexture[i].gameObject.SetActive(true);
    }
  }
  
  private void KamishibaiEnd() {
    
    if(beforPlayBGM != null) {
      float beforVolume = beforPlayBGMVolume;
      L2.Sound.PlayBGM(beforPlayBGM , true , beforVolume);
    }
    
    if (finishAction != null) {
      finishAction();
    }
    // Set after the callback runs; from here on, clicks are ignored while the fade-out plays.
    endFlag = true;
    
    animator.Add("End", 0.5f, 0 , 1 , 0 , com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null , null, (r) => {
      for(int i = 1 ; i <= maxFrameCount ; i ++ ) {
        imageTexture[i].alpha = r;
      }
      backgroundTexture.alpha = r;
    } ,() => {
      Object.Destroy(gameObject);
    });
  }
	
  
}
