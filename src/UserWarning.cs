/*
 * Fetches a warning text for the current server user into warningText. Users with id "0" are
 * skipped, and empty, "null" or failed replies keep the previous text.
 */
using com.dornetro.unityLibraries.L2;

public class UserWarning
{
	public static string warningText = string.Empty;

	public static void DownLoadWarning()
	{
		if (UserData.serverUserId == "0")
		{
			return;
		}
		LGS.APIRequestSimpleText("app_api/userWarning/get_warning.php", "{\"user_id\":\"" + UserData.serverUserId + "\"}", "mnbv", "lkjh", "zxcv", "asdf", 2, 2f, delegate(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return;
			}
			if (s == "null")
			{
				return;
			}
			UserWarning.warningText = s;
		}, delegate
		{
		});
	}
}
