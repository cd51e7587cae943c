/*
 * Plain settings for a particle emitter: the particle cap, lifetime and its random stretch, and
 * min/max ranges that ParticleEffect samples per particle, plus the blend state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class EmitterSettings
{
	public string TextureName;
	public int MaxParticles;
	public TimeSpan Duration;
	public float DurationRandomness;
	public float MinHorizontalVelocity;
	public float MaxHorizontalVelocity;
	public float MinVerticalVelocity;
	public float MaxVerticalVelocity;
	/// <summary>
	/// The fraction of its starting speed a particle keeps at the end of its life; 1 keeps the
	/// speed constant.
	/// </summary>
	public float EndVelocity;
	public Color MinColor;
	public Color MaxColor;
	public float MinRotateSpeed;
	public float MaxRotateSpeed;
	public float MinStartSize;
	public float MaxStartSize;
	public float MinEndSize;
	public float MaxEndSize;
	public BlendState BlendState;
}
