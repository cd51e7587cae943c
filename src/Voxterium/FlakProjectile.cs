/*
 * Moves a spinning flak shell along its direction on each unpaused update and leaves a glow trail
 * behind it. On every update, paused or not, it queues its own removal once its bounding sphere
 * leaves the arena, or when it touches the camera and ApplyHit returns false. Otherwise, once it
 * is at least burstDistance from the player's start, it plays a sound, emits a pulse, queues
 * FlakSplit bullets in random directions and queues its own removal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class FlakProjectile : Entity
{
	private float burstDistance;

	public FlakProjectile(Vector3 position, Vector3 direction) : base(EntityKind.Flak, position, direction)
	{
		// Fixed at construction as half the distance from Player.StartPosition to the camera; a
		// camera 80 units away gives a burst at 40.
		this.burstDistance = Vector3.Distance(Player.StartPosition, Renderer.Camera.GetPosition()) * 0.5f;
	}

	public override void Draw(int vertexCount, int indexCount)
	{
		// XNA multiplies row vectors, so this applies scale first, then rotation, then
		// translation.
		Matrix world = Matrix.Identity;
		world *= Matrix.CreateScale(Models.ByKind[this.type].scale);
		world *= Matrix.CreateFromQuaternion(this.orientation);
		world *= Matrix.CreateTranslation(this.position);
		Effect effect = Renderer.Effects[EffectId.Model];
		effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440859)];
		effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
		effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
		effect.Parameters[StringTable.Get(1909440711)].SetValue(world);
		effect.Parameters[StringTable.Get(1909440839)].SetValue(Models.ByKind[this.type].color.ToVector4());
		foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
		{
			effectPass.Apply();
			// Draws from the currently bound buffers, which the caller must have set; it draws
			// indexCount / 3 triangles, so 36 indices give 12.
			Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
		}
	}

	public override void Update(GameTime gameTime, bool paused = false)
	{
		float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
		if (!paused)
		{
			float yaw = MathHelper.ToRadians(Models.ByKind[EntityKind.Flak].spin.Y);
			float pitch = MathHelper.ToRadians(Models.ByKind[EntityKind.Flak].spin.X);
			float roll = MathHelper.ToRadians(Models.ByKind[EntityKind.Flak].spin.Z);
			Quaternion quaternion = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
			Quaternion.Concatenate(ref quaternion, ref this.orientation, out this.orientation);
			// The setting is a percentage, so 150 makes the shell fly at 1.5 times the model
			// speed.
			float speedModifier = SessionManager.Current.GetSettings().Values[LevelSetting.ProjectileSpeedModifier] / 100f;
			Vector3 previousPosition = this.position;
			this.position += this.direction * (Models.ByKind[EntityKind.Flak].speed * speedModifier) * elapsed;
			// The returned remainder is stored and handed back on the next update.
			this.trailLeftover = Renderer.Particles.EmitGlowStream(this.position, previousPosition, elapsed, this.trailLeftover);
		}
		BoundingSphere boundingSphere = new BoundingSphere(this.position, Models.ByKind[EntityKind.Flak].collidableRange);
		if (SessionManager.Current.IsOutsideArena(boundingSphere))
		{
			SessionManager.Current.Entities.QueueRemove(this.entityID);
			return;
		}
		// The burst check sits in the else branch, so a shell touching the camera never bursts; it
		// is removed only when ApplyHit returns false.
		if (boundingSphere.Intersects(Renderer.Camera.GetBoundingSphere()))
		{
			if (!Renderer.Camera.ApplyHit(1, this.position))
			{
				SessionManager.Current.Entities.QueueRemove(this.entityID);
				return;
			}
		}
		else if (!paused)
		{
			float distance = Vector3.Distance(this.position, Player.StartPosition);
			if (distance >= this.burstDistance)
			{
				int fragmentCount = SessionManager.Current.GetSettings().Values[LevelSetting.FlakSplit];
				SoundPlayer.Play(Sound.FlakBurst);
				Renderer.Particles.EmitPulse(this.position);
				for (int i = 0; i < fragmentCount; i++)
				{
					// Each axis is drawn from -100 to 99 and the vector is normalised, giving a
					// random unit direction.
					Vector3 direction = new Vector3((float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100));
					direction.Normalize();
					EnemyBullet fragment = new EnemyBullet(this.position, direction, true);
					SessionManager.Current.Entities.QueueAdd(fragment);
				}
				SessionManager.Current.Entities.QueueRemove(this.entityID);
				return;
			}
		}
	}
}
