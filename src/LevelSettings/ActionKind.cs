public enum ActionKind
{
}
