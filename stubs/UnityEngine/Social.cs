// Stand-in for the Unity engine's sign-in and leaderboard service (Social, UnityEngine.SocialPlatforms): plain, nothing is shown.
namespace UnityEngine
{
	public static class Social
	{
		public static void ShowLeaderboardUI () { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
