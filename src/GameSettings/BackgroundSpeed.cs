/// <summary>
/// Three background speed settings, Stop, Slow and Fast, valued 0 to 2.
/// </summary>
public enum BackgroundSpeed
{
  Stop,
  Slow,
  Fast,
}
