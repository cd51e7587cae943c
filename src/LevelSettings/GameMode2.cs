/// <summary>
/// Fifteen game modes: four survival and four casual difficulty tiers, then seven special modes.
/// </summary>
public enum GameMode2
{
  SurvivalNoob,
  SurvivalNormal,
  SurvivalHard,
  SurvivalHardCore,
  CasualNoob,
  CasualNormal,
  CasualHard,
  CasualHardCore,
  Title,
  Random,
  Leveled,
  Bonus,
  Arcade,
  Tutorial,
  Filming,
}
