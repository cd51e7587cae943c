public class ControlSettings
{
}
