// Stand-in for UnityEngine's Input, SystemInfo and WWW: a plain device with no touches; the pointer is where Engine.mousePosition says.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Uri.EscapeDataString(s); }
	}
}
