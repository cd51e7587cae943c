public enum LayoutUnit
{
}
