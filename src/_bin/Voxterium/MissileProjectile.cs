using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class MissileProjectile : Entity2
{
	private float splitDistance;

	private bool reachedSplitDistance;

	private TimeSpan splitTimer;

	private bool splitArmed;

	private int splitDelayMs;

	public MissileProjectile(Vector3 position, Vector3 direction) : base(EntityKind.Missile, position, direction)
	{
		this.splitDistance = (float)Renderer.Rng.Next((int)Renderer.Camera.bfj(), (int)(Renderer.Camera.bff() * 0.75f));
		this.reachedSplitDistance = false;
		this.splitArmed = false;
		this.splitDelayMs = Renderer.Rng.Next(1500, 6500);
	}

	public override void Draw(int vertexCount, int indexCount)
	{
		Matrix identity = Matrix.Identity;
		identity *= Matrix.CreateScale(Models.jo[EntityKind.Missile].iy);
		identity *= Matrix.CreateFromQuaternion(this.kd);
		identity *= Matrix.CreateTranslation(this.ka);
		Effect effect = Renderer.Effects[EffectId.ColoredModel];
		effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440859)];
		effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.bfh());
		effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.bfd());
		effect.Parameters[StringTable.Get(1909440711)].SetValue(identity);
		effect.Parameters[StringTable.Get(1909440839)].SetValue(Models.jo[EntityKind.Missile].ja.ToVector4());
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
			float yaw = MathHelper.ToRadians(Models.jo[EntityKind.Missile].iz.Y);
			float pitch = MathHelper.ToRadians(Models.jo[EntityKind.Missile].iz.X);
			float roll = MathHelper.ToRadians(Models.jo[EntityKind.Missile].iz.Z);
			Quaternion quaternion = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
			Quaternion.Concatenate(ref quaternion, ref this.kd, out this.kd);
		}
		if (!paused && !this.reachedSplitDistance)
		{
			float speedModifier = SessionManager.Current.bhd().aqw[LevelSetting.ProjectileSpeedModifier] / 100f;
			Vector3 previousPosition = this.ka;
			this.ka += this.kb * (Models.jo[EntityKind.Missile].ix * speedModifier) * elapsed;
			this.kh = Renderer.Overlay.mu(this.ka, previousPosition, elapsed, this.kh);
			float distance = Vector3.Distance(this.ka, Player.arj);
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
			if (this.splitTimer > TimeSpan.FromMilliseconds((double)this.splitDelayMs))
			{
				int fragmentCount = SessionManager.Current.bhd().aqw[LevelSetting.NumberOfMissles] / 2;
				Sound2.hg(SoundEffect.MissileSplit);
				for (int i = 0; i < fragmentCount; i++)
				{
					Vector3 direction = new Vector3((float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100));
					direction.Normalize();
					Fragment2 fragment = new Fragment2(this.ka, direction, false);
					SessionManager.Current.auz.zf(fragment);
				}
				SessionManager.Current.auz.zf(this.jy);
				Renderer.Overlay.mu(this.ka);
			}
		}
		BoundingSphere boundingSphere = new BoundingSphere(this.ka, Models.jo[EntityKind.Missile].iv);
		if (SessionManager.Current.avc(boundingSphere))
		{
			SessionManager.Current.auz.zf(this.jy);
			return;
		}
		if (boundingSphere.Intersects(Renderer.Camera.bez()) && !Renderer.Camera.aev(1, this.ka))
		{
			SessionManager.Current.auz.zf(this.jy);
			Renderer.Overlay.mw(this.ka);
		}
	}
}
