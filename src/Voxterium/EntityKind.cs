/// <summary>
/// Kinds of entities; each one has a row in Models.ByKind.
/// </summary>
public enum EntityKind
{
	Flak,
	Missile,
	PowerUp,
	Shockwave,
	Hazard,
	Trigger,
	Plasma,
	KilobyteShot,
	ThroughputShot,
	RecursionMissile
}
