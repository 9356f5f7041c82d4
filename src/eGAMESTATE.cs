/// <summary>
/// Game states held in StaticVariables.enum_gameState; TutorialManager sets TutorialOn.
/// </summary>
public enum eGAMESTATE
    {
      None,
      GamePlay,
      LevelComplete,
      LevelFailed,
      Pause,
      Exit,
      TutorialOn,
      Rate,
}
