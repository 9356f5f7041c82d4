// The menu, the loading scene and the texture loader, played through host/'s scenes as a player would,
// then the rules they rest on: costume prices, a locked level, the store's paid answer.
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobTests
{
	// A later launch (the offer pop-up was seen once), the menu in after the intro.
	static Play Menu(params string[] prefs)
	{
		// The test's own prefs come first, and this line is appended after them, so every caller
		// of Menu gets it whatever else it passes.
		Play play = new Play("Menu", prefs.Concat(new[] { "a\ttrue" }).ToArray());
		// The three seconds let the intro finish, so the tests below click on a settled menu.
		play.Do("wait 3");
		return play;
	}

	static int Gems
	{
		// The count is read straight from PlayerPrefs, so the asserts check what was saved rather
		// than what a label shows.
		get { return PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds); }
	}

	// The defaults are stored, sign-in, ad and Google+ go to their stand-ins, the character runs in, slides and stops;
	// the first entry shows the offer pop-up (closing it brings the menu), a later one the menu; then the menu answers.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LaunchRunsTheIntroThenTheOfferOrTheMenu(bool first)
	{
		// The first-launch row passes no prefs at all, so every default below comes from the game
		// itself.
		using (Play play = new Play("Menu", first ? new string[0] : new[] { "a\ttrue" }))
		{
			string intro = play.Do("wait 3");
			Assert.Equal(100, Gems);
			Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
			// The costume string has one character per costume, and a bought costume sets its
			// place to 1. Costume 2 gives "11000" and costume 5 gives "10001".
			Assert.Equal("10000", PlayerPrefs.GetString(StaticVariables.sv_sPrefCostume));
			Assert.Contains("Play Games: signed in", intro);
			Assert.Contains("Ad: Menu page", intro);
			Assert.Contains("Google+ buttons shown", intro);
			Assert.True(StaticVariables.isDailyBonusAvaliable);
			MenuCharacterEntry character = play.Get<MenuCharacterEntry>("MenuCharacterEntry");
			// Both triggers are gone once the run-in has passed them.
			Assert.Null(Engine.Find("SlideTrigger"));
			Assert.Null(Engine.Find("StopTrigger"));
			Assert.Equal("Idle", character.anim_menuChar.ms_trigger);
			Assert.InRange(character.transform.position.z, -1, 0);
			Assert.Equal(first, character.mscript_offer.gameObject.activeInHierarchy);
			if (first)
				play.Do("MenuCharacterEntry ExitOfferPop", "wait 3");
			Assert.False(character.mscript_offer.gameObject.activeInHierarchy);
			Assert.True(play.Get<MenuManager>("MenuManager").mscipt_MenuPopUp.gameObject.activeInHierarchy);
			Assert.Equal(e_MENU_STATE.Menu, StaticVariables.enum_uiState);
			Assert.Contains("Btn_Settings", play.Do("MenuManager InputClick 2"));
		}
	}

	// Settings open; the credits fill, then empty again.
	[Fact]
	public void SettingsOpenAndTheCreditsFillAndEmpty()
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			Assert.Contains("Settings Enter", play.Do("MenuManager InputClick 2", "wait 3"));
			Assert.True(menu.mscipt_settingsPage.gameObject.activeInHierarchy);
			play.Do("MenuManager InputClick 13", "wait 1.5");
			Assert.Equal(1, menu.mImg_credits.fillAmount);
			play.Do("MenuManager InputClick 13", "wait 1.5");
			Assert.Equal(0, menu.mImg_credits.fillAmount);
		}
	}

	// The store opens; billing answers unpaid and nothing is granted.
	[Fact]
	public void StoreOpensAndAnUnpaidPackGrantsNothing()
	{
		using (Play play = Menu())
		{
			Assert.Contains("Store Enter", play.Do("MenuManager InputClick 3", "wait 3"));
			// GoogleIAB.testPaid starts false in every test, because Play resets statics before
			// each scene.
			Assert.Contains("pack1 not paid", play.Do("MenuManager InAppPurchases Pack1", "wait 1"));
			Assert.Equal(100, Gems);
			Assert.False(PlayerPrefs.HasKey(gameConfigs.NoAdsDone));
		}
	}

	// Only a test switches billing to paid: the pack's gems, or all levels unlocked and dimmed in the store.
	[Theory]
	[InlineData("Pack1", 350, 1)]
	[InlineData("Pack2", 850, 1)]
	[InlineData("Pack3", 1600, 1)]
	[InlineData("UnlockLevels", 100, 20)]
	public void PaidPurchaseGrantsItsItem(string item, int gems, int levels)
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			play.Do("MenuManager InputClick 3", "wait 3");
			// This is set after the store is open and before the purchase. Play resets it for the
			// next test, so it never leaks.
			GoogleIAB.testPaid = true;
			play.Do("MenuManager InAppPurchases " + item);
			// Each pack adds to the starting 100 gems: 350 = 100 + 250, 850 = 100 + 750, 1600 =
			// 100 + 1500. UnlockLevels leaves the gems at 100.
			Assert.Equal(gems, Gems);
			Assert.Equal(levels, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
			// Only with all 20 levels unlocked is the panel dimmed to 0.25 alpha and its button
			// hidden.
			Assert.Equal(levels == 20 ? 0.25f : 1f, menu.mImg_UnlockLevelsPanel.color.a);
			Assert.Equal(levels < 20, menu.mImg_UnlockLevels.gameObject.activeInHierarchy);
		}
	}

	// From a level, NextLevel brings the menu on the costume screen; each costume shows; the last one is bought
	// with its 750 gems, saved, and unlocks an achievement.
	[Fact]
	public void CostumeScreenShowsAndSellsTheCostumes()
	{
		// Starting in Level2 reaches the menu through NextLevel rather than through the launch
		// intro.
		using (Play play = new Play("Level2", "a\ttrue", "y\t750"))
		{
			// The 0.1 second wait lets the level start before NextLevel is pressed.
			play.Do("wait 0.1", "GameManager InGameUiInput NextLevel", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(play.Get<MenuManager>("MenuManager").mscript_characterCostume.gameObject.activeInHierarchy);
			CostumeHandler costumes = play.Get<CostumeHandler>("CostumeHandler");
			for (int i = 1; i <= 5; i++)
			{
				play.Do("CostumeHandler SelectTexture " + i);
				// Costume i shows the texture mtext_char i, for i from 1 to 5.
				Assert.Equal("mtext_char" + i, costumes.mMat_character.mainTexture.name);
			}
			string bought = play.Do("CostumeHandler BuyCostume 5");
			// 750 gems pay exactly for costume 5, leaving 0.
			Assert.Contains("mtext_totalGemsCostume: 0", bought);
			Assert.Contains("achievement unlocked achievement_costume_bought", bought);
			Assert.Equal("10001", PlayerPrefs.GetString(StaticVariables.sv_sPrefCostume));
		}
	}

	// Costume prices: 150 / 300 / 500 gems for costumes 2-4; too few gems (749 for the 750 of costume 5) buys nothing.
	[Theory]
	[InlineData(2, 150, 0, "11000")]
	[InlineData(3, 300, 0, "10100")]
	[InlineData(4, 500, 0, "10010")]
	[InlineData(5, 749, 749, "10000")]
	public void CostumeCostsItsPrice(int costume, int gems, int left, string saved)
	{
		using (Play play = Menu("y\t" + gems))
		{
			// Button 9 opens the costume screen, and the 4 seconds let it finish entering before
			// the purchase.
			play.Do("MenuManager InputClick 9", "wait 4", "CostumeHandler BuyCostume " + costume);
			Assert.Equal(left, Gems);
			Assert.Equal(saved, PlayerPrefs.GetString(StaticVariables.sv_sPrefCostume));
		}
	}

	// Level selection opens at the newest unlocked level with the locks shown, 8 goes to the costumes, 1 comes back,
	// the player's swipe goes back a level, and LevelSelectInput loads the loading scene for that level.
	[Fact]
	public void LevelSelectionOpensAtTheNewestLevelAndLoadsIt()
	{
		using (Play play = Menu("x\t3"))
		{
			Assert.Contains("LevelSelect Enter", play.Do("MenuManager InputClick 1", "wait 3"));
			// The index is zero-based, so with 3 levels unlocked the view opens at 2. Lock 3 is
			// off and Lock 4 is on.
			Assert.Equal(2, play.Get<SwipeControlMenu>("SwipeControlMenu").currentValue);
			Assert.False(play.Get<Image>("Lock 3").enabled);
			Assert.True(play.Get<Image>("Lock 4").enabled);
			play.Do("MenuManager InputClick 8", "wait 3");
			Assert.True(play.Get<MenuManager>("MenuManager").mscript_characterCostume.gameObject.activeInHierarchy);
			// Swipe -1 moves from index 2 to 1, which is Level2. The 0.02 second wait is short
			// enough that the loading scene is still the loaded one.
			play.Do("MenuManager InputClick 1", "wait 3", "SwipeControlMenu Swipe -1", "MenuManager LevelSelectInput", "wait 0.02");
			Assert.Equal("LoadingScene", Application.loadedLevelName);
			Assert.Equal("Level2", StaticVariables.sv_sLevelSelected);
		}
	}

	// A locked level is refused.
	[Fact]
	public void LockedLevelIsRefused()
	{
		using (Play play = Menu("x\t3"))
		{
			// Swipe 1 moves to index 3, which is Level4 and locked. No scene loads and the
			// selected level stays null.
			play.Do("MenuManager InputClick 1", "wait 3", "SwipeControlMenu Swipe 1", "MenuManager LevelSelectInput", "wait 0.1");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Null(StaticVariables.sv_sLevelSelected);
		}
	}

	// The daily bonus opens in place of the menu.
	[Fact]
	public void DailyBonusOpens()
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			Assert.Contains("Enter DailyBonus", play.Do("MenuManager InputClick 12", "wait 3"));
			Assert.Equal(e_MENU_STATE.DailyBonus, StaticVariables.enum_uiState);
			Assert.True(menu.mscript_dailyBonus.gameObject.activeInHierarchy);
			Assert.False(menu.mscipt_MenuPopUp.gameObject.activeInHierarchy);
		}
	}

	// More games, leaderboard, achievements, share, feedback, and sign out then in, the button's sprite following.
	[Fact]
	public void ServicesGoThroughTheirStandIns()
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			Assert.Contains("Open URL: market://search", play.Do("MenuManager InputClick 4"));
			Assert.Contains("Play Games: leaderboard", play.Do("MenuManager InputClick 5"));
			Assert.Contains("Play Games: achievements", play.Do("MenuManager InputClick 6"));
			Assert.Contains("Share: Magic Jack", play.Do("MenuManager InputClick 14"));
			Assert.Contains("Open URL: mailto:", play.Do("MenuManager InputClick 15"));
			Assert.Contains("Play Games: signed out", play.Do("MenuManager InputClick 16"));
			Assert.Same(menu.msprite_signIn, menu.mImg_googleSignIn.sprite);
			Assert.Contains("Play Games: signed in", play.Do("MenuManager InputClick 16"));
			Assert.Same(menu.msprite_signOut, menu.mImg_googleSignIn.sprite);
		}
	}

	// InputClick 0 from each screen, the unlock-level pop-up too, brings the menu back and closes what was open.
	[Theory]
	[InlineData(2, "Settings Exit")]
	[InlineData(3, "Store Exit")]
	[InlineData(1, "LevelSelect Exit")]
	[InlineData(9, "CharacterCostume Exit")]
	[InlineData(12, "DailyBonus Exit")]
	[InlineData(1, "LevelBuy Exit", "MenuManager EnterUnlockLevel")]
	public void BackReturnsToTheMenu(int screen, string exit, string popUp = "wait 0")
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			play.Do("MenuManager InputClick " + screen, "wait 4", popUp, "wait 2");
			Assert.NotEqual(e_MENU_STATE.Menu, StaticVariables.enum_uiState);
			string back = play.Do("MenuManager InputClick 0", "wait 4");
			Assert.Contains(exit, back);
			Assert.Contains("Menu Call UI", back);
			Assert.Equal(e_MENU_STATE.Menu, StaticVariables.enum_uiState);
			// Both pages are checked because the LevelBuy row opens the unlock pop-up over level
			// selection.
			Assert.False(menu.mscript_unlockLevel.gameObject.activeInHierarchy || menu.mscript_levelSelection.gameObject.activeInHierarchy);
		}
	}

	// The exit pop-up opens and closes; QuitGame ends the program.
	[Fact]
	public void ExitPopUpOpensAndClosesAndQuitEnds()
	{
		using (Play play = Menu())
		{
			MenuManager menu = play.Get<MenuManager>("MenuManager");
			play.Do("MenuManager EnterExitPopUp", "wait 1");
			Assert.True(menu.mscript_ExitPop.gameObject.activeInHierarchy);
			Assert.Contains("Menu Call UI", play.Do("MenuManager ExitExitPopUp", "wait 2"));
			Assert.False(menu.mscript_ExitPop.gameObject.activeInHierarchy);
			// Runner.Do is called directly so its false result after quitting can be asserted. The
			// quit line is then read from the whole output.
			Assert.False(Runner.Do("MenuManager QuitGame"));
			Assert.Contains("Application quit", play.Output);
		}
	}

	// Home from a level brings the menu back without the intro, and its buttons answer.
	[Fact]
	public void HomeFromALevelBringsTheMenuBack()
	{
		using (Play play = Menu())
		{
			// LevelSelectInput with no swipe loads the newest unlocked level.
			play.Do("MenuManager InputClick 1", "wait 3", "MenuManager LevelSelectInput", "wait 3", "GameManager InGameUiInput Home", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Equal(e_MENU_STATE.Menu, StaticVariables.enum_uiState);
			Assert.Contains("Settings Enter", play.Do("MenuManager InputClick 2", "wait 2"));
		}
	}

	// The loading scene sends feedback, shows its progress and loads the chosen level.
	[Fact]
	public void LoadingShowsProgressAndSendsFeedback()
	{
		using (Play play = new Play("LoadingScene"))
		{
			// The level is set before the first wait, before the scene has moved on.
			StaticVariables.sv_sLevelSelected = "Level2";
			Assert.Contains("Open URL: mailto:", play.Do("LevelProgress SupportClick"));
			string loading = play.Do("wait 0.2");
			Assert.Contains("mtext_Load: Loading... 30 %", loading);
			Assert.Contains("mtext_Load: Loading... 100 %", loading);
			Assert.Equal("Level2", Application.loadedLevelName);
		}
	}

	// A file's texture reaches OnLoad; a path that can't be read gives null.
	[Fact]
	public void TextureLoaderHandsOverTheTextureOrNull()
	{
		using (Play play = new Play("Menu"))
		{
			string file = Path.GetTempFileName();
			File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71 });
			// missing starts non-null, so the null assert proves the callback ran and handed over
			// null.
			Texture2D loaded = null, missing = new Texture2D();
			WWWTextureLoader found = WWWTextureLoader.Create();
			found.OnLoad += texture => loaded = texture;
			found.LoadTexture("file://" + file);
			WWWTextureLoader lost = WWWTextureLoader.Create();
			lost.OnLoad += texture => missing = texture;
			lost.LoadTexture(file + ".missing");
			play.Do("wait 0.1");
			// The file is deleted only after the wait, once both loads have finished.
			File.Delete(file);
			// loaded?.name makes a callback that never ran fail the compare instead of throwing.
			Assert.Equal(Path.GetFileName(file), loaded?.name);
			Assert.Null(missing);
		}
	}
}
