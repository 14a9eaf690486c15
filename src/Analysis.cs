/*
 * Reports analytics events to the game server. Each public static method builds a small JSON
 * string by hand from its arguments and UserData.serverUserId, then posts it through
 * L2.LGS.APIRequestSimpleText to an app_api/analysis endpoint. Both callbacks passed are empty, so
 * nothing is read from any reply and callers get no result or error.
 */
using UnityEngine;
using LitJson;

using com.dornetro.unityLibraries.L2;
using SystemInfo = UnityEngine.SystemInfo;
using L2 = com.dornetro.unityLibraries.L2;

public class Analysis {

	public static void SendActiveUserData(string target)
	{
		L2.LGS.APIRequestSimpleText("app_api/analysis/active_user.php","{\"target\":\"" + target + "\",\"user_id\":\"" + UserData.serverUserId + "\"}","abcd","efgh","ijkl","mopq",0,5,(string s)=>{},
		()=>
		{
			
		});
	}


    public static void SentPartyTotalAttack(long totalAttack)
    {
        // The member list is each battle slot id followed by a comma, for slots 1 through
        // MaxBattleMemberCountWithOutExCharacter inclusive. With ids 10, 20 and 30 it becomes
        // "10,20,30," with the trailing comma kept, and with a limit of 0 it stays empty.
        string memberStr = string.Empty;
        //パーティメンバー
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            memberStr = memberStr + UserData.GetBattleMemberId(i) + ",";
        }

        L2.LGS.APIRequestSimpleText("app_api/analysis/active_user.php", "{\"target\":\"partyAttack\",\"user_id\":\"" + UserData.serverUserId + "\",\"attack\":\"" + totalAttack + "\",\"partyMember\":\"" + memberStr + "\"}", "abcd", "efgh", "ijkl", "mopq", 0, 5, (string s) => { },
        () =>
        {

        });
    }

    /// <summary>
    /// This overload shares the name of the one above but posts stage and attack to battle_log.php
    /// instead of active_user.php, and it sends no member list.
    /// </summary>
    public static void SentPartyTotalAttack(int stageNumber ,long attack)
    {
        L2.LGS.APIRequestSimpleText("app_api/analysis/battle_log.php", "{\"user_id\":\"" + UserData.serverUserId + "\",\"stage\":\"" + stageNumber + "\",\"attack\":\"" + attack + "\"}", "KEY_1", "KEY_2", "KEY_3", "KEY_4", 0, 5, (string s) => { },
        () =>
        {

        });
    }


    public static void SendExtraData(string sendValue)
    {
        L2.LGS.APIRequestSimpleText("app_api/analysis/extra_data.php", "{\"user_id\":\"" + UserData.serverUserId + "\",\"value\":\"" + sendValue + "\"}", "abcd", "efgh", "ijkl", "mopq", 0, 5, (string s) => { },
        () =>
        {

        });
    }

    public static void SendDeviceModel()
    {
        L2.LGS.APIRequestSimpleText("app_api/analysis/device_model.php", "{\"user_id\":\"" + UserData.serverUserId + "\",\"deviceModel\":\"" + SystemInfo.deviceModel + "\"}", "abcd", "efgh", "ijkl", "mopq", 0, 5, (string s) => { },
        () =>
        {

        });
    }
}
