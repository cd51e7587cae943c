namespace Voxterium.Gimicks
{
  /// <summary>
  /// Sniper is zero and Robbed seventeen; appended members leave existing values unchanged.
  /// </summary>
  public enum AchievementType
  {
    Sniper,
    ByAThread,
    IGotThis,
    NaturalSelection,
    TimeInABottle,
    PartOfProblem,
    SurvivorNoob,
    SurvivorNormal,
    SurvivorHard,
    SurvivorHardCore,
    SurvivorRandom,
    CasualNoob,
    CasualNormal,
    CasualHard,
    CasualHardCore,
    Feedback,
    FalseStart,
    Robbed,
  }
}
