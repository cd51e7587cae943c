public class Block
{
}
