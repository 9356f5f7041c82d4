// Stand-in for Prime31's Play Games and Google billing plug-ins: sign-in is local, the services print what they are given,
// and billing answers unpaid. Only a test may set GoogleIAB.testPaid; then a purchase answers as the store plug-in does.
using System;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool mb_signedIn;

		public static bool isSignedIn()
		{
			return mb_signedIn;
		}

		public static void authenticate()
		{
			mb_signedIn = true;
			Debug.Log("Play Games: signed in");
			GPGManager.SignedIn("player");
		}

		public static void signOut()
		{
			mb_signedIn = false;
			Debug.Log("Play Games: signed out");
			GPGManager.SignedOut();
		}

		public static void showAchievements()
		{
			Debug.Log("Play Games: achievements");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("Play Games: leaderboard " + leaderboardId);
		}

		public static void submitScore(string leaderboardId, long score)
		{
			Debug.Log("Play Games: score " + score + " to " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Debug.Log("Play Games: achievement unlocked " + achievementId);
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action userSignedOutEvent;

		internal static void SignedIn(string playerId)
		{
			if (authenticationSucceededEvent != null)
				authenticationSucceededEvent(playerId);
		}

		internal static void SignedOut()
		{
			if (userSignedOutEvent != null)
				userSignedOutEvent();
		}
	}

	public static class GoogleIAB
	{
		// Test-only switch: billing is unpaid in every run.
		public static bool testPaid;

		public static void purchaseProduct(string sku)
		{
			if (!testPaid)
			{
				Debug.Log("Google billing: purchase of " + sku + " not paid");
				return;
			}
			Debug.Log("Google billing: purchase of " + sku + " paid");
			GameObject handler = Engine.Find("ExternalInterfaceHandler");
			if (handler != null)
				Engine.SendMessage(handler, "OnReturn", sku, false);
		}
	}
}
