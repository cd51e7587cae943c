public enum RenderType
{
    First,
}
