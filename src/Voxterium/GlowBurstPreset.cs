/*
 * Three particle presets that differ only in their values. Each constructor binds its own noise
 * texture to the inherited effect. Configure fills the emitter settings with the texture name,
 * capacity, lifetime, velocity, colour, rotation and size ranges, and additive blending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class GlowBurstPreset : ParticleEffect
{
    public GlowBurstPreset()
    {
        // Base construction finishes before this body runs, and the inherited effect must already
        // expose a noiseTexture parameter at that point.
        effect.Parameters["noiseTexture"].SetValue(Renderer.SpriteTexture21);
    }

    protected override void Configure(EmitterSettings settings)
    {
        settings.TextureName = "Explosion";
        settings.MaxParticles = 5000;
        // A 100 ms lifetime and sizes growing from 0.2–0.3 to 0.4–0.5 keep these particles the
        // briefest and smallest of the three presets.
        settings.Duration = TimeSpan.FromMilliseconds(100);
        settings.DurationRandomness = 1;

        settings.MinHorizontalVelocity = 0.4f;
        settings.MaxHorizontalVelocity = 0.5f;
        settings.MinVerticalVelocity = -0.2f;
        settings.MaxVerticalVelocity = 0.2f;

        settings.EndVelocity = 0;

        settings.MinColor = Renderer.Palette[PaletteSlot.Black];
        settings.MaxColor = Color.Aqua;
        settings.MinRotateSpeed = -1;
        settings.MaxRotateSpeed = 1;

        settings.MinStartSize = .2f;
        settings.MaxStartSize = .3f;
        settings.MinEndSize = .4f;
        settings.MaxEndSize = .5f;

        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class SmokeTrailPreset : ParticleEffect
{
    public SmokeTrailPreset()
    {
        effect.Parameters["noiseTexture"].SetValue(Renderer.SpriteTexture22);
    }

    protected override void Configure(EmitterSettings settings)
    {
        settings.TextureName = "Explosion";
        settings.MaxParticles = 5000;
        settings.Duration = TimeSpan.FromMilliseconds(500);
        settings.DurationRandomness = 1;

        settings.MinHorizontalVelocity = 0.1f;
        settings.MaxHorizontalVelocity = 0.1f;
        settings.MinVerticalVelocity = -0.1f;
        settings.MaxVerticalVelocity = 0.1f;

        settings.EndVelocity = 0;

        settings.MinColor = Renderer.Palette[PaletteSlot.Purple];
        settings.MaxColor = Color.White;
        settings.MinRotateSpeed = -1;
        settings.MaxRotateSpeed = 1;

        // Sizes here are about ten times the glow burst's, starting at 2–2.5 and ending at 4.5–6.5
        // over 500 ms.
        settings.MinStartSize = 2f;
        settings.MaxStartSize = 2.5f;
        settings.MinEndSize = 4.5f;
        settings.MaxEndSize = 6.5f;

        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class SparkBurstPreset : ParticleEffect
{
    public SparkBurstPreset()
    {
        effect.Parameters["noiseTexture"].SetValue(Renderer.SpriteTexture20);
    }

    protected override void Configure(EmitterSettings settings)
    {
        settings.TextureName = "Explosion";
        settings.MaxParticles = 1000;
        settings.Duration = TimeSpan.FromSeconds(1);
        settings.DurationRandomness = 1;

        // These velocity ranges are at least ten times those of the other two presets, while
        // MaxParticles is a fifth of theirs, 1000 against 5000.
        settings.MinHorizontalVelocity = 5;
        settings.MaxHorizontalVelocity = 10;
        settings.MinVerticalVelocity = -8;
        settings.MaxVerticalVelocity = 8;

        settings.EndVelocity = 0;

        settings.MinColor = Color.Yellow;
        settings.MaxColor = Color.Red;
        settings.MinRotateSpeed = -1;
        settings.MaxRotateSpeed = 1;

        settings.MinStartSize = .2f;
        settings.MaxStartSize = .5f;
        settings.MinEndSize = .5f;
        settings.MaxEndSize = .75f;

        settings.BlendState = BlendState.Additive;
    }
}
