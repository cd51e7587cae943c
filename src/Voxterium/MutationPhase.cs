/// <summary>
/// Four mutation phases; Off is zero and so the default value.
/// </summary>
public enum MutationPhase
{
	Off,
	Appearing,
	Holding,
	Fading
}
