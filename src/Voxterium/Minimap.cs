public class Minimap
{
}
