public enum GameMode3
{
}
