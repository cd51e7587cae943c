public class Turret
{
}
