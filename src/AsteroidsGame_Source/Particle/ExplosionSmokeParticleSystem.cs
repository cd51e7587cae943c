using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

sealed class CloudEmitter : ParticleEffect
{
    public CloudEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture25);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 1000;
        parameters.Duration = TimeSpan.FromSeconds(2);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 3.5f;
        parameters.MaxHorizontalVelocity = 10;
        parameters.MinVerticalVelocity = -5.5f;
        parameters.MaxVerticalVelocity = 5.5f;
        parameters.Gravity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Secondary];
        parameters.MinStartSize = -1;
        parameters.MaxStartSize = 1;
        parameters.MinEndSize = 4.5f;
        parameters.MaxEndSize = 5.5f;
        parameters.MinSizeChangeSpeed = 8.5f;
        parameters.MaxSizeChangeSpeed = 10.5f;
        parameters.blendState = BlendState.Additive;
    }
}

sealed class SmokeEmitter : ParticleEffect
{
    public SmokeEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture26);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 1000;
        parameters.Duration = TimeSpan.FromSeconds(2);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 3.5f;
        parameters.MaxHorizontalVelocity = 10;
        parameters.MinVerticalVelocity = -5.5f;
        parameters.MaxVerticalVelocity = 5.5f;
        parameters.Gravity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Secondary];
        parameters.MinStartSize = -1;
        parameters.MaxStartSize = 1;
        parameters.MinEndSize = 4.5f;
        parameters.MaxEndSize = 5.5f;
        parameters.MinSizeChangeSpeed = 8.5f;
        parameters.MaxSizeChangeSpeed = 10.5f;
        parameters.blendState = BlendState.Additive;
    }
}

sealed class DebrisEmitter : ParticleEffect
{
    public DebrisEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture23);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 100;
        parameters.Duration = TimeSpan.FromSeconds(3);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 1f;
        parameters.MaxHorizontalVelocity = 1f;
        parameters.MinVerticalVelocity = 1f;
        parameters.MaxVerticalVelocity = 1f;
        parameters.Gravity = 0;
        parameters.MinColor = Color.Gray;
        parameters.MaxColor = Color.White;
        parameters.MinStartSize = -1;
        parameters.MaxStartSize = 1;
        parameters.MinEndSize = 0.2f;
        parameters.MaxEndSize = 0.5f;
        parameters.MinSizeChangeSpeed = 20.5f;
        parameters.MaxSizeChangeSpeed = 30.5f;
        parameters.blendState = BlendState.Additive;
    }
}

sealed class PinkMistEmitter : ParticleEffect
{

    public PinkMistEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture21);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 8000;
        parameters.Duration = TimeSpan.FromSeconds(.1);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 0.4f;
        parameters.MaxHorizontalVelocity = 0.5f;
        parameters.MinVerticalVelocity = -0.2f;
        parameters.MaxVerticalVelocity = 0.2f;
        parameters.Gravity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Highlight];
        parameters.MaxColor = Color.Pink;
        parameters.MinStartSize = -1;
        parameters.MaxStartSize = 1;
        parameters.MinEndSize = 0.2f;
        parameters.MaxEndSize = 0.3f;
        parameters.MinSizeChangeSpeed = 0.4f;
        parameters.MaxSizeChangeSpeed = 0.5f;
        parameters.blendState = BlendState.Additive;
    }
}

sealed class PurpleMistEmitter : ParticleEffect
{

    public PurpleMistEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture21);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 8000;
        parameters.Duration = TimeSpan.FromSeconds(.1);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 0.4f;
        parameters.MaxHorizontalVelocity = 0.5f;
        parameters.MinVerticalVelocity = -0.2f;
        parameters.MaxVerticalVelocity = 0.2f;
        parameters.Gravity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Color.Purple;
        parameters.MinStartSize = -1;
        parameters.MaxStartSize = 1;
        parameters.MinEndSize = 0.2f;
        parameters.MaxEndSize = 0.3f;
        parameters.MinSizeChangeSpeed = 0.4f;
        parameters.MaxSizeChangeSpeed = 0.5f;
        parameters.blendState = BlendState.Additive;
    }
}

sealed class EmberEmitter : ParticleEffect
{

    public EmberEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture27);
    }

    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 50;
        parameters.Duration = TimeSpan.FromSeconds(1);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 0f;
        parameters.MaxHorizontalVelocity = 0f;
        parameters.MinVerticalVelocity = 0.5f;
        parameters.MaxVerticalVelocity = 1f;
        parameters.Gravity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Warm];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Hot];
        parameters.MinStartSize = 0;
        parameters.MaxStartSize = 0;
        parameters.MinEndSize = 2.2f;
        parameters.MaxEndSize = 2.5f;
        parameters.MinSizeChangeSpeed = 50f;
        parameters.MaxSizeChangeSpeed = 75f;
        parameters.blendState = BlendState.AlphaBlend;
    }
}
