public enum MenuScreen
{
}
