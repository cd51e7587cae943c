public enum GameMode3
{
  Auto,
  Manual,
  Default,
}
