/// <summary>
/// Lists render kinds; First is its only value.
/// </summary>
public enum RenderType
{
    First,
}
