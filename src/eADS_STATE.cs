/// <summary>
/// Ad states passed with external calls; AchievementHandler passes None.
/// </summary>
public enum eADS_STATE
    {
      None,
      GamePlay,
      LevelComplete,
      Menu,
      LevelFailed,
      StartAdLoading,
}
