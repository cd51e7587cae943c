public enum HomingMode
{
}
