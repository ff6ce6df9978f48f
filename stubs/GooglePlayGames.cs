// Stand-in for the Google Play Games sign-in service: activating it leaves the Social stand-in's
// local game service in place.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static void Activate()
		{
			UnityEngine.Debug.Log("Play Games platform activated");
		}
	}
}
