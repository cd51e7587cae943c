/// <summary>
/// Enumerates three firing modes: Auto, Manual and Default.
/// </summary>
public enum FireMode
{
  Auto,
  Manual,
  Default,
}
