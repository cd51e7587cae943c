public enum ScreenKind
{
}
