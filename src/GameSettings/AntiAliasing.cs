/// <summary>
/// Three anti-aliasing settings, Off, AA2 and AA4, valued 0 to 2 in declaration order.
/// </summary>
public enum AntiAliasing
{
  Off,
  AA2,
  AA4,
}
