public class VisibilityGraph
{
}
