/*
 * Lists the power-up kinds; None has value 0, so default(PowerUpType) is None.
 */
namespace Voxterium.Entity.FriendlyWeapons
{
  public enum PowerUpType
  {
    None,
    Throughput,
    Recursion,
    Kilobyte,
    Semaphore,
    Health,
    Injection,
  }
}
