/// <summary>
/// Difficulty modes, with None at zero as the default value.
/// </summary>
public enum Difficulty
{
  None,
  Normal,
  Hard,
  PlayBack,
}
