public class Hud
{
}
