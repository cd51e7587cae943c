/// <summary>
/// HiScores is zero and Time is one, by declaration order.
/// </summary>
public enum ScoreCategory
{
  HiScores,
  Time,
}
