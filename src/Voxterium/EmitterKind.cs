public enum EmitterKind
{
}
