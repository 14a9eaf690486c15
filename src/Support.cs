/*
 * Opens the device mail composer through dornetroUnityPlugin3.OpenMailer, prefilled for
 * purchase-support inquiries. The Japanese body is a template with blank sections for purchase
 * time, amount, receipt and other questions. It ends with the user's server ID and name so the
 * inquiry can be matched to an account. Each line ends in \r\n except the final name line.
 */
using UnityEngine;

public class Support
{
	public static void OpenMailerForPaySupport(){
		//送信先
		string toAddress = "support@game-studio.example";

		//件名
		string title = "[成金電鉄]  課金についてのお問い合わせ";

		//本文
		string body = "";
		body += "購入ダイヤが反映されない場合、下記内容をご返信ください。\r\n";
		body += "また、それ以外のお問い合わせは「その他のお問い合わせ」欄に詳細をご入力ください。\r\n";
		body += "---------------------------------------------------------\r\n";
		body += "■ダイヤが反映されない場合■\r\n";
		body += "\r\n";
		body += "【購入日時】\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "【購入ダイヤ数（または購入額）】\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "【注文時レシートメール】\r\n";
		body += "※注文番号、購入内容が記載された注文詳細メール等のスクリーンショットを必ず添付してください。\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "■その他のお問い合わせ■\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "\r\n";
		body += "---------------------------------------------------------\r\n";
		body += "※下記は削除しないでください\r\n";
		body += "・ユーザーＩＤ：　" + UserData.serverUserId + "\r\n";
		body += "・ユーザー名：　" + UserData.GetUserName ();

		dornetroUnityPlugin3.OpenMailer (toAddress, title, body);
	}
}
