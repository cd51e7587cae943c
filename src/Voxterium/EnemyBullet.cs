/*
 * A Hazard shot. Each unpaused update spins it, moves it at the Hazard speed scaled by the level's
 * ProjectileSpeedModifier percentage, and emits either a glow or a secondary trail. Paused or not,
 * it is removed when it leaves the arena, or when it touches the camera sphere and the camera
 * takes the hit. Draw renders the bound mesh with a technique and parameters named through
 * StringTable.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class EnemyBullet : Entity
{
	private bool glowTrail;

	public EnemyBullet(Vector3 position, Vector3 direction, bool glowTrail) : base(EntityKind.Hazard, position, direction)
	{
		this.glowTrail = glowTrail;
	}

	public override void Draw(int vertexCount, int indexCount)
	{
		// Scales first, then rotates, then translates, as in Projectile.
		Matrix world = Matrix.CreateScale(Models.ByKind[this.type].scale) * Matrix.CreateFromQuaternion(this.orientation) * Matrix.CreateTranslation(this.position);
		Effect effect = Renderer.Effects[EffectId.Model];
		effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440859)];
		effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
		effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
		effect.Parameters[StringTable.Get(1909440711)].SetValue(world);
		effect.Parameters[StringTable.Get(1909440839)].SetValue(Models.ByKind[this.type].color.ToVector4());
		foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
		{
			effectPass.Apply();
			Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
		}
	}

	public override void Update(GameTime gameTime, bool paused = false)
	{
		ModelInfo model = Models.ByKind[this.type];
		float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
		if (!paused)
		{
			Quaternion spin = Quaternion.CreateFromYawPitchRoll(MathHelper.ToRadians(model.spin.Y), MathHelper.ToRadians(model.spin.X), MathHelper.ToRadians(model.spin.Z));
			Quaternion.Concatenate(ref spin, ref this.orientation, out this.orientation);
			// The setting is a percentage: 150 turns the Hazard's speed of 15 into 22.5.
			float speedModifier = SessionManager.Current.GetSettings().Values[LevelSetting.ProjectileSpeedModifier] / 100f;
			Vector3 previousPosition = this.position;
			this.position += this.direction * (model.speed * speedModifier) * elapsed;
			if (this.glowTrail)
				this.trailLeftover = Renderer.Particles.EmitGlowStream(this.position, previousPosition, elapsed, this.trailLeftover);
			else
				this.trailLeftover = Renderer.Particles.EmitSecondaryStream(this.position, previousPosition, elapsed, this.trailLeftover);
		}
		// These checks run even while paused, with the bullet standing still.
		BoundingSphere boundingSphere = new BoundingSphere(this.position, model.collidableRange);
		if (SessionManager.Current.IsOutsideArena(boundingSphere))
		{
			SessionManager.Current.Entities.QueueRemove(this.entityID);
		}
		else if (boundingSphere.Intersects(Renderer.Camera.GetBoundingSphere()) && !Renderer.Camera.ApplyHit(1, this.position))
		{
			SessionManager.Current.Entities.QueueRemove(this.entityID);
		}
	}
}
