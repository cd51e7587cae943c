public class Fragment
{
}
