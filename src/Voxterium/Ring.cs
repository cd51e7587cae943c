public class Ring
{
}
