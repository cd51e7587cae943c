/// <summary>
/// Normal is zero; reordering members changes their numeric values.
/// </summary>
public enum LevelType
{
  Normal,
  Bonus,
  Title,
}
