/// <summary>
/// Tutorial state; TutorialManager sets it back to None once play resumes.
/// </summary>
public enum eGameTutorial
    {
      None,
      Stop,
}
