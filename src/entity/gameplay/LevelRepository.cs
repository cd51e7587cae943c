public class LevelRepository
{
}
