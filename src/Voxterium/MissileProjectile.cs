/*
 * Moves a spinning missile outward with a secondary-stream trail until it is a random
 * splitDistance from the player's start, then stops moving it. From that moment a random delay
 * runs, and when it expires the missile queues NumberOfMissles / 2 bullets in random directions,
 * plays a split sound, spawns a radial burst and queues its own removal. Arena exit and camera
 * contact are checked on every update, even when paused.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class MissileProjectile : Entity
{
	private float splitDistance;

	/// <summary>
	/// Latches true once splitDistance is reached; from then on the missile no longer moves.
	/// </summary>
	private bool reachedSplitDistance;

	private TimeSpan splitTimer;

	private bool splitArmed;

	private int splitDelayMs;

	public MissileProjectile(Vector3 position, Vector3 direction) : base(EntityKind.Missile, position, direction)
	{
		// Random.Next excludes its upper bound and throws if the lower bound is larger; with
		// MinDistance 20 and MaxDistance 100 this picks 20 to 74.
		this.splitDistance = (float)Renderer.Rng.Next((int)Renderer.Camera.MinDistance, (int)(Renderer.Camera.MaxDistance * 0.75f));
		this.reachedSplitDistance = false;
		this.splitArmed = false;
		// Split delay in milliseconds, 1500 to 6499.
		this.splitDelayMs = Renderer.Rng.Next(1500, 6500);
	}

	public override void Draw(int vertexCount, int indexCount)
	{
		Matrix world = Matrix.Identity;
		world *= Matrix.CreateScale(Models.ByKind[EntityKind.Missile].scale);
		world *= Matrix.CreateFromQuaternion(this.orientation);
		world *= Matrix.CreateTranslation(this.position);
		Effect effect = Renderer.Effects[EffectId.Model];
		effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440859)];
		effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
		effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
		effect.Parameters[StringTable.Get(1909440711)].SetValue(world);
		effect.Parameters[StringTable.Get(1909440839)].SetValue(Models.ByKind[EntityKind.Missile].color.ToVector4());
		foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
		{
			effectPass.Apply();
			Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
		}
	}

	public override void Update(GameTime gameTime, bool paused = false)
	{
		float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
		if (!paused)
		{
			float yaw = MathHelper.ToRadians(Models.ByKind[EntityKind.Missile].spin.Y);
			float pitch = MathHelper.ToRadians(Models.ByKind[EntityKind.Missile].spin.X);
			float roll = MathHelper.ToRadians(Models.ByKind[EntityKind.Missile].spin.Z);
			Quaternion quaternion = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
			Quaternion.Concatenate(ref quaternion, ref this.orientation, out this.orientation);
		}
		if (!paused && !this.reachedSplitDistance)
		{
			float speedModifier = SessionManager.Current.GetSettings().Values[LevelSetting.ProjectileSpeedModifier] / 100f;
			Vector3 previousPosition = this.position;
			this.position += this.direction * (Models.ByKind[EntityKind.Missile].speed * speedModifier) * elapsed;
			this.trailLeftover = Renderer.Particles.EmitSecondaryStream(this.position, previousPosition, elapsed, this.trailLeftover);
			float distance = Vector3.Distance(this.position, Player.StartPosition);
			if (distance >= this.splitDistance)
			{
				this.reachedSplitDistance = true;
				this.splitArmed = true;
				this.splitTimer = TimeSpan.Zero;
			}
		}
		if (!paused && this.splitArmed)
		{
			this.splitTimer += gameTime.ElapsedGameTime;
			// The comparison is strict, so with a 2000 ms delay the split happens once more than
			// 2000 ms have accumulated.
			if (this.splitTimer > TimeSpan.FromMilliseconds((double)this.splitDelayMs))
			{
				// Integer division: 5 missiles give 2 fragments and 1 gives none.
				int fragmentCount = SessionManager.Current.GetSettings().Values[LevelSetting.NumberOfMissles] / 2;
				SoundPlayer.Play(Sound.MissileSplit);
				for (int i = 0; i < fragmentCount; i++)
				{
					Vector3 direction = new Vector3((float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100));
					direction.Normalize();
					EnemyBullet fragment = new EnemyBullet(this.position, direction, false);
					SessionManager.Current.Entities.QueueAdd(fragment);
				}
				// There is no return here, so the arena and camera checks below still run in the
				// same update and may queue removal of this id again.
				SessionManager.Current.Entities.QueueRemove(this.entityID);
				Renderer.Particles.SpawnRadialBurst(this.position);
			}
		}
		BoundingSphere boundingSphere = new BoundingSphere(this.position, Models.ByKind[EntityKind.Missile].collidableRange);
		if (SessionManager.Current.IsOutsideArena(boundingSphere))
		{
			SessionManager.Current.Entities.QueueRemove(this.entityID);
			return;
		}
		// The && short-circuits, so ApplyHit runs only on contact; a false result removes the
		// missile with a radial spray, and a true one leaves it alive.
		if (boundingSphere.Intersects(Renderer.Camera.GetBoundingSphere()) && !Renderer.Camera.ApplyHit(1, this.position))
		{
			SessionManager.Current.Entities.QueueRemove(this.entityID);
			Renderer.Particles.SpawnRadialSpray(this.position);
		}
	}
}
