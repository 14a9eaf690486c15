using System;
using System.Diagnostics;

namespace com.dornetro.unityLibraries.L2 {
	public partial class LGS {
		// The server's clock: the time it last told plus what has passed since. Until it has told, the device's clock.
		public static class Time {
			private static long checkedUnixTime;
			private static readonly Stopwatch sinceChecked = new Stopwatch();

			public static bool IsChecked { get; private set; }

			public static void CheckServerTimeAsync(Action successAction, Action errorAction) {
				APIRequestStringDictionary("base_api/server_time.php", "{}", "", "", "", "", 2, 2f, (dic) => {
					long unixTime;
					if(!dic.ContainsKey("time") || !long.TryParse(dic["time"], out unixTime)) {
						errorAction();
						return;
					}
					checkedUnixTime = unixTime;
					sinceChecked.Restart();
					IsChecked = true;
					successAction();
				}, errorAction);
			}

			public static int GetUnixTime() {
				if(!IsChecked) return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				return (int)(checkedUnixTime + sinceChecked.ElapsedMilliseconds / 1000);
			}

			// The game's day is Japan's (UTC+9), as its own timers count it.
			public static DateTime GetDateTime() {
				return DateTimeOffset.FromUnixTimeSeconds(GetUnixTime()).ToOffset(TimeSpan.FromHours(9)).DateTime;
			}

			public static int Ymd {
				get {
					DateTime date = GetDateTime();
					return date.Year * 10000 + date.Month * 100 + date.Day;
				}
			}

			public static int Hour {
				get { return GetDateTime().Hour; }
			}
		}
	}
}
