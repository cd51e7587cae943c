/*
 * Checks particle lifetimes against primitive counts from the graphics device, frame drawing with
 * glow on and off, and index offsets in block meshes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Voxterium.Modeling;
using Xunit;

[Collection("Game")]
public class RenderTests
{
	private readonly GameFixture fixture;

	public RenderTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	private static int DrawnParticles()
	{
		long before = Renderer.Device.Metrics.PrimitiveCount;
		Renderer.Particles.Draw();
		// Each particle draws two primitives, so half the change in the count is the number drawn.
		return (int)(Renderer.Device.Metrics.PrimitiveCount - before) / 2;
	}

	private static void Advance(double seconds)
	{
		Renderer.Particles.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
	}

	[Fact]
	public void ParticlesAddedAreDrawnUntilTheirDurationEnds()
	{
		fixture.Run(() =>
		{
			SettingsFile.ParticleDensity = ParticleAmount.Normal;
			// Ten seconds first clear any particles left by earlier tests.
			Advance(10);
			Assert.Equal(0, DrawnParticles());
			Renderer.Particles.EmitPulse(Vector3.Zero);
			Advance(0.5);
			// At normal density the pulse shows 31 particles after 0.5 s and none after 1.1 s.
			Assert.Equal(31, DrawnParticles());
			Advance(0.6);
			Assert.Equal(0, DrawnParticles());
		});
	}

	[Fact]
	public void FramesDrawWithGlowCaptureOnAndOff()
	{
		foreach (bool glow in new[] { true, false })
		{
			fixture.Run(() => SettingsFile.SetGlowEnabled(glow));
			fixture.Frames(2);
			// Once a frame ends, no render target may still be bound, with or without glow.
			fixture.Run(() => Assert.Empty(Renderer.Device.GetRenderTargets()));
		}
	}

	[Fact]
	public void FlatQuadAfterACubeIndexesItsOwnVertices()
	{
		List<VertexColor> vertices = new List<VertexColor>();
		List<short> indices = new List<short>();
		short offset = BlockMeshBuilder.AddCubeColored(vertices, indices, 0);
		int cubeIndices = indices.Count;
		offset = BlockMeshBuilder.AddFlatQuadColored(vertices, indices, offset);
		Assert.Equal(vertices.Count, offset);
		// Indices 8 to 15 expect the cube to use vertices 0 to 7 and the quad to point only at its
		// own vertices after them.
		Assert.All(indices.GetRange(cubeIndices, indices.Count - cubeIndices), index => Assert.InRange(index, 8, 15));
	}
}
