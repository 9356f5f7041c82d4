// Stand-in for the publisher's ads, config and native-dialog kit: ads and dialogs print what they would show;
// the settings are plain values. Purchases go through the billing stand-in, which answers unpaid.
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class gameConfigs : Object
{
	public static gameConfigs mee = new gameConfigs();
	public static string NoAdsDone = "NoAdsDone";
	public static string LEVELCOMPLETE_page = "LevelComplete";
	public static string LEVELFAIL_page = "LevelFail";
	public static string INGAME_page = "InGame";
	public static string MENU_page = "Menu";
	public string shareIconLink = "file://magicjack/icon.png";
	public string gameName = "Magic Jack";

	public void ShareNativePopup(string iconLink, string title, string message)
	{
		Debug.Log("Share: " + title + " - " + message);
	}

	public void sendGmailFeebBack(string subject, string body)
	{
		Application.OpenURL("mailto:support@example.com?subject=" + subject + "&body=" + body);
	}

	public void runActions(string page, int level)
	{
		Debug.Log("Ad: " + page + " page, level " + level);
	}

	public void loadAdmobForMenu()
	{
		Debug.Log("Ad: loading the menu ad");
	}
}

public static class GameConfigs2015
{
	public static List<int> RateLevels_ex = new List<int> { 3, 6, 9 };
	public static bool ShowAchievementsOnSignIn;
	public static bool ShowLeaderBoardsOnSignIn;
	public static bool CSignIn;

	public static void moreGames()
	{
		Application.OpenURL("market://search?q=pub:Magic Jack");
	}
}

public static class GSConfig
{
	public static string LeaderBoardID = "leaderboard_gems";
	public static string ACH_1 = "achievement_level_10";
	public static string ACH_2 = "achievement_level_20";
	public static string ACH_3 = "achievement_share";
	public static string ACH_4 = "achievement_spell_bought";
	public static string ACH_5 = "achievement_costume_bought";
	public static string ACH_6 = "achievement_ten_obstacles";
	public static string ACH_7 = "achievement_7";
	public static string ACH_8 = "achievement_8";
	public static string ACH_9 = "achievement_9";
	public static string ACH_10 = "achievement_10";
}

public static class GlobalVariables
{
	public static string _iTotalCoins = "TotalCoins";
	public static int _iSelectedLevel;
}

public class PlusButtonsAPIExample
{
	public static PlusButtonsAPIExample mee = new PlusButtonsAPIExample();

	public void ShoweButtons()
	{
		Debug.Log("Google+ buttons shown");
	}

	public void HideButtons()
	{
		Debug.Log("Google+ buttons hidden");
	}
}

public class NativePopUp
{
	public static NativePopUp myScript = new NativePopUp();

	public void Show_Rate1()
	{
		Debug.Log("Native dialog: Rate Magic Jack? (GameManager RateNow / RateLater)");
	}

	public void Show_Share()
	{
		Debug.Log("Native dialog: Share Magic Jack? (GameManager ShareNow / ShareCancel)");
	}

	public void UnLockAllLevels()
	{
		Debug.Log("Native dialog: Unlock all levels?");
		GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
	}

	public void UnLockAllChar()
	{
		Debug.Log("Native dialog: Unlock all characters?");
	}
}

public static class InAppPurchaseManager
{
	public static string[] allSkus = { "com.example.magicjack.unlockalllevels", "com.example.magicjack.pack1", "com.example.magicjack.pack2", "com.example.magicjack.pack3" };
}
