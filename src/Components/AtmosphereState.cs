public enum AtmosphereState
{
}
