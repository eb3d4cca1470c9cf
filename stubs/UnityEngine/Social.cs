// Stand-in for the Unity engine's sign-in and leaderboard service (Social, UnityEngine.SocialPlatforms): plain, nothing is shown.
namespace UnityEngine
{
	public static class Social
	{
		/// <summary>How often the game asked to show the leaderboard (nothing is shown).</summary>
		public static int leaderboardsShown;

		public static void ShowLeaderboardUI () { leaderboardsShown++; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
