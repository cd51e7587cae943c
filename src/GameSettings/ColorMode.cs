/// <summary>
/// Two color modes; ColorShift is first and so the zero default.
/// </summary>
public enum ColorMode
{
  ColorShift,
  StaticColor,
}
