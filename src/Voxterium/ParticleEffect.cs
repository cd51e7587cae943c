/*
 * A CPU-side billboard particle system. Subclasses fill EmitterSettings in Configure. AddParticle
 * samples per-particle values from those ranges, and Update advances the clock and drops particles
 * older than Duration. Draw builds a camera-facing quad for each particle and draws them with a
 * clone of the shared particle effect. Positions are never stepped; Draw works out each particle's
 * place from its start position, velocity and age.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public abstract class ParticleEffect : IDisposable
{
	private struct Particle
	{
		public Vector3 Position;
		public Vector3 Velocity;
		public Color Color;
		public float StartTime;
		public float AgeScale;
		public float RotateSpeed;
		public float StartSize;
		public float EndSize;
	}

	protected Effect effect;
	private EmitterSettings settings = new EmitterSettings();
	private List<Particle> particles = new List<Particle>();
	private VertexPositionColor[] vertices = new VertexPositionColor[0];
	private int[] indices = new int[0];
	private float currentTime;

	protected ParticleEffect()
	{
		// Configure runs from the base constructor, before any subclass constructor body, so
		// overrides can only rely on state that is ready by then.
		Configure(settings);
		// Cloning gives each instance its own parameters, so SetCamera here leaves other emitters
		// untouched; Dispose frees the clone.
		effect = Renderer.Effects[EffectId.Particle].Clone();
	}

	protected virtual void Configure(EmitterSettings settings)
	{
	}

	public void Update(GameTime gameTime)
	{
		currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
		float duration = (float)settings.Duration.TotalSeconds;
		// Removal uses the unscaled age, so a particle with AgeScale above 1 reaches normalized
		// age 1 earlier and stays there at zero alpha until it is removed.
		particles.RemoveAll(p => currentTime - p.StartTime >= duration);
	}

	public void SetCamera()
	{
		effect.Parameters["View"].SetValue(Renderer.Camera.GetViewMatrix());
		effect.Parameters["Projection"].SetValue(Renderer.Camera.GetProjectionMatrix());
		effect.Parameters["World"].SetValue(Matrix.Identity);
	}

	public void AddParticles(int count, Vector3 position, Vector3 velocity)
	{
		for (int i = 0; i < count; i++)
		{
			AddParticle(position, velocity);
		}
	}

	public void AddParticle(Vector3 position, Vector3 velocity)
	{
		// When full, new particles are dropped rather than replacing old ones.
		if (particles.Count >= settings.MaxParticles)
		{
			return;
		}
		Random rng = Renderer.Rng;
		// Horizontal speed goes in a random X–Z direction, and vertical speed is added to Y
		// separately.
		float horizontal = MathHelper.Lerp(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity, (float)rng.NextDouble());
		double angle = rng.NextDouble() * MathHelper.TwoPi;
		velocity.X += horizontal * (float)Math.Cos(angle);
		velocity.Z += horizontal * (float)Math.Sin(angle);
		velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity, settings.MaxVerticalVelocity, (float)rng.NextDouble());
		Particle particle = new Particle();
		particle.Position = position;
		particle.Velocity = velocity;
		particle.Color = Color.Lerp(settings.MinColor, settings.MaxColor, (float)rng.NextDouble());
		particle.StartTime = currentTime;
		// Lies in [1, 1 + DurationRandomness) and speeds up ageing; with randomness 1 a particle
		// ages up to twice as fast.
		particle.AgeScale = 1f + (float)rng.NextDouble() * settings.DurationRandomness;
		particle.RotateSpeed = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, (float)rng.NextDouble());
		particle.StartSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, (float)rng.NextDouble());
		particle.EndSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, (float)rng.NextDouble());
		particles.Add(particle);
	}

	public void SetMinColor(Color color)
	{
		settings.MinColor = color;
	}

	public void Draw()
	{
		if (particles.Count == 0)
		{
			return;
		}
		SetCamera();
		Matrix view = Renderer.Camera.GetViewMatrix();
		// The first two columns of the view matrix are the camera's right and up axes in world
		// space, which keeps the quads facing the camera.
		Vector3 right = new Vector3(view.M11, view.M21, view.M31);
		Vector3 up = new Vector3(view.M12, view.M22, view.M32);
		float duration = (float)settings.Duration.TotalSeconds;
		// The buffers only ever grow, holding 4 vertices and 6 indices per particle.
		if (vertices.Length < particles.Count * 4)
		{
			vertices = new VertexPositionColor[particles.Count * 4];
			indices = new int[particles.Count * 6];
		}
		// Two triangles per quad, from corners 0-2-1 and 0-3-2.
		int[] corners = { 0, 2, 1, 0, 3, 2 };
		for (int i = 0; i < particles.Count; i++)
		{
			Particle p = particles[i];
			float age = (currentTime - p.StartTime) * p.AgeScale;
			float normalizedAge = MathHelper.Clamp(age / duration, 0f, 1f);
			float speed = p.Velocity.Length();
			// The distance covered while speed eases linearly from v to v × EndVelocity is v·t +
			// (v·E − v)·t²/2 in normalized time, times duration. With v = 10, E = 0, duration 2
			// and t = 1, that gives (10 − 5) × 2 = 10 units.
			float travelled = (speed * normalizedAge + (speed * settings.EndVelocity - speed) * normalizedAge * normalizedAge / 2f) * duration;
			// A stationary particle skips the division by zero.
			Vector3 center = p.Position + (speed > 0f ? p.Velocity / speed * travelled : Vector3.Zero);
			// Halved because the axes extend both ways from the centre.
			float size = MathHelper.Lerp(p.StartSize, p.EndSize, normalizedAge) / 2f;
			float rotation = p.RotateSpeed * age;
			Vector3 axisX = (right * (float)Math.Cos(rotation) + up * (float)Math.Sin(rotation)) * size;
			Vector3 axisY = (up * (float)Math.Cos(rotation) - right * (float)Math.Sin(rotation)) * size;
			Color color = p.Color;
			// The curve t(1 − t)² × 6.7 is 0 at birth and at the end, and peaks near t = 1/3 at
			// about 6.7 × 4/27 ≈ 0.99 of the base alpha.
			color.A = (byte)(p.Color.A * normalizedAge * (1f - normalizedAge) * (1f - normalizedAge) * 6.7f);
			vertices[i * 4] = new VertexPositionColor(center - axisX - axisY, color);
			vertices[i * 4 + 1] = new VertexPositionColor(center + axisX - axisY, color);
			vertices[i * 4 + 2] = new VertexPositionColor(center + axisX + axisY, color);
			vertices[i * 4 + 3] = new VertexPositionColor(center - axisX + axisY, color);
			for (int c = 0; c < 6; c++)
			{
				indices[i * 6 + c] = i * 4 + corners[c];
			}
		}
		GraphicsDevice device = Renderer.Device;
		// The device's blend and depth states are saved here and restored after drawing. DepthRead
		// tests depth without writing it.
		BlendState blendState = device.BlendState;
		DepthStencilState depthState = device.DepthStencilState;
		device.BlendState = settings.BlendState;
		device.DepthStencilState = DepthStencilState.DepthRead;
		foreach (EffectPass pass in effect.CurrentTechnique.Passes)
		{
			pass.Apply();
			// Two triangles per particle.
			device.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertices, 0, particles.Count * 4, indices, 0, particles.Count * 2);
		}
		device.BlendState = blendState;
		device.DepthStencilState = depthState;
	}

	public void Dispose()
	{
		effect.Dispose();
	}
}
