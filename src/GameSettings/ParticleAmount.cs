/// <summary>
/// Lists four particle amount levels, valued 0 for None up to 3 for Lots, in order.
/// </summary>
public enum ParticleAmount
{
  None,
  Some,
  Normal,
  Lots,
}
