/*
 * Plays the level and menu scenes and checks game state, stored prefs and printed output. Each
 * test opens a Play with a scene and pref lines written as "key\tvalue", then sends commands in
 * Runner's syntax through Do. Do returns the text printed meanwhile, and Output keeps all of it,
 * so tests assert on what a Text or log would show. Get fetches a script from a named object, and
 * Engine.Find only sees active objects, so Assert.Null on it means the object is gone or hidden.
 * Timing rests on the fixed 0.02 s frame: "wait 1.5" runs 75 frames.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The levels, played through the level scenes that host/ builds.
public class LevelJobTests
{
	/// <summary>
	/// Pref lines shared by the shop tests. The tests that use them expect 1000 under
	/// sv_iPrefTotalDaimonds, so y carries the gem total here.
	/// </summary>
	static readonly string[] mas_rich = { "y\t1000", "x\t5" };

	/// <summary>
	/// Reads the Player object's position through its CharacterControl script. The tests compare z
	/// to tell how far the run has gone and in which direction.
	/// </summary>
	static Vector3 PlayerAt(Play play)
	{
		return play.Get<CharacterControl>("Player").transform.position;
	}

	[Fact]
	public void SpellShopSellsOneKindOfSpellThenPlayStarts()
	{
		using (Play play = new Play("Level5", mas_rich))
		{
			play.Do("wait 1.5");
			// After 1.5 s the state is still None, so the level's spell shop holds the run until
			// it is closed.
			Assert.Equal(eGAMESTATE.None, StaticVariables.enum_gameState);
			// Three buys from 1000 gems: Shield costs 300, leaving 700. Fire is then refused,
			// because only one kind of spell can be bought. The second Shield leaves 400 and two
			// spells.
			string bought = play.Do("GameManager InGameUiInput Btn_BuyShield", "GameManager InGameUiInput Btn_BuyFire", "GameManager InGameUiInput Btn_BuyShield");
			Assert.Contains("mtext_totalD: 700", bought);
			Assert.Contains("mtext_totalD: 400", bought);
			Assert.Equal(2, StaticVariables.sv_ispellNumber);
			Assert.Equal(400, PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds));
			// Closing the shop and waiting 1.1 s shows the count of 2, puts the shield sprite on
			// img_src and starts play.
			Assert.Contains("mtext_spellCount: 2", play.Do("GameManager InGameUiInput Btn_closePurchase", "wait 1.1"));
			Assert.Same(play.Get<GameManager>("GameManager").sprite_shield, play.Get<Image>("img_src").sprite);
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
		}
	}

	[Theory]
	[InlineData("Btn_BuyFire", 149, 0)]
	[InlineData("Btn_BuyIce", 150, 1)]
	[InlineData("Btn_BuyShield", 299, 0)]
	public void SpellPricesRefuseTooFewGems(string button, int gems, int spells)
	{
		using (Play play = new Play("Level6", "y\t" + gems))
		{
			// The gem counts sit one below or at each price: Fire is refused at 149, Shield at
			// 299, and Ice sells at exactly 150. When a buy succeeds the total drops to 0, and
			// when one is refused the gems stay as given.
			play.Do("wait 1.5", "GameManager InGameUiInput " + button);
			Assert.Equal(spells, StaticVariables.sv_ispellNumber);
			Assert.Equal(spells == 0 ? gems : 0, PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds));
		}
	}

	[Fact]
	public void InGameStoreAndPacksGoToBillingUnpaid()
	{
		using (Play play = new Play("Level5", mas_rich))
		{
			play.Do("wait 1.5", "GameManager InGameUiInput Btn_storeInGame", "wait 2");
			Assert.True(play.Get<GameManager>("GameManager").mscript_inGameStore.gameObject.mb_active);
			// Pack3 goes to billing under the pack3 sku, which answers unpaid, so the 1000 gems
			// are unchanged.
			Assert.Contains("purchase of com.example.magicjack.pack3 not paid", play.Do("GameManager InAppPurchases Pack3"));
			Assert.Equal(1000, PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds));
			// Closing the store goes back to the spell-purchase panel, which the next assert finds
			// active.
			play.Do("GameManager InGameUiInput Btn_closeInStore", "wait 2");
			Assert.True(play.Get<GameManager>("GameManager").mscript_InGamePurchase.gameObject.mb_active);
		}
	}

	[Fact]
	public void RunsSlidesAndTurnsWithTheCameraBehind()
	{
		using (Play play = new Play("Level2"))
		{
			play.Do("wait 2.5");
			// The slide outlasts the obstacle: after 1 s the stand collider is back ("Stand
			// Collider") and no "Obstacle" has been printed. Before the turn the player is past z
			// 21.
			string slide = play.Do("GameManager SlideCharacter", "wait 1");
			Assert.Contains("Stand Collider", slide);
			Assert.DoesNotContain("Obstacle", slide);
			float before = PlayerAt(play).z;
			Assert.True(before > 21);
			// Turning sends the player back toward lower z into the obstacle. The camera stays
			// behind it, at a higher z than the player, and the timer Text has shown 0:01.
			Assert.Contains("Obstacle", play.Do("GameManager TurnCharacter", "wait 0.5"));
			Assert.True(PlayerAt(play).z < before);
			Assert.True(play.Get<Camera>("Main Camera").transform.position.z > PlayerAt(play).z);
			Assert.Contains("mtext_time: 0:01", play.Output);
		}
	}

	// Each pickup counts, though the diamond before it was destroyed inside its trigger and sent no exit.
	[Fact]
	public void PickupsCountDiamondsAndAddSpells()
	{
		using (Play play = new Play("Level2"))
		{
			// After 2 s of running, three pickups have set the diamond Text to 3, the spell count
			// to 3 and the spell type to Shield.
			string run = play.Do("wait 2");
			Assert.Contains("mtext_daimond: 3", run);
			Assert.Contains("mtext_spellCount: 3", run);
			Assert.Equal(eMagicType.Shield, StaticVariables.enum_magicType);
			Assert.Equal(3, play.Get<GameManager>("GameManager").mi_daimonds);
		}
	}

	[Fact]
	public void SpellShotDestroysTheObstacle()
	{
		using (Play play = new Play("Level5", mas_rich))
		{
			// One Fire is bought and cast at once, so the count goes from 1 to 0. The cast sets
			// the action state to Magic and spawns FireSpell(Clone).
			play.Do("wait 1.5", "GameManager InGameUiInput Btn_BuyFire", "GameManager InGameUiInput Btn_closePurchase", "GameManager CasteMagicSpell");
			Assert.Same(play.Get<GameManager>("GameManager").sprite_fire, play.Get<Image>("img_src").sprite);
			Assert.NotNull(Engine.Find("FireSpell(Clone)"));
			Assert.Equal(0, StaticVariables.sv_ispellNumber);
			Assert.Equal(eMobileActionState.Magic, StaticVariables.enum_actionState);
			// Within 2 s the shot removes the obstacle, leaves break and explosion clones, and
			// adds one to each achievement counter.
			play.Do("wait 2");
			Assert.Null(Engine.Find("Obstacle"));
			Assert.NotNull(Engine.Find("mg_prefabBreak(Clone)"));
			Assert.NotNull(Engine.Find("mg_ExplodeEffect(Clone)"));
			Assert.Equal(1, AchievementHandler.staticscript_AchHandler.mi_obstaclesDestroyed);
			Assert.Equal(1, AchievementHandler.staticscript_AchHandler.mi_magicUsed);
		}
	}

	// Turned round, the shot leaves from in front of the player and flies the way it runs, not through it.
	[Fact]
	public void ShotAfterTurningFliesAheadOfThePlayer()
	{
		using (Play play = new Play("Level5", mas_rich))
		{
			play.Do("wait 1.5", "GameManager InGameUiInput Btn_BuyFire", "GameManager InGameUiInput Btn_closePurchase", "wait 1.5");
			// Turn first, then slide so that casting is allowed, then cast. After 0.1 s the shot
			// must be over 1 unit on the player's running side (lower z) and must not have
			// exploded.
			play.Do("GameManager TurnCharacter", "wait 0.2", "GameManager SlideCharacter", "GameManager CasteMagicSpell", "wait 0.1");
			Assert.True(Engine.Find("FireSpell(Clone)").transform.position.z < PlayerAt(play).z - 1);
			Assert.Null(Engine.Find("mg_ExplodeEffect(Clone)"));
		}
	}

	[Fact]
	public void CastingIsRefusedWhileRunning()
	{
		using (Play play = new Play("Level2"))
		{
			play.Do("wait 2");
			// With three spells from pickups, a cast while running is refused and the count stays
			// 3. During a slide the same cast uses one, leaving 2.
			play.Do("GameManager CasteMagicSpell");
			Assert.Equal(3, StaticVariables.sv_ispellNumber);
			play.Do("GameManager SlideCharacter", "GameManager CasteMagicSpell");
			Assert.Equal(2, StaticVariables.sv_ispellNumber);
		}
	}

	[Fact]
	public void ShieldPassesObstaclesUntilItsTimeRunsOut()
	{
		using (Play play = new Play("Level2"))
		{
			play.Do("wait 2", "GameManager SlideCharacter", "GameManager CasteMagicSpell");
			Assert.NotNull(Engine.Find("ShieldSpell(Clone)"));
			// With the shield up, running through obstacles for 3 s, turning and running 3.5 s
			// more still leaves play going. By then the shield clone is gone. The next turn into
			// an obstacle fails the level.
			play.Do("wait 3", "GameManager TurnCharacter", "wait 3.5");
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
			Assert.Null(Engine.Find("ShieldSpell(Clone)"));
			play.Do("GameManager TurnCharacter", "wait 3");
			Assert.Equal(eGAMESTATE.LevelFailed, StaticVariables.enum_gameState);
		}
	}

	[Fact]
	public void HittingAnObstacleFailsASecondLater()
	{
		using (Play play = new Play("Level2"))
		{
			// At 3 s the player has hit the obstacle: the Model object is no longer found, yet the
			// state is still GamePlay. The fail and its sound come within the next 1.2 s.
			play.Do("wait 3");
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
			Assert.False(Engine.Find("Model") != null);
			string fail = play.Do("wait 1.2");
			Assert.Contains("(sound) audio_levelFail", fail);
			Assert.Equal(eGAMESTATE.LevelFailed, StaticVariables.enum_gameState);
			Assert.True(play.Get<GameManager>("GameManager").mscript_levelFail.gameObject.mb_active);
			Assert.Equal(1, StaticVariables.sv_iFails);
			// Once failed, a later LevelComplete or LevelFail is ignored: sv_iFails stays 1 and
			// the state stays LevelFailed.
			play.Do("GameManager LevelComplete", "GameManager LevelFail");
			Assert.Equal(1, StaticVariables.sv_iFails);
			Assert.Equal(eGAMESTATE.LevelFailed, StaticVariables.enum_gameState);
		}
	}

	[Fact]
	public void FallingOffTheCliffFails()
	{
		using (Play play = new Play("Level2"))
		{
			// Slide plus a shield cast carries the player past the obstacles, so the run ends by
			// falling, beyond z 30.
			play.Do("wait 2", "GameManager SlideCharacter", "GameManager CasteMagicSpell", "wait 5");
			Assert.Equal(eGAMESTATE.LevelFailed, StaticVariables.enum_gameState);
			Assert.True(PlayerAt(play).z > 30);
		}
	}

	[Fact]
	public void EveryThirdFailOffersAllLevels()
	{
		using (Play play = new Play("Level2", "x\t2"))
		{
			// Each "wait 5" ends in a fail. The first two fails offer nothing; the third starts
			// the unlock-all-levels purchase, which billing answers unpaid, so the unlocked levels
			// stay at 2.
			string fails = play.Do("wait 5", "GameManager InGameUiInput Retry", "wait 5", "GameManager InGameUiInput Retry");
			Assert.DoesNotContain("Unlock all levels", fails);
			Assert.Contains("purchase of com.example.magicjack.unlockalllevels not paid", play.Do("wait 5"));
			Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
			// The six fails that follow with billing set to pay bring the offer again. The paid
			// answer prints "LevelsUnlocked" and unlocks 20 levels.
			GoogleIAB.testPaid = true;
			Assert.Contains("LevelsUnlocked", play.Do("GameManager InGameUiInput Retry", "wait 5", "GameManager InGameUiInput Retry", "wait 5", "GameManager InGameUiInput Retry", "wait 5"));
			Assert.Equal(20, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
		}
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(60, 2)]
	[InlineData(95, 1)]
	public void LevelCompleteGivesStarsByTime(int seconds, int stars)
	{
		using (Play play = new Play("Level4", "y\t100", "x\t4"))
		{
			// The turn is taken after 0.5 s, then the test waits the given seconds before
			// LevelComplete. A star counts as shown when its x scale is 1 after 4 s. Expected
			// stars: 0 s gives 3, 60 s gives 2, 95 s gives 1.
			play.Do("wait 0.5", "GameManager TurnCharacter", "wait " + seconds, "GameManager LevelComplete", "wait 4");
			GameManager game = play.Get<GameManager>("GameManager");
			GameObject[] shown = new[] { game.mg_star1, game.mg_star2, game.mg_star3 }.Where(s => s.transform.localScale.x == 1).ToArray();
			Assert.Equal(stars, shown.Length);
		}
	}

	[Fact]
	public void LevelCompleteBanksGemsAndUnlocksTheNextLevelOnce()
	{
		using (Play play = new Play("Level3", "y\t100", "x\t3"))
		{
			// Three gems collected in 2 s raise the total from 100 to 103. A score of 30 goes to
			// the leaderboard, and the unlocked levels rise from 3 to 4.
			string win = play.Do("wait 2", "GameManager LevelComplete");
			Assert.Contains("mtext_gems: 3", win);
			Assert.Contains("mtext_totalGems: 103", win);
			Assert.Contains("Play Games: score 30 to leaderboard_gems", win);
			Assert.Equal(4, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
			// Level 3 is in RateLevels_ex {3, 6, 9}, so the rate dialog comes up 3 s after the
			// win.
			Assert.Contains("Rate Magic Jack?", play.Do("wait 3"));
			// RateNow stores "true" under sv_sPrefGameRated. Later LevelComplete and LevelFail
			// calls change neither the 103 gems nor the fail count of 0.
			play.Do("GameManager RateNow", "GameManager LevelComplete", "GameManager LevelFail");
			Assert.Equal(103, PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds));
			Assert.Equal("true", PlayerPrefs.GetString(StaticVariables.sv_sPrefGameRated));
			Assert.Equal(0, StaticVariables.sv_iFails);
		}
		// When more levels are unlocked (9), winning level 3 does not lower the count. With d set
		// to true, no rate dialog is shown.
		using (Play play = new Play("Level3", "x\t9", "d\ttrue"))
		{
			string win = play.Do("GameManager LevelComplete", "wait 3");
			Assert.Equal(9, PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels));
			Assert.DoesNotContain("Rate Magic Jack?", win);
		}
	}

	[Theory]
	[InlineData("Level7", "Share Magic Jack?", "")]
	[InlineData("Level10", "achievement_level_10", "Share Magic Jack?")]
	[InlineData("Level20", "achievement_level_20", "")]
	public void SharePromptAndLevelAchievements(string level, string shown, string notShown)
	{
		// Level 7 asks to share; level 10 unlocks its achievement without the share dialog; level
		// 20 unlocks its own achievement. ShareNow leaves the state at LevelComplete.
		using (Play play = new Play(level))
		{
			string win = play.Do("wait 1.5", "GameManager InGameUiInput Btn_closePurchase", "GameManager LevelComplete", "wait 3");
			Assert.Contains(shown, win);
			if (notShown != "")
				Assert.DoesNotContain(notShown, win);
			play.Do("GameManager ShareNow");
			Assert.Equal(eGAMESTATE.LevelComplete, StaticVariables.enum_gameState);
		}
	}

	[Fact]
	public void PauseAndResumeAfterTheCount()
	{
		using (Play play = new Play("Level2"))
		{
			// Pausing freezes the player: z is the same after another second.
			play.Do("wait 0.5", "GameManager InGameUiInput Pause", "wait 1");
			float paused = PlayerAt(play).z;
			play.Do("wait 1");
			Assert.Equal(eGAMESTATE.Pause, StaticVariables.enum_gameState);
			Assert.Equal(paused, PlayerAt(play).z);
			// Resume prints a countdown of 3, 2 and 1 and stays in Pause through 2.9 s. Play
			// resumes within the next 0.2 s.
			string[] count = play.Do("GameManager InGameUiInput Resume", "wait 2.9").Split('\n').Select(l => l.Trim()).ToArray();
			Assert.True(count.Contains("1") && count.Contains("2") && count.Contains("3"));
			Assert.Equal(eGAMESTATE.Pause, StaticVariables.enum_gameState);
			Assert.Contains("Play state", play.Do("wait 0.2"));
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
			play.Do("GameManager EnterExitPopUp", "wait 1");
			Assert.Equal(eGAMESTATE.Exit, StaticVariables.enum_gameState);
			// The exit pop-up sets Exit, and leaving it returns to GamePlay within 3.1 s.
			play.Do("GameManager ExitExitPopUp", "wait 3.1");
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
		}
	}

	[Fact]
	public void EndOfLevelButtons()
	{
		using (Play play = new Play("Level2"))
		{
			string buttons = play.Do("GameManager InGameUiInput MoreGames", "GameManager InGameUiInput Share", "GameManager InGameUiInput Like");
			Assert.Contains("Open URL: market://", buttons);
			Assert.Contains("Facebook: shareOnly", buttons);
			Assert.Contains("Open URL: fb://page/", buttons);
			// Retry reloads the same level and Home goes to Menu. Each needs a frame or more to
			// run, since Application.LoadLevel only requests the scene.
			play.Do("GameManager InGameUiInput Retry", "wait 0.3");
			Assert.Equal("Level2", Application.loadedLevelName);
			play.Do("GameManager InGameUiInput Home", "wait 0.3");
			Assert.Equal("Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TutorialStopsLevel1UntilTappedThenEnds()
	{
		using (Play play = new Play("Level1"))
		{
			// Level 1 holds the run: TutorialOn, the player still at z 0, and the first hint
			// shown. Pause is ignored while it holds.
			play.Do("wait 1");
			Assert.Equal(eGAMESTATE.TutorialOn, StaticVariables.enum_gameState);
			Assert.Equal(0, PlayerAt(play).z);
			Assert.NotNull(Engine.Find("TutorialHint1"));
			play.Do("GameManager InGameUiInput Pause");
			Assert.Equal(eGAMESTATE.TutorialOn, StaticVariables.enum_gameState);
			// The tap on the hint restarts play. TutorialManager.Update then hides the hint, so
			// Find no longer sees it, and Pause works again.
			play.Do("InGameButtonInputs InGameUiInput 0", "wait 1");
			Assert.True(PlayerAt(play).z > 4);
			Assert.Null(Engine.Find("TutorialHint1"));
			play.Do("GameManager InGameUiInput Pause");
			Assert.Equal(eGAMESTATE.Pause, StaticVariables.enum_gameState);
		}
	}

	[Fact]
	public void StatsAddUpAcrossLevelsAndTenObstaclesUnlock()
	{
		// One fire shot destroying one obstacle brings the asserts to 10 destroyed, which gives
		// the ten-obstacles achievement, and to 5 spells used. The collected-diamond total ends at
		// 10.
		using (Play play = new Play("Level5", "y\t1000", "x\t5", "c\t9", "b\t4", "f\t7"))
		{
			string run = play.Do("wait 1.5", "GameManager InGameUiInput Btn_BuyFire", "GameManager InGameUiInput Btn_closePurchase", "GameManager CasteMagicSpell", "wait 3");
			Assert.Contains("achievement_spell_bought", run);
			Assert.Contains("achievement_ten_obstacles", run);
			play.Do("wait 4");
			Assert.Equal(10, PlayerPrefs.GetInt(StaticVariables.sv_iPrefDestruction));
			Assert.Equal(5, PlayerPrefs.GetInt(StaticVariables.sv_iPrefMagicUsed));
			Assert.Equal(10, PlayerPrefs.GetInt(StaticVariables.sv_iPrefCollectDaimonds));
			// Going home makes the menu print the stored destruction total.
			Assert.Contains("Destruction Done: 10", play.Do("GameManager InGameUiInput Home", "wait 0.3"));
		}
	}

	[Fact]
	public void PortalMovesThePlayerWithAFlash()
	{
		using (Play play = new Play("Level2"))
		{
			// At 2.3 s the portal has moved the player to z 16 or beyond, and the flash image is
			// near full alpha. It fades during the next 0.5 s.
			play.Do("wait 2.3");
			Assert.True(PlayerAt(play).z >= 16);
			float flash = play.Get<Image>("PortalScreenEffect").color.a;
			Assert.True(flash > 0.9f);
			play.Do("wait 0.5");
			Assert.True(play.Get<Image>("PortalScreenEffect").color.a < flash);
		}
	}

	[Fact]
	public void ObstaclesSwingPickupsSpinAndTheCostumeIsWorn()
	{
		using (Play play = new Play("Menu", "z\t11000", "x\t2", "a\ttrue"))
		{
			// From the menu, the player buys costume 2, selects it and starts level 2. The player
			// then wears that costume's texture, and the blockades and diamond have moved or
			// turned.
			play.Do("wait 3", "MenuManager InputClick 9", "wait 4", "CostumeHandler SelectTexture 2", "MenuManager InputClick 1", "wait 3", "MenuManager LevelSelectInput", "wait 0.4");
			Assert.Equal("Level2", Application.loadedLevelName);
			CostumeCheckInGame costume = play.Get<CostumeCheckInGame>("Player");
			Assert.Same(costume.mtex_costume2, costume.mat_character.mainTexture);
			Transform blockade = Engine.Find("Blockade").transform;
			Assert.NotEqual(0, blockade.eulerAngles.y);
			Assert.NotEqual(Quaternion.identity, Engine.Find("Daimond").transform.rotation);
			Assert.NotEqual(0, Engine.Find("RotatingBlockade").transform.eulerAngles.y);
			Assert.NotEqual(0, Engine.Find("MovingBlockade").transform.position.x);
			// StopItween freezes the blockade's swing: its y angle is unchanged 0.5 s later.
			play.Do("Blockade StopItween");
			float stopped = blockade.eulerAngles.y;
			play.Do("wait 0.5");
			Assert.Equal(stopped, blockade.eulerAngles.y);
		}
	}

	[Fact]
	public void MusicAndSounds()
	{
		using (Play play = new Play("Level2"))
		{
			// A run that slides, jumps, taps a button and fails plays each of these sounds.
			string sounds = play.Do("wait 1.5", "GameManager SlideCharacter", "SoundManager Jump", "SoundManager ButtonSound", "wait 3");
			foreach (string sound in new[] { "audio_inGame", "audio_diamond", "audio_slide", "audio_jump", "audio_btn", "audio_levelFail" })
				Assert.Contains("(sound) " + sound, play.Output);
			// After a fail, LevelComplete does not play the win sound. In a fresh level it does.
			play.Do("GameManager LevelComplete");
			Assert.Equal(0, play.Get<AudioSource>("audio_levelWin").mi_plays);
		}
		using (Play play = new Play("Level2"))
		{
			Assert.Contains("(sound) audio_levelWin", play.Do("GameManager LevelComplete"));
		}
	}
}
