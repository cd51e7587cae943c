/// <summary>
/// Eight effect identifiers, from Noise at 0 to Model at 7.
/// </summary>
public enum EffectId
{
	Noise,
	Background,
	Terrain,
	Particle,
	Basic,
	SolidColor,
	Textured,
	Model
}
