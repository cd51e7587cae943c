public enum EntityKind
{
}
