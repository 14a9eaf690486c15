/*
 * Talks to the server for a balloon trip that carries food: it fetches status, sends food on
 * departure and collects results at finish, storing each reply in shared static fields that other
 * code reads. Each request is a hand-built JSON string whose quotes are already written escaped as
 * \" and sent through API2.APIRequest; the reply's data object is parsed with MiniJSON and
 * int.Parse on string values. On a parse exception the handler logs it and returns without calling
 * successAction, and the failure callbacks do nothing. Departure picks the food with FoodChioce2
 * and serializes it with MakeJson; two debug methods force server states and reload the farm
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class BigBalloon{
  
  /// <summary>
  /// Set from each status or departure reply, reset to 0 at the start of Finish's reply handling,
  /// and set to the current Unix time by the forced debug finish.
  /// </summary>
  public static int endTime;
  
  public static int totalFoodCount;
  public static int balloonLevel;
  public static int nowLevelExp;
  public static int nextLevelExp;
  public static int maxFoodCount;
  public static bool isLevelMax;

  /// <summary>
  /// The fields from here down hold the last Finish reply; field names and reply keys differ in
  /// places, for example beforeMaxFood is read from the key beforMaxFood.
  /// </summary>
  public static int successStatus;
  public static long successGetGold;
  public static int successGetMedal;
  public static int beforLevel;
  public static int beforExpPercent;
  public static int beforRestExp;
  public static int afterLevel;
  public static int beforeMaxFood;
  public static int afterExpPercent;
  public static int afterRestExp;
  public static int afterMaxFood;
  public static string newOverseasArea;

 /// <summary>
 /// Only the farm level decides availability: 43 or higher returns true.
 /// </summary>
 public static bool IsEnable(){
    if(UserData.Farm_GetFarmLevel() >= 43){
      return true;
    }else{
      return false;
    }
  }

  public static void DownLoadBalloonStatus(System.Action successAction){
    string requestParam = "{";

    requestParam += " \\\"userId\\\":\\\"" + UserData.serverUserId +  "\\\"";

    requestParam += "}";

    API2.APIRequest("balloonStatus",requestParam,(object o) =>{
        Debug.Log(o);

        try{
          Dictionary<string, object> wholeResult = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
          Dictionary<string, object> resultInfo = wholeResult["data"] as Dictionary<string, object>;
          //============endTime==========
          endTime = int.Parse((string)resultInfo["endTime"]);
          totalFoodCount = int.Parse((string)resultInfo["totalFoodCount"]);
          balloonLevel = int.Parse((string)resultInfo["balloonLevel"]);
          nowLevelExp = int.Parse((string)resultInfo["nowLevelExp"]);
          nextLevelExp = int.Parse((string)resultInfo["nextLevelExp"]);
          maxFoodCount = int.Parse((string)resultInfo["maxFoodCount"]);
          isLevelMax = ((string)resultInfo["isLevelMax"] == "1") ? true : false;



        }catch(System.Exception e){
          Debug.Log(e);

          return;
        }

        successAction.Invoke();
      },()=>{

      });
  }

  public static void Departure(int foodCount,System.Action successAction){


    string jsonFoodData = string.Empty;
    long calcTotalFoodPrice = 0;

    if(foodCount > UserData.foodCountWithoutShelf){
      foodCount = UserData.foodCountWithoutShelf;
    }



    if(foodCount != 0){

      //レベル出品されてたら引かれる
      List<int> categoryIdArray = new List<int>();
      // Shelf slots 1 to 6 are read; 0 is an empty slot and is skipped, any other value is the id
      // of a food placed on that shelf.
      for(int i = 1 ; i <= 6 ; i++){
        if(UserData.Farm_GetMainShopShelfItem(i) == 0){
            continue;
        }
        categoryIdArray.Add(UserData.Farm_GetMainShopShelfItem(i));
      }

      Dictionary<int, int> nowFoodData = new Dictionary<int, int>();
      // Builds id to owned count for ids 1 to ItemSetting.MaxItemCount, leaving out every id found
      // on a shelf so those foods cannot be chosen.
      for(int i = 1,max = ItemSetting.MaxItemCount ; i <= max ; i++){
          if(categoryIdArray.IndexOf(i) != -1){
            //このカテゴリは選択できない
            continue;
          }
          nowFoodData[i] = UserData.GetFoodItemCount(i);
      }

      Dictionary<int, int> balloonFood2 = FoodChioce2(foodCount, nowFoodData);

      //取得したデータをjsonにまとめて
      jsonFoodData = MakeJson(balloonFood2);
      // The food JSON is embedded as a string value inside a request whose own quotes are already
      // \", so it needs one more level: each quote becomes three backslashes and a quote.
      jsonFoodData = jsonFoodData.Replace("\"","\\\\\\\"");


      foreach(KeyValuePair<int, int> pair in balloonFood2){
        ItemSetting.ItemSettingBase itemSettingData = ItemSetting.GetRealItemData(pair.Key);
        calcTotalFoodPrice += (long)(itemSettingData.priceMagnification * pair.Value);
      }



      // The choice is stored in UserData before the request so the reply handler can subtract
      // exactly what was sent.
      UserData.SetBalloonFood(balloonFood2);
    }

    // The bonus is applied once to the total, and is 0 when no food was chosen; for example 1000
    // with a farmSaleUp of 10 gives 1000 + 100 = 1100, the float product truncated by the long
    // cast.
    calcTotalFoodPrice += (long)(calcTotalFoodPrice * UserData.GetBonusValue("farmSaleUp") / 100f);
    
    string requestParam = "{";
    requestParam += " \\\"userId\\\":\\\"" + UserData.serverUserId +  "\\\"";
    requestParam += ",\\\"foodJson\\\":\\\"" + jsonFoodData +  "\\\"";
    requestParam += ",\\\"totalFoodPrice\\\":\\\"" + calcTotalFoodPrice +  "\\\"";
    
    requestParam += "}";

    API2.APIRequest("balloonDeparture",requestParam,(object o) =>{
        Debug.Log(o);

        //渡してたデータを引く
        Dictionary<int, int> balloonFood = UserData.GetBalloonFood();

        // Owned counts drop only after the server replies, and before the reply is parsed, so a
        // parse failure below still leaves them reduced and the stored choice cleared.
        foreach(KeyValuePair<int, int> pair in balloonFood){
          UserData.UpFoodItemCount(pair.Key, -pair.Value);
        }

        UserData.ResetBalloonFood();

        //json自体はこれを使用する
        try{
          Dictionary<string, object> wholeResult = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
          Dictionary<string, object> resultInfo = wholeResult["data"] as Dictionary<string, object>;
          //============endTime==========
          endTime = int.Parse((string)resultInfo["endTime"]);
          totalFoodCount = int.Parse((string)resultInfo["totalFoodCount"]);
          balloonLevel = int.Parse((string)resultInfo["balloonLevel"]);
          nowLevelExp = int.Parse((string)resultInfo["nowLevelExp"]);
          nextLevelExp = int.Parse((string)resultInfo["nextLevelExp"]);
          maxFoodCount = int.Parse((string)resultInfo["maxFoodCount"]);
          isLevelMax = ((string)resultInfo["isLevelMax"] == "1") ? true : false;
        }catch(System.Exception e){
          Debug.Log(e);

          return;
        }

        successAction.Invoke();
      },()=>{

      });

  }

  public static void KariJissou(){
    


  }

  //計算方式
  private static Dictionary<int, int> FoodChioce (int foodCount, Dictionary<int, int> nowFoodData) {
    //とりあえずフードごとに均等に割り振る
    //割り振ったものを出力する
    //さらの食料をちょいと増やすか減らすかする

    int nokoriFoodCount = 0;

    //バルーンに持っていくデータ
    Dictionary<int, int> balloonFood = new Dictionary<int, int>();

    int totalItemCount = 0;
    foreach(KeyValuePair<int, int> pair in nowFoodData){
      totalItemCount += pair.Value;
    }

    //とりあえずフードごとに均等に割り振る
    foreach(KeyValuePair<int, int> pair in nowFoodData){
      balloonFood[pair.Key] = (int)System.Math.Floor((double)(foodCount * (pair.Value / (float)totalItemCount)));
      nokoriFoodCount += balloonFood[pair.Key];

    }

    //割り振ったものを出力する
    //調整する
    if(nokoriFoodCount < foodCount){
      int loopCount1 = foodCount - nokoriFoodCount;
      int loopCount2 = 0;

      while(loopCount1 != 0){
        foreach(KeyValuePair<int, int> pair in nowFoodData){
          if(pair.Value - balloonFood[pair.Key] <= 0){
            continue;
          }

          balloonFood[pair.Key] += 1;
          loopCount1--;
          if(loopCount1 == 0) {break;}
        }
        
        loopCount2++;
        if(loopCount2 > 100000) {break;}

      }

    }

    int totalFoodCount = 0;

    foreach(KeyValuePair<int, int> pair in balloonFood){
      totalFoodCount += pair.Value;
    }

    Debug.Log("_______________________最終的な合計" + totalFoodCount);

    string json = MakeJson(balloonFood);


    return balloonFood;

  }


  //計算方式２
  private static Dictionary<int, int> FoodChioce2 (int foodCount, Dictionary<int, int> nowFoodData) {

    //所持食材を降順に並び替える
    Dictionary<int, int> remainingFood = new Dictionary<int, int>();
    // Receives ids in descending order of owned count; the later loops walk it expecting the
    // largest holdings first.
    Dictionary<int, int> sortedFood = new Dictionary<int, int>();

    foreach(KeyValuePair<int, int> pair in nowFoodData){
      remainingFood[pair.Key] = pair.Value;
    }

    

    // Selection sort by repeated scan: each pass takes the largest remaining count, and the strict
    // < keeps the first id seen on ties. The scan stops once only zero counts remain, so ids held
    // 0 times never enter sortedFood.
    for(int i = 1,max = nowFoodData.Count ; i <= max ; i++){
     // 一番所持数が多いものを見つける
      int maxItemCount = 0;
      int maxItemCountKey = 0;

      foreach(KeyValuePair<int, int> pair in remainingFood){
          if(maxItemCount < pair.Value){
            maxItemCount = pair.Value;
            maxItemCountKey = pair.Key;
          }
      }

      // もう見つからなかったら最後
      if(maxItemCount == 0){
        break;
      }

      sortedFood[maxItemCountKey] = maxItemCount;
      remainingFood.Remove(maxItemCountKey);
    }

   // それぞれから 投入する最大数 の60/300 を減らして登録する
    Dictionary<int, int> balloonFood3 = new Dictionary<int, int>();

    Dictionary<int, int> remainingFood2 = new Dictionary<int, int>();

    foreach(KeyValuePair<int, int> pair in sortedFood){
      remainingFood2[pair.Key] = pair.Value;
    }


    int totalDecideCount = 0;

    // Each of the five largest foods contributes up to a fifth of the request, or everything it
    // holds if that is less; a request of 100 gives shares of 20.
    int beforFoodDecideCount = foodCount / 5;


    int whileCount = 0;
    // Example with 100 requested and holdings 1:50, 2:30, 3:10, 4:5, 5:3, 6:2: this loop takes 20,
    // 20, 10, 5 and 3, a total of 58, and stops after the fifth food.
    foreach(KeyValuePair<int, int> pair in sortedFood){
      whileCount++;

         if(remainingFood2[pair.Key] >= beforFoodDecideCount){
          balloonFood3[pair.Key] = beforFoodDecideCount;
         }else{
          balloonFood3[pair.Key] = pair.Value;
         }

          remainingFood2[pair.Key] = remainingFood2[pair.Key] - balloonFood3[pair.Key];

         totalDecideCount += balloonFood3[pair.Key];


         if(whileCount >= 5){
          break;
         }
    }

    //もう食材の数が足りてたらおっけい
    if(totalDecideCount >= foodCount){
      return balloonFood3;
    }

    //まだ足りてない 残りから足りない分を足していく
    foreach(KeyValuePair<int, int> pair in sortedFood){
       if(!balloonFood3.ContainsKey(pair.Key)){
        balloonFood3[pair.Key] = 0;
       }

       // Top-up pass in the same order, taking from each food what is left after its share, up to
       // the remaining shortfall; continuing the example, food 1 adds 30 (88), food 2 adds 10
       // (98), foods 3 to 5 have nothing left, and food 6 adds 2 to reach 100.
       int addCount = foodCount - totalDecideCount;
       if(remainingFood2[pair.Key] < addCount){
        addCount = remainingFood2[pair.Key];
       }

       balloonFood3[pair.Key] += addCount;
       remainingFood2[pair.Key] -= addCount;
       totalDecideCount += addCount;

       if(totalDecideCount >= foodCount){
        break;
       }
    }

    // If the foods held add up to less than foodCount, the result sums only to what was available.
    return balloonFood3;
  }



  /// <summary>
  /// Writes both keys and counts as quoted strings, e.g. {"3":"20","7":"5"}; an empty dictionary
  /// gives {}.
  /// </summary>
  private static string MakeJson(Dictionary<int,int> foodChioceData) {
    string json = "{";
     
    int count = 0;
    foreach(KeyValuePair<int, int> pair in foodChioceData){
      if(count != 0){
        json += ",";
      }

      json +=  "\"" + pair.Key + "\":\"" + pair.Value + "\"";
      count++;
    }
    
    
    json += "}";
    
    return json;
  }


  public static void Finish(System.Action successAction){
  string requestParam = "{";

  requestParam += " \\\"userId\\\":\\\"" + UserData.serverUserId +  "\\\"";

  requestParam += "}";

  API2.APIRequest("balloonFinish",requestParam,(object o) =>{
      Debug.Log(o);

      try{
        // Cleared before parsing, so it stays 0 even when parsing then fails.
        endTime = 0;

        Dictionary<string, object> wholeResult = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
        Dictionary<string, object> resultInfo = wholeResult["data"] as Dictionary<string, object>;
        successStatus = int.Parse((string)resultInfo["successStatus"]);
        successGetGold = long.Parse((string)resultInfo["getGold"]);
        successGetMedal = int.Parse((string)resultInfo["getMedal"]);
        beforLevel = int.Parse((string)resultInfo["beforLevel"]);
        afterLevel = int.Parse((string)resultInfo["afterLevel"]);
        beforExpPercent = int.Parse((string)resultInfo["beforExpPercent"]);
        beforRestExp = int.Parse((string)resultInfo["beforRestExp"]);
        afterExpPercent = int.Parse((string)resultInfo["afterExpPercent"]);
        afterRestExp = int.Parse((string)resultInfo["afterRestExp"]);
        beforeMaxFood = int.Parse((string)resultInfo["beforMaxFood"]);
        afterMaxFood = int.Parse((string)resultInfo["afterMaxFood"]);

        newOverseasArea = (string)resultInfo["newOverseasArea"];

        PropertySetting.overseasPropertyGettableLevel = int.Parse((string)resultInfo["gettablePropertyLevel"]);
        PropertySetting.SetOverseasPropertySetting(resultInfo["gettablePropertyList"]);


      }catch(System.Exception e){
        Debug.Log(e);

        return;
      }

      successAction.Invoke();
    },()=>{

    });
  }



  public static void Debug_BalloonForceFinish(){
  string requestParam = "{";

  requestParam += " \\\"userId\\\":\\\"" + UserData.serverUserId +  "\\\"";

  requestParam += "}";

  API2.APIRequest("DB_BalloonFinish",requestParam,(object o) =>{
      Debug.Log(o);

      // Marks the trip as ended at the current Unix time, then reloads the farm scene.
      endTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime();
      Control.ChangeScene("FarmScene",string.Empty,false);
    },()=>{

    });
  }

  public static void Debug_StreetStallSoldOut(){
    //ローカルに持ってるクールダウンを消す
    UserData.SetStreetStallLastClickTime(1,0);
    UserData.SetStreetStallLastClickTime(2,0);
    UserData.SetStreetStallLastClickTime(3,0);
    UserData.SetStreetStallLastClickTime(4,0);

  string requestParam = "{";

  requestParam += " \\\"userId\\\":\\\"" + UserData.serverUserId +  "\\\"";

  requestParam += "}";

  API2.APIRequest("DB_SSSoldOut",requestParam,(object o) =>{
      Debug.Log(o);

      //返信データを貼る
      Dictionary<string, object> resultInfo = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
      // Unlike the balloon replies, the whole decoded reply is passed on here, not its data
      // object.
      StreetStall.SetNowCats(resultInfo);

      Control.ChangeScene("FarmScene",string.Empty,false);
    },()=>{

    });
  }

}
