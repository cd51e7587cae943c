/// <summary>
/// Nine block kinds; Empty comes first, so it is the default zero value.
/// </summary>
public enum BlockType
{
  Empty,
  Static,
  Reproducing,
  Bonus,
  Weapon,
  Armored,
  Damaged,
  Infected,
  Friendly,
}
