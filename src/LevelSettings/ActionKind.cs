/// <summary>
/// Eight action kinds, numbered from Beam at 0 to Nova at 7.
/// </summary>
public enum ActionKind
{
  Beam,
  Bomb,
  Burst,
  Spread,
  Pulse,
  Missile,
  Mine,
  Nova,
}
