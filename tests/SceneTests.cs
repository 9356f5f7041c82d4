using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void MenuLoadsAndItsIntroRuns()
	{
		using (Play play = new Play("Menu"))
		{
			play.Do("wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Contains("mtext_totalGemsCostume: 100", play.Output);
			Assert.True(StaticVariables.sv_bIntroDone);
		}
	}

	[Fact]
	public void LoadingSceneLoadsTheChosenLevel()
	{
		using (Play play = new Play("Menu"))
		{
			StaticVariables.sv_sLevelSelected = "Level2";
			play.Do("wait 0.1");
			Application.LoadLevel("LoadingScene");
			string loading = play.Do("wait 0.02");
			Assert.Equal("LoadingScene", Application.loadedLevelName);
			string output = play.Do("wait 0.2");
			Assert.Contains("mtext_Load: Loading... 100 %", output);
			Assert.Equal("Level2", Application.loadedLevelName);
		}
	}

	[Fact]
	public void LevelLoadsAndStartsTheRun()
	{
		using (Play play = new Play("Level3"))
		{
			play.Do("wait 1");
			Assert.Equal(3, play.Get<GameManager>("GameManager").mi_currentLevel);
			Assert.Equal(eGAMESTATE.GamePlay, StaticVariables.enum_gameState);
			Assert.True(play.Get<CharacterControl>("Player").transform.position.z > 4);
			Assert.Contains("mtext_time: 0:01", play.Output);
		}
	}
}
