/*
 * Moves save data between devices with a transfer code. SetTerminalChange uploads the save data
 * and stores the returned code, Step1 on another device sends a code and keeps the returned data
 * in loadedGameData, and Step2 completes the transfer. The other calls cancel the stored code or
 * set the isFinished, isEnable and isSet flags from the reply, and callers should read those flags
 * inside successAction. The code and its issue time persist in PlayerPrefs and are loaded by the
 * static constructor. Every request registers itself as
 * GlobalLayoutController.serverErrorRetryAction, so retrying from the error view repeats the same
 * call with the same arguments.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public static class TerminalChange{
	public static string terminalChangeCode;
	/// <summary>
	/// Holds the Unix time when the code was issued, and 0 when there is none.
	/// </summary>
	public static int terminalChangeCodeTime;

	public static bool terminalChangeUnfinishLock;//解除を終了していなかったらロック
	public static string terminalChangeUnfinishLockCode;//解除を終了していなかったときのコード

	public static string loadedGameData;//データを取得したら

	public static bool isFinished;
	public static bool isEnable=false;//解除コードが使えるかどうかのフラグ
	public static bool isSet=false;//解除コードがセットされているかどうかのフラグ

	static TerminalChange(){		
		loadedGameData = string.Empty;
		terminalChangeCode = PlayerPrefs.GetString ("terminalChangeCode", string.Empty);
		terminalChangeCodeTime = PlayerPrefs.GetInt ("terminalChangeCodeTime", 0);
		// Stored as an int, where any nonzero value reads as true.
		terminalChangeUnfinishLock = (PlayerPrefs.GetInt ("terminalChangeUnfinishLock", 0) == 0) ? false : true;
		terminalChangeUnfinishLockCode = PlayerPrefs.GetString ("terminalChangeUnfinishLockCode", string.Empty);
	}

	public static void SetTerminalChange(Action successAction){
		GlobalLayoutController.serverErrorRetryAction = () => {SetTerminalChange (successAction); };
		GlobalLayoutController.ViewConnecting ();
		//データのセーブ
		string pGameData = RaidPlayerPrefs.GetAllDataStringWithoutUUID ();
		// Each backslash in the save data becomes four before it is embedded in the hand-built
		// JSON.
		pGameData=pGameData.Replace("\\","\\\\\\\\");
		LGS.APIRequestSimpleText("app_api/terminalChange/set.php","{\"uuid\":\""+Globals.UUID+"\",\"saveData\":\""+pGameData+"\",\"deviceId\":\""+Globals.DeviceId+"\",\"gameCenterId\":\""+GameCenter.uniqueId+"\"}","SET_KEY_1","SET_KEY_2","SET_KEY_3","SET_KEY_4",0,5f,s=>{
			// A reply of "0" means failure. On platforms other than iOS the code must also be
			// exactly 12 characters, and iOS skips this length check.
			if(s=="0"){
				GlobalLayoutController.ViewServerError ();
				return;
			}else if(Globals.platformMode != PlatformMode.iOS){
				if(s.Length!=12){
					GlobalLayoutController.ViewServerError ();
					return;
				}
			}

			// Writes the code and its time to PlayerPrefs and then calls Save to flush them before
			// the UI continues.
			PlayerPrefs.SetString("terminalChangeCode",s);
			terminalChangeCode = s;
			terminalChangeCodeTime = LGS.Time.GetUnixTime ();
			PlayerPrefs.SetInt ("terminalChangeCodeTime", terminalChangeCodeTime);
			PlayerPrefs.Save();
			GlobalLayoutController.HideConnecting ();
			successAction();
		},()=>{
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void Step1(string sendCode,Action successAction,Action errorAction){
		GlobalLayoutController.serverErrorRetryAction = () => {Step1 (sendCode, successAction,errorAction); };
		GlobalLayoutController.HideServerError();
		// doneFlag stays true while the request is in flight and is reset to false on every
		// failure path.
		Layout_TerminalChangeGet.doneFlag = true;
		LGS.APIRequestSimpleText("app_api/terminalChange/changeStep1.php","{\"uuid\":\""+Globals.UUID+"\",\"code\":\""+sendCode+"\"}","STEP1_KEY_1","STEP1_KEY_2","STEP1_KEY_3","STEP1_KEY_4",0,5f,s=>{
			// A valid reply starts with the 13-character "<decodeCheck>" marker, and without it
			// the reply is treated as a server error. The marker followed by "0" means the code
			// was rejected and calls errorAction. Otherwise the rest is game data, so
			// "<decodeCheck>abc" sets loadedGameData to "abc".
			if(s.Length<13 || s.Substring(0,13)!="<decodeCheck>"){
				loadedGameData = string.Empty;
				Layout_TerminalChangeGet.doneFlag = false;
				GlobalLayoutController.ViewServerError ();
				return;
			}
			if(s=="<decodeCheck>0"){
				loadedGameData = string.Empty;
				Layout_TerminalChangeGet.doneFlag = false;
				errorAction ();
				return;
			}
			loadedGameData =s.Substring(13);
			Debug.Log ("■"+loadedGameData);
			successAction();
		},()=>{
			Layout_TerminalChangeGet.doneFlag = false;
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void Step2(string sendCode,Action successAction,bool fromTitleFlag=false){
		GlobalLayoutController.serverErrorRetryAction = () => {Step2 (sendCode, successAction,fromTitleFlag); };
		// fromTitleFlag only decides whether the connecting view is shown.
		if (fromTitleFlag) {
			GlobalLayoutController.ViewConnecting ();
		}
		GlobalLayoutController.HideServerError();
		Layout_TerminalChangeGet.doneFlag = true;
		LGS.APIRequestSimpleText("app_api/terminalChange/changeStep2.php","{\"uuid\":\""+Globals.UUID+"\",\"code\":\""+sendCode+"\",\"deviceId\":\""+Globals.DeviceId+"\"}","STEP2_KEY_1","STEP2_KEY_2","STEP2_KEY_3","STEP2_KEY_4",0,5f,s=>{
			// Only "1" counts as success, and the unfinished-lock preference is cleared after
			// successAction has run.
			if(s=="1"){
				GlobalLayoutController.HideServerError();
				successAction();
				PlayerPrefs.SetInt("terminalChangeUnfinishLock",0);
			}else{
				Layout_TerminalChangeGet.doneFlag = false;
				GlobalLayoutController.ViewServerError ();
			}
		},()=>{
			Layout_TerminalChangeGet.doneFlag = false;
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void CancelTerminalChange(Action successAction){
		GlobalLayoutController.serverErrorRetryAction = () => {CancelTerminalChange (successAction); };
		GlobalLayoutController.ViewConnecting ();
		// Sends the stored terminalChangeCode. On "1", the code and its time are cleared in both
		// PlayerPrefs and memory.
		LGS.APIRequestSimpleText("app_api/terminalChange/cancel.php","{\"uuid\":\""+Globals.UUID+"\",\"code\":\""+terminalChangeCode+"\"}","CANCEL_KEY_1","CANCEL_KEY_2","CANCEL_KEY_3","CANCEL_KEY_4",0,5f,s=>{
			if(s=="1"){
				PlayerPrefs.SetString("terminalChangeCode",string.Empty);
				terminalChangeCode = string.Empty;
				terminalChangeCodeTime = 0;
				PlayerPrefs.SetInt ("terminalChangeCodeTime", terminalChangeCodeTime);
				PlayerPrefs.Save();

				GlobalLayoutController.HideConnecting ();
				successAction();
			}else{
				GlobalLayoutController.ViewServerError ();
			}
		},()=>{
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void IsFinishedCode(Action successAction){
		GlobalLayoutController.serverErrorRetryAction = () => {IsFinishedCode (successAction); };
		GlobalLayoutController.ViewConnecting ();
		LGS.APIRequestSimpleText("app_api/terminalChange/isFinished.php","{\"uuid\":\""+Globals.UUID+"\",\"code\":\""+terminalChangeCode+"\"}","FINISHED_KEY_1","FINISHED_KEY_2","FINISHED_KEY_3","FINISHED_KEY_4",0,5f,s=>{
			
			GlobalLayoutController.HideConnecting ();
			// Any reply other than "1" sets the flag to false and still calls successAction. Only
			// a network failure shows the error view.
			if(s=="1"){
				isFinished = true;
			}else{
				isFinished = false;
			}
			successAction();
		},()=>{
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void IsEnableCode(Action successAction){
		GlobalLayoutController.serverErrorRetryAction = () => {IsEnableCode (successAction); };
		GlobalLayoutController.ViewConnecting ();
		LGS.APIRequestSimpleText("app_api/terminalChange/isEnable.php","{\"uuid\":\""+Globals.UUID+"\",\"code\":\""+terminalChangeCode+"\"}","ENABLE_KEY_1","ENABLE_KEY_2","ENABLE_KEY_3","ENABLE_KEY_4",0,5f,s=>{

			GlobalLayoutController.HideConnecting ();
			// Follows the same rule: any reply other than "1" means the code is not usable.
			if(s=="1"){
				isEnable = true;
			}else{
				isEnable = false;
			}

			successAction();
		},()=>{
			GlobalLayoutController.ViewServerError ();
		});
	}

	public static void IsSet(Action successAction){
		GlobalLayoutController.serverErrorRetryAction = () => {IsSet (successAction); };
		GlobalLayoutController.ViewConnecting ();
		// Looks up by GameCenter.uniqueId, not by UUID or code.
		LGS.APIRequestSimpleText("app_api/terminalChange/isSet.php","{\"gameCenterId\":\""+GameCenter.uniqueId+"\"}","ENABLE_KEY_1","ENABLE_KEY_2","ENABLE_KEY_3","ENABLE_KEY_4",0,5f,s=>{
			GlobalLayoutController.HideConnecting ();
			if(s=="1"){
				isSet = true;
			}else{
				isSet = false;
			}

			successAction();
		},()=>{
			GlobalLayoutController.ViewServerError ();
		});
	}
}
