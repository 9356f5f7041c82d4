/// <summary>
/// Kinds of spell, with a lowercase none meaning no spell.
/// </summary>
public enum eMagicType
    {
      none,
      Electric,
      Fire,
      Shield,
}
