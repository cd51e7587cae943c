public class WorldScene
{
}
