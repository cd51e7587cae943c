public class EmitterSettings
{
}
