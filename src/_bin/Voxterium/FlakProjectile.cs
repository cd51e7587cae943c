using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class FlakProjectile : Entity2
{
	private float burstDistance;

	public FlakProjectile(Vector3 position, Vector3 direction) : base(EntityKind.Flak, position, direction)
	{
		this.burstDistance = Vector3.Distance(Player.arj, Renderer.Camera.bfc()) * 0.5f;
	}

	public override void Draw(int vertexCount, int indexCount)
	{
		Matrix identity = Matrix.Identity;
		identity *= Matrix.CreateScale(Models.jo[this.jz].iy);
		identity *= Matrix.CreateFromQuaternion(this.kd);
		identity *= Matrix.CreateTranslation(this.ka);
		Effect effect = Renderer.Effects[EffectId.ColoredModel];
		effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440859)];
		effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.bfh());
		effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.bfd());
		effect.Parameters[StringTable.Get(1909440711)].SetValue(identity);
		effect.Parameters[StringTable.Get(1909440839)].SetValue(Models.jo[this.jz].ja.ToVector4());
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
			float yaw = MathHelper.ToRadians(Models.jo[EntityKind.Flak].iz.Y);
			float pitch = MathHelper.ToRadians(Models.jo[EntityKind.Flak].iz.X);
			float roll = MathHelper.ToRadians(Models.jo[EntityKind.Flak].iz.Z);
			Quaternion quaternion = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
			Quaternion.Concatenate(ref quaternion, ref this.kd, out this.kd);
			float speedModifier = SessionManager.Current.bhd().aqw[LevelSetting.ProjectileSpeedModifier] / 100f;
			Vector3 previousPosition = this.ka;
			this.ka += this.kb * (Models.jo[EntityKind.Flak].ix * speedModifier) * elapsed;
			this.kh = Renderer.Overlay.mz(this.ka, previousPosition, elapsed, this.kh);
		}
		BoundingSphere boundingSphere = new BoundingSphere(this.ka, Models.jo[EntityKind.Flak].iv);
		if (SessionManager.Current.avc(boundingSphere))
		{
			SessionManager.Current.auz.zf(this.jy);
			return;
		}
		if (boundingSphere.Intersects(Renderer.Camera.bez()))
		{
			if (!Renderer.Camera.aev(1, this.ka))
			{
				SessionManager.Current.auz.zf(this.jy);
				return;
			}
		}
		else if (!paused)
		{
			float distance = Vector3.Distance(this.ka, Player.arj);
			if (distance >= this.burstDistance)
			{
				int fragmentCount = SessionManager.Current.bhd().aqw[LevelSetting.FlakSplit];
				Sound2.hg(SoundEffect.FlakBurst);
				Renderer.Overlay.mt(this.ka);
				for (int i = 0; i < fragmentCount; i++)
				{
					Vector3 direction = new Vector3((float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100), (float)Renderer.Rng.Next(-100, 100));
					direction.Normalize();
					Fragment2 fragment = new Fragment2(this.ka, direction, true);
					SessionManager.Current.auz.zf(fragment);
				}
				SessionManager.Current.auz.zf(this.jy);
				return;
			}
		}
	}
}
