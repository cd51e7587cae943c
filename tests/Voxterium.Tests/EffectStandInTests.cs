using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[Collection("Game")]
public class EffectStandInTests
{
	private readonly GameFixture fixture;

	public EffectStandInTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	[Fact]
	public void LoadedEffectDrawsTransformedInItsColour()
	{
		fixture.Run(() =>
		{
			Effect effect = Renderer.Effects[EffectId.SolidColor];
			effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909440898)];
			effect.Parameters[StringTable.Get(1909440914)].SetValue(Color.Lime.ToVector4());
			effect.Parameters[StringTable.Get(1909440711)].SetValue(Matrix.CreateTranslation(0f, 1f, 0f));
			effect.Parameters[StringTable.Get(1909440827)].SetValue(Matrix.Identity);
			effect.Parameters[StringTable.Get(1909440814)].SetValue(Matrix.Identity);
			using (RenderTarget2D target = new RenderTarget2D(Renderer.Device, 4, 4))
			{
				Renderer.Device.SetRenderTarget(target);
				Renderer.Device.Clear(Color.Black);
				Renderer.Device.BlendState = BlendState.Opaque;
				Renderer.Device.DepthStencilState = DepthStencilState.None;
				Renderer.Device.RasterizerState = RasterizerState.CullNone;
				effect.CurrentTechnique.Passes[0].Apply();
				Renderer.Device.DrawUserPrimitives(PrimitiveType.TriangleList, new[] { new VertexPosition(new Vector3(-1f, -1f, 0f)), new VertexPosition(new Vector3(3f, -1f, 0f)), new VertexPosition(new Vector3(-1f, 3f, 0f)) }, 0, 1);
				Renderer.Device.SetRenderTarget(null);
				Color[] pixels = new Color[16];
				target.GetData(pixels);
				Assert.Equal(Color.Lime, pixels[0]);
				Assert.Equal(Color.Black, pixels[15]);
			}
		});
	}
}
