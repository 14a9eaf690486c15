/*
 * Tracks whether the user has viewed the newest notices and downloads notice lists and details
 * into static fields. Each download first stores a retry action that repeats the same call, shows
 * the connecting view, and then sends a request. On success, the callback parses the reply into
 * NoticeDataBase records. A parse exception or a failed request shows the server error view
 * instead. The connecting view is hidden and the caller's action runs only after parsing completes
 * without error.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Notice
{
	public static int newestNoticeId;
	
	private static int listNoticeCount = 10; // 一覧表示レコード数
	
	public class NoticeDataBase
	{	
		public int id;
		public string category;
		public string title;
		public string body;
		public int time;
	}
	
	public static NoticeDataBase[] noticeList;
	
	public static NoticeDataBase noticeDetail;
	
	public static bool IsYetViewNotice()
	{
		// アクセス制限時は表示しない
		if( !UserData.IsBottomMenuOpen() )
		{
			return false;
		}
		
		// The window covers eleven ids, newestNoticeId-10 through newestNoticeId. With
		// newestNoticeId 3, ids -7 through 0 are skipped and only 1 to 3 are checked.
		for(int i=newestNoticeId-listNoticeCount; i<=newestNoticeId; i++)
		{
			if(0>=i) { continue;}
			if(!UserData.IsNoticeView(i))
			{
				return true;
			}
		}
		return false;
	}
	
	public static void SetAllNoticeView()
	{
		// Marks the same window that IsYetViewNotice scans, so its ids match that check.
		for(int i=newestNoticeId-listNoticeCount; i<=newestNoticeId; i++)
		{
			if(0>=i) { continue;}
			UserData.SetNoticeView(i, true);
		}
	}

	//==========================================================
	public static void DownLoadNoticeList(Action successAction)
	{
		// Set before the request, so a retry reruns this download with the same success callback.
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Notice.DownLoadNoticeList(successAction);
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/notice/notice_list.php";

		string json = @"{""list_count"":""" + listNoticeCount + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		int retryLimit = 2;
		float timeOOutSec = 2;
		
		// Call the API.
		Action<string> suc = delegate(string retText){
			try 
			{
				Dictionary<string, object> datasDi = MiniJSON.Json.Deserialize(retText) as Dictionary<string, object>;
				List<NoticeDataBase> noticeDataBaseList = new List<NoticeDataBase>();
				
				// Each top-level value is one notice object and its key is ignored. body is not
				// read here, so list entries keep a null body; only DownLoadNoticeDetail fills it.
				foreach (var data in datasDi) 
				{
					Dictionary<string, object> noticeData = data.Value as Dictionary<string, object>;
					
					NoticeDataBase noticeDataBase = new NoticeDataBase();
					noticeDataBase.id = int.Parse((string)noticeData["id"]);
					noticeDataBase.category = (string)noticeData["category"];
					noticeDataBase.title =  (string)noticeData["title"];
					noticeDataBase.time = int.Parse((string)noticeData["time"]);
					noticeDataBaseList.Add(noticeDataBase);
				}
				
				// noticeList is replaced only after every entry parses, so an exception leaves the
				// previous array in place.
				Notice.noticeList = noticeDataBaseList.ToArray();
			}
			catch (System.Exception) 
			{
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
		};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		L2.LGS.APIRequestSimpleText( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
		
	}

	public static void DownLoadNoticeDetail(int detailId, Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Notice.DownLoadNoticeDetail(detailId, successAction); 
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/notice/notice_detail.php";

		string json = @"{""noticeId"":""" + detailId + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		int retryLimit = 2;
		float timeOOutSec = 2;
		
		// Call the API.
    	Action<Dictionary<string, string>> suc = delegate(Dictionary<string, string> retText){
			try 
			{
				// The record is replaced before parsing, so a missing key or bad number leaves a
				// partly filled noticeDetail.
				Notice.noticeDetail = new NoticeDataBase();
				
				Notice.noticeDetail.id = int.Parse(retText["id"]);
				Notice.noticeDetail.category = retText["category"];
				Notice.noticeDetail.title = retText["title"];
				Notice.noticeDetail.body = retText["body"];
				Notice.noticeDetail.time = int.Parse(retText["time"]);
				
			}
			catch (System.Exception) 
			{
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
    	};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		L2.LGS.APIRequestStringDictionary( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
	}
	
	
	
	
}
