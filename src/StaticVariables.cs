using UnityEngine;
//script purpose--------
//STATIC VARIABLE SCRIPT-to create set of variables which can be used anywhere during game by simply using the static keyword
//this is not a monobehaviour script----------------------
public static class StaticVariables 
{
			/// <summary>
			/// Static fields live for the whole app session across scene loads and change only when
			/// code sets them.
			/// </summary>
			public static bool sv_bstartRun = false;	//bool is to start game
			public static bool sv_bmobileControl = false;//to control mobile touches
			public static bool sv_blevelCompleteCamera = false;//to allow character to reach End-level point
			public static bool sv_bBack = false;//player's backside is athe end point
			public static bool sv_bTurnPlayer = false;//turn the player by 180 degree when on corners
			public static bool isDailyBonusAvaliable = false;//bonus for visit in days


			public static bool sv_bIntroDone = false;//to count how many times the intro is played

			public static bool sv_sound = true;//sound switch
			public static bool sv_bDontShowRate = false;


			/// <summary>
			/// Null until a level is chosen.
			/// </summary>
			public static string sv_sLevelSelected = null;//determines the level selected to play
			
			/// <summary>
			/// An unassigned enum field starts at its zero-valued member.
			/// </summary>
			public static eMobileActionState enum_actionState;//to control mobile input of player- like swipeLeft, swipeRight, swipedown
			public static eMagicType enum_magicType;//to manage magic being casted
			public static e_MENU_STATE enum_uiState;//to manage state of UI i.e from loading phase to to menu state 
			public static eGAMESTATE enum_gameState;
		
			public static eGameTutorial enum_tutorialState;

						//COUNT
			public static int sv_ispellNumber;//wand index count
			/// <summary>
			/// Total number of levels.
			/// </summary>
			public static int m_iTotalLevels = 20;
			public static int sv_icostumelastSelected = 1;//last costume applied
			public static int sv_iLevelBuyPop;//to store the level to buy
			public static int sv_iprevLevel;//to store the previous level count needed to unock a level
			public static int sv_iFails;//to store the number of fails player made in a level

			/// <summary>
			/// These strings are PlayerPrefs keys; changing one makes saved data read as absent.
			/// </summary>
			public static string _dailyBonusDate = "CheckDailyBonus";//to check weather daily bonus is available or not
			public static string _dailyBonusDaysCount = "CheckDailyBonusDays";//to chen=ck how many days bonus is still availabel
			public static string _dailyBonusClaimed = "IsDailyBonusClaimed";//to check weather daily bonus has been claimed or not
			
			//PLAYERPREF
			public static string sv_iPrefUnlockedLevels = "x";//no. of unlocked levels playerpref
			/// <summary>
			/// These one-letter values, like the one above, are PlayerPrefs keys. Each must stay
			/// distinct and unchanged, or values saved under the old key are lost.
			/// </summary>
			public static string sv_iPrefTotalDaimonds =  "y";//to store the number of daimonds playerpref
			public static string sv_sPrefCostume = "z";//to store playerpref costume selected
			public static string sv_sprefFirstEnter = "a";//to check DefaultLvlcostume should be obtained or not
			public static string sv_iPrefMagicUsed = "b";//to store the number of magic used
			public static string sv_iPrefDestruction = "c";//to store count of the number of magical destruction playerpref
			public static string sv_sPrefGameRated = "d";//to store playerpref rateGame choice
			public static string sv_sPrefUnlockedlevel = "e";//to store playerpref boolean if a level is unlocked or not
			public static string sv_iPrefCollectDaimonds = "f";//to store playerpref number of daimonds collected
			

}//END_CLASS
