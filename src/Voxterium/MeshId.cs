/// <summary>
/// Mesh identifiers, one of which Models.ByKind picks for each entity kind.
/// </summary>
public enum MeshId
{
	TextureCubeUnscaled,
	TextureCube,
	TextureCubeAlt,
	ColorCube,
	ColorCubeAlt,
	ColorCubeUnscaled,
	ColorQuad,
	Cube,
	LaserRay,
	Missile,
	World,
	SemaphoreDrone,
	ProtectOrb,
	Player
}
