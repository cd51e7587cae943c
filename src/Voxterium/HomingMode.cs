/// <summary>
/// Three homing modes, with Normal at zero as the default.
/// </summary>
public enum HomingMode
{
	Normal,
	Fast,
	Heavy
}
