/// <summary>
/// Four ways levels can progress, with NextLevel as the zero default.
/// </summary>
public enum LevelProgression
{
  NextLevel,
  Static,
  Ramp,
  Random,
}
