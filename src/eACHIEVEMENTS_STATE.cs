/// <summary>
/// Achievements by number, with None first; AchievementHandler submits Achievement1 to
/// Achievement6.
/// </summary>
public enum eACHIEVEMENTS_STATE
    {
      None,
      Achievement1,
      Achievement2,
      Achievement3,
      Achievement4,
      Achievement5,
      Achievement6,
      Achievement7,
      Achievement8,
      Achievement9,
      Achievement10,
}
