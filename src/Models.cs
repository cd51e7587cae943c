/*
 * A static tuning table, in which ByKind gives each EntityKind its mesh, draw scale, speed,
 * collision radius, detection radius, spin and color. detectionScale is a shared multiplier that
 * Projectile applies to the detection radius.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

public sealed class ModelInfo
{
	public float collidableRange;
	public float speed;
	public float scale;
	/// <summary>
	/// Degrees added each update about Y (yaw), X (pitch) and Z (roll), not scaled by frame time.
	/// </summary>
	public Vector3 spin;
	public Color color;
	/// <summary>
	/// Radius of Projectile's blast sphere before detectionScale; 0 for kinds without one.
	/// </summary>
	public float detectionRange;
	public MeshId mesh;

	/// <summary>
	/// The argument order differs from the field order: mesh, scale, speed, collidableRange,
	/// detectionRange, spin, color. The table below relies on this order.
	/// </summary>
	public ModelInfo(MeshId mesh, float scale, float speed, float collidableRange, float detectionRange, Vector3 spin, Color color)
	{
		this.mesh = mesh;
		this.scale = scale;
		this.speed = speed;
		this.collidableRange = collidableRange;
		this.detectionRange = detectionRange;
		this.spin = spin;
		this.color = color;
	}
}

public static class Models
{
	public static float detectionScale = 1f;

	/// <summary>
	/// Every EntityKind value has an entry here. For example, Plasma has scale 0.15, speed 60, hit
	/// radius 0.5 and detection radius 2.
	/// </summary>
	public static Dictionary<EntityKind, ModelInfo> ByKind = new Dictionary<EntityKind, ModelInfo>
	{
		{ EntityKind.Flak, new ModelInfo(MeshId.World, 0.5f, 20f, 0.5f, 0f, new Vector3(3, 2, 1), Color.Orange) },
		{ EntityKind.Missile, new ModelInfo(MeshId.Missile, 0.6f, 12f, 0.6f, 0f, new Vector3(0, 0, 5), Color.Red) },
		{ EntityKind.PowerUp, new ModelInfo(MeshId.ProtectOrb, 0.6f, 10f, 1f, 0f, new Vector3(2, 3, 0), Color.White) },
		{ EntityKind.Shockwave, new ModelInfo(MeshId.World, 0.1f, 15f, 0.3f, 0f, Vector3.Zero, Color.White) },
		{ EntityKind.Hazard, new ModelInfo(MeshId.SemaphoreDrone, 0.3f, 15f, 0.3f, 0f, new Vector3(5, 5, 5), Color.HotPink) },
		{ EntityKind.Trigger, new ModelInfo(MeshId.World, 1f, 0f, 1f, 0f, Vector3.Zero, Color.White) },
		{ EntityKind.Plasma, new ModelInfo(MeshId.Player, 0.15f, 60f, 0.5f, 2f, Vector3.Zero, Color.Cyan) },
		{ EntityKind.KilobyteShot, new ModelInfo(MeshId.Player, 0.25f, 40f, 0.6f, 4f, Vector3.Zero, Color.Yellow) },
		{ EntityKind.ThroughputShot, new ModelInfo(MeshId.Player, 0.1f, 75f, 0.75f, 1.5f, Vector3.Zero, Color.Red) },
		{ EntityKind.RecursionMissile, new ModelInfo(MeshId.Player, 0.2f, 40f, 0.5f, 2.5f, new Vector3(0, 0, 10), Color.MediumPurple) }
	};
}
