// Small replacement for SimpleJSON (a stand-in): BalloonManager.cs only imports the namespace and
// uses nothing from it; parsing is MiniJSON.Json.Deserialize.
namespace SimpleJSON
{
	public static class JSON
	{
	}
}
