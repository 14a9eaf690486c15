/*
 * Drives up to three special-attack buttons and a fire-all button from per-girl cooldowns. One
 * Initialize overload stores either battle or raid-boss controllers and sets the static mode.
 * Initialize_Step2 then clones the button template. Reset collects eligible girls, turns each
 * persisted UserData deadline into seconds remaining, and sorts them so the soonest ready come
 * first. Update counts these down each frame, and SetFirstImage assigns girls to buttons. SetImage
 * refreshes ready markers when a meter reaches zero. Clicks pass ready girl positions to the
 * battle manager matching mode, unless the static lock is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class SpecialAttackMeterManager : L2_MonoBehaviour {
  
  private bool Initialized;
  
  private Transform TF;
  private GameObject fireAllGO;
  private Transform fireAllTF;
  private Dictionary<int , GameObject> buttonGO;
  private Dictionary<int , Transform> buttonTF;
  private Dictionary<int , Transform> meterTF;
  /// <summary>
  /// Maps girl position to the battle member list index that UserData uses as its key.
  /// </summary>
  private Dictionary<int , int> girlPositionToIndex;
  private Dictionary<int , GirlSetting.RealGirlData> girlPositionRealGirlData;
  
  
  
  //キー girlPosition 値 Wait秒数
  private Dictionary<int , float> meterMaxWait;
  
  // キー buttonNumber 値　girlPosition
  private Dictionary<int , int> buttonSetMember;
  
  /// <summary>
  /// Static, so the last Initialize overload called decides which controller dictionary Reset reads
  /// and which battle manager the clicks call.
  /// </summary>
  public static string mode;
  private Dictionary<int , GirlController> girlController;
  
  private Dictionary<int , RaidBoss2GirlController> raidBoss2GirlController;
  
  /// <summary>
  /// Zero makes SetFirstImage reassign every button; a button number makes it refill only that
  /// button. The click handlers set this.
  /// </summary>
  private int changeTargetButton;
  
  
  
  private static bool _isRaibBoss2SpecialAttackLock = false;
  
  public static float raibBoss2SpecialAttackLockTime = 5f;
  
  public static bool isRaibBoss2SpecialAttackLock {
    get { return _isRaibBoss2SpecialAttackLock;}
  
  }
  
  public void Initialize(Dictionary<int , GirlController> setGirlController){
    girlController = setGirlController;
    mode = "Battle";
    Initialize_Step2();
  }
  
  public void Initialize(Dictionary<int , RaidBoss2GirlController> setGirlController){
    raidBoss2GirlController = setGirlController;
    mode = "RaidBoss2";
    Initialize_Step2();
  }
  
  /// <summary>
  /// Buttons and fireAllTF must exist before Reset, because Reset wires their click targets and
  /// UnLock toggles their Lock children. Initialized is set last, so Update cannot reach
  /// UpdateMeter before meterMaxWait exists.
  /// </summary>
  public void Initialize_Step2() {
    TF = transform;
    
    buttonGO   = new Dictionary<int , GameObject>();
    buttonTF   = new Dictionary<int , Transform>();
    meterTF    = new Dictionary<int , Transform>();
    
    fireAllTF = TF.Find("Button_FireAll");
    fireAllGO = fireAllTF.gameObject;
    
    buttonTF[1]   = TF.Find("Button");
    buttonGO[1]   = buttonTF[1].gameObject;
    
    // Button 1 is the scene template; its clones sit at x = -142 * i, which is -284 and -426.
    for(int i = 2 ; i <= 3 ; i++ ) {
      buttonGO[i]  = Object.Instantiate(buttonGO[1]) as GameObject;
      buttonTF[i]  = buttonGO[i].transform;
      buttonTF[i].parent = TF;
      buttonTF[i].localScale = new Vector3(1 , 1 , 1);
      buttonTF[i].localPosition = new Vector3(-142 * i , 0 , 0);
    }
    
    for(int i = 1 ; i <= 3 ; i++ ) {
      meterTF[i] = buttonTF[i].Find("Meter");
    }
    
    // These dictionaries are created here rather than in Reset, so Reset only adds or overwrites
    // entries and never drops a girl.
    girlPositionToIndex = new Dictionary<int , int>();
    girlPositionRealGirlData = new Dictionary<int , GirlSetting.RealGirlData>();
    
    Reset();
    UnLockRaibBoss2SpecialAttack();
    Initialized = true;
  }
  
  public void Reset() {
    if (mode == "RaidBoss2") {
      foreach(KeyValuePair<int, RaidBoss2GirlController> girl in raidBoss2GirlController) {
        if (girl.Value.GetRealGirlData().isExCharacter) {
          continue;
        }
        if (girl.Value.GetRealGirlData().specialAttackSetting == null) {
          continue;
        }
        
        // Ex characters and girls without a special-attack setting get no entry, so they never get
        // a meter or a button.
        girlPositionToIndex[girl.Key] = UserData.GetBattleMemberGirlListIndex(girl.Key);
        girlPositionRealGirlData[girl.Key] = girl.Value.GetRealGirlData();
        }
    } else {
      foreach(KeyValuePair<int, GirlController> girl in girlController) {
        if (girl.Value.GetRealGirlData().isExCharacter) {
          continue;
        }
        if (girl.Value.GetRealGirlData().specialAttackSetting == null) {
          continue;
        }
        
        girlPositionToIndex[girl.Key] = UserData.GetBattleMemberGirlListIndex(girl.Key);
        girlPositionRealGirlData[girl.Key] = girl.Value.GetRealGirlData();
        }
    }
    
    
    meterMaxWait = new Dictionary<int , float>();
    
    foreach(KeyValuePair<int, int> p in girlPositionToIndex) {
      int unixTime = UserData.GetGirlSpecialAttackMaxTime(p.Value);
      // Zero means no stored deadline. The meter starts at the full wait, and now plus that wait
      // is persisted. Otherwise the remaining time is deadline minus now: a deadline 30 s ahead
      // gives 30, and a past one gives a negative value, which reads as ready.
      if(unixTime == 0) {
        meterMaxWait[p.Key] = girlPositionRealGirlData[p.Key].specialAttackWaitSecond;
        UserData.SetGirlSpecialAttackMaxTime(p.Value , L2.LGS.Time.GetUnixTime() + (int)girlPositionRealGirlData[p.Key].specialAttackWaitSecond);
      } else {
        meterMaxWait[p.Key] = (unixTime - L2.LGS.Time.GetUnixTime());
      }
    }
    
    // The dictionary is rebuilt from the sorted pairs so that enumerating it in insertion order
    // yields the soonest-ready girls first, which SetFirstImage relies on.
    var pairList = meterMaxWait.OrderBy(n => n.Value);
    meterMaxWait = new Dictionary<int , float>();
    foreach(KeyValuePair<int, float> p in pairList) {
      meterMaxWait[p.Key] = p.Value;
    }
    
    fireAllTF.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = () => OnClickAll();
    for( int i = 1 ; i <= 3 ; i++ ) {
      // Each lambda captures its own copy, so every button reports its own number instead of the
      // loop's final value.
      int i_copy = i;
      buttonTF[i].Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = () => OnClickButton(i_copy);
    }
    
    SetFirstImage();
  }
  
  void Update() {
    if(!Initialized) {
      return;
    }
    UpdateMeter();
  }
  
  private void UpdateMeter(){
    // The keys are copied first because writing values through the indexer while enumerating the
    // dictionary's own key collection would invalidate that enumerator.
    int[] waitKeys = new int[meterMaxWait.Keys.Count];
    meterMaxWait.Keys.CopyTo(waitKeys , 0);
    
    bool isBreak = false;
    
    foreach(int girlPosition in waitKeys) {
      //クールタイム解消済みならスキップ
      if (meterMaxWait[girlPosition] <= 0) {
        continue;
      }
      meterMaxWait[girlPosition] -= Time.deltaTime;
      // This is true only on the frame a meter crosses zero, so SetImage runs once per crossing
      // rather than every frame.
      if (meterMaxWait[girlPosition] <= 0) {
        isBreak = true;
      }
    }
    foreach(KeyValuePair<int, int> p in buttonSetMember) {
      if (meterMaxWait[p.Value] > 0) {
        // Fill is the elapsed share of the wait: with a 60 s wait and 15 s left, the scale is (60
        // - 15) / 60 = 0.75.
        meterTF[p.Key].localScale = new Vector3((girlPositionRealGirlData[p.Value].specialAttackWaitSecond - meterMaxWait[p.Value]) / girlPositionRealGirlData[p.Value].specialAttackWaitSecond , 1 , 1);
      }
    }
    
    if(isBreak) {
      SetImage();
    }
  }
  
  private void SetFirstImage(){
    int meterMaxCount = 0;
    
    // With no target button, the first three girls in meterMaxWait order go onto buttons 1 to 3.
    if(changeTargetButton == 0) {
      buttonSetMember = new Dictionary<int , int>();
      foreach(KeyValuePair<int , float> token in meterMaxWait) {
        meterMaxCount++;
        buttonSetMember[meterMaxCount] = token.Key;
        //ボタンが3までなんではじかれる
        if (meterMaxCount >= 3 ) {
          break;
        }
      }
    } else {
      //使ったのを一旦リセット
      buttonSetMember[changeTargetButton] = 0;
      //今現在設定済みのgirlPosition取得
      List<int> selectPosition = new List<int>();
      foreach(KeyValuePair<int , int> p in buttonSetMember) {
        selectPosition.Add(p.Value);
      }
      //今現在選択しているメンバー取得できたので、残りから持ってくるのを繰り返す
      foreach(KeyValuePair<int , float> token in meterMaxWait) {
        if (selectPosition.IndexOf(token.Key) != -1 ) {
          continue;
        }
        buttonSetMember[changeTargetButton] = token.Key;
        break;
      }
    }
    
    for( int i = 1 ; i <= 3 ; i++ ) {
      // Buttons are shown only up to the number of assigned girls; with two girls, button 3 is
      // hidden. This assumes the button keys run from 1 without gaps.
      if( buttonSetMember.Count >= i ) {
        buttonTF[i].Find("Base").GetComponent<UISprite>().spriteName = girlPositionRealGirlData[buttonSetMember[i]].specialAttackImageSetting.cutInBaseImage;
        buttonTF[i].Find("GirlImage").GetComponent<UISprite>().spriteName = girlPositionRealGirlData[buttonSetMember[i]].specialAttackImageSetting.cutInGirlImage;
        buttonGO[i].SetActive(true);
      } else {
        buttonGO[i].SetActive(false);
      }
    }
    
    foreach(KeyValuePair<int , int> p in buttonSetMember) {
      if (meterMaxWait[p.Value] <= 0 ) {
        buttonTF[p.Key].Find("MeterMax").gameObject.SetActive(true);
        buttonTF[p.Key].Find("Glay").gameObject.SetActive(false);
      } else {
        buttonTF[p.Key].Find("MeterMax").gameObject.SetActive(false);
        buttonTF[p.Key].Find("Glay").gameObject.SetActive(true);
        meterTF[p.Key].localScale = new Vector3((girlPositionRealGirlData[p.Value].specialAttackWaitSecond - meterMaxWait[p.Value]) / girlPositionRealGirlData[p.Value].specialAttackWaitSecond , 1 , 1);
      }
    }
    
    int fireAllCount = 0;
    foreach(KeyValuePair<int , float> p in meterMaxWait) {
      if (p.Value <= 0 ) {
        fireAllCount++;
      }
    }
    // Fire-all appears only when at least two girls are ready, counting every girl with a meter,
    // not just those on buttons. Three ready girls select the sprite "Button_FireAll_Number_3".
    if(fireAllCount <= 1) {
      fireAllGO.SetActive(false);
    } else {
      fireAllGO.SetActive(true);
      fireAllTF.Find("Number").GetComponent<UISprite>().spriteName = "Button_FireAll_Number_" + fireAllCount;
    }
  }
  
  //SetFirstImageとなんか似てます
  private void SetImage(){
    
    
    foreach(KeyValuePair<int, int> p in buttonSetMember) {
      if (meterMaxWait[p.Value] <= 0) {
        // The flash plays only when MeterMax was still hidden, which marks the moment the button
        // becomes ready.
        if (!buttonTF[p.Key].Find("MeterMax").gameObject.activeSelf) {
          FlushEffect(p.Key);
        }
        
        buttonTF[p.Key].Find("MeterMax").gameObject.SetActive(true);
        buttonTF[p.Key].Find("Glay").gameObject.SetActive(false);
      } else {
        buttonTF[p.Key].Find("MeterMax").gameObject.SetActive(false);
        buttonTF[p.Key].Find("Glay").gameObject.SetActive(true);
      }
    }
    
    int fireAllCount = 0;
    foreach(KeyValuePair<int , float> p in meterMaxWait) {
      if (p.Value <= 0 ) {
        fireAllCount++;
      }
    }
    if(fireAllCount <= 1) {
      fireAllGO.SetActive(false);
    } else {
      // Every SetImage call with two or more ready girls spawns another fire-all flash.
      FlushEffect(0);
      fireAllGO.SetActive(true);
      fireAllTF.Find("Number").GetComponent<UISprite>().spriteName = "Button_FireAll_Number_" + fireAllCount;
    }
    
  }
  
  /// <summary>
  /// Buttons 1, 2 and 3 get x = -177, -319 and -461, each 142 apart; button 0 and any other number
  /// use -35, the fire-all position.
  /// </summary>
  private void FlushEffect(int buttonNumber) {
    
    Vector3 position = new Vector3(-35, 280, 0);
    
    if (buttonNumber == 1) {
      position = new Vector3(-177, 280, 0);
    } else if (buttonNumber == 2) {
      position = new Vector3(-319, 280, 0);
    } else if (buttonNumber == 3) {
      position = new Vector3(-461, 280, 0);
    }
    
    GameObject SPattackButton = Object.Instantiate(Resources.Load("Common/SpecialAttack/SPattackButton/SPattackButton_Prefab")) as GameObject;
    SPattackButton.transform.parent = transform;
    SPattackButton.transform.localScale = new Vector3(1, 1, 1);
    SPattackButton.transform.localPosition = position;
    
    // A random suffix keeps task names from different flashes apart in most cases. The spawned
    // effect is destroyed by the cancel callback, while the finish callback does nothing.
    var waitTaskName = "EffectDestroy" + Random.Range(0 , 10000000);
    var waitSecond = 1f;
    System.Action onWaitFinishedAction = () => { };
    System.Action onWaitCanceledAction = () => {
      Object.Destroy(SPattackButton);
    };
    AddWaitTask(waitTaskName, waitSecond, onWaitFinishedAction, onWaitCanceledAction);
  }
  
  public void ForceMeterMax() {
    var keys = new List<int>(meterMaxWait.Keys);
    foreach(int girlPosition in keys) {
      // Storing a deadline 86400 seconds before now makes a later Reset compute a negative
      // remaining time, so these girls stay ready.
      UserData.SetGirlSpecialAttackMaxTime(UserData.GetBattleMemberGirlListIndex(girlPosition) , L2.LGS.Time.GetUnixTime() - 86400);
      meterMaxWait[girlPosition] = 0;
    }
    SetImage();
  }
  
  public void UnLockRaibBoss2SpecialAttack() {
    _isRaibBoss2SpecialAttackLock = false;
    fireAllTF.Find("Lock").gameObject.SetActive(false);
    buttonTF[1].Find("Lock").gameObject.SetActive(false);
    buttonTF[2].Find("Lock").gameObject.SetActive(false);
    buttonTF[3].Find("Lock").gameObject.SetActive(false);
  }
  public void LockRaibBoss2SpecialAttack() {
    // Both click handlers check this flag, and the Lock children show it on all four buttons.
    _isRaibBoss2SpecialAttackLock = true;
    fireAllTF.Find("Lock").gameObject.SetActive(true);
    buttonTF[1].Find("Lock").gameObject.SetActive(true);
    buttonTF[2].Find("Lock").gameObject.SetActive(true);
    buttonTF[3].Find("Lock").gameObject.SetActive(true);
  }
  
  
  
  
  
  private void OnClickAll() {
    if (_isRaibBoss2SpecialAttackLock) {
      return;
    }
    
    // Zero makes a later SetFirstImage, reached through Reset, reassign all buttons.
    changeTargetButton = 0;
    
    List<int> fireReadyGirlPosition = new List<int>();
    foreach(KeyValuePair<int , float> p in meterMaxWait) {
      if (p.Value <= 0 ) {
        fireReadyGirlPosition.Add(p.Key);
      }
    }
    
    if (mode == "RaidBoss2") {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.SpecialAttackFire_AllMember(fireReadyGirlPosition.ToArray() , Layout_RaidBoss2Battle.specialAttackManager);
    } else {
      Layout_Battle.battleManager.SpecialAttackFire_AllMember(fireReadyGirlPosition.ToArray() , Layout_Battle.specialAttackManager);
    }
  }
  private void OnClickButton(int buttonNumber) {
    if (_isRaibBoss2SpecialAttackLock) {
      return;
    }
    
    // Recorded before the readiness check, so a click on a button that is not ready still marks it
    // as the target.
    changeTargetButton = buttonNumber;
    
    if (meterMaxWait[buttonSetMember[buttonNumber]] > 0) {
      return;
    }
    
    if (mode == "RaidBoss2") {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.SpecialAttackFire(buttonSetMember[buttonNumber] , Layout_RaidBoss2Battle.specialAttackManager);
    } else {
      Layout_Battle.battleManager.SpecialAttackFire(buttonSetMember[buttonNumber] , Layout_Battle.specialAttackManager);
    }
  }
}
