/*
 * Names seventeen game actions, from the six movement directions through to ScreenShot, in the
 * Voxterium.Input namespace.
 */
namespace Voxterium.Input
{
  public enum GameAction
  {
    MoveForward,
    MoveBackward,
    MoveUp,
    MoveDown,
    MoveLeft,
    MoveRight,
    Push,
    Pop,
    Fire,
    Pause,
    Bloom,
    Music,
    IncreaseSensitivity,
    DecreaseSensitivity,
    SaveSettings,
    Cheat,
    ScreenShot,
  }
}
