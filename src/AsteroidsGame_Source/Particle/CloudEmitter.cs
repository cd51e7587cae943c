/*
 * Particle systems that differ only in their settings. Each constructor binds its own sprite
 * texture to the effect's Texture parameter. Each Configure fills EmitterSettings with a particle
 * cap, lifetime, velocity ranges, a color range, rotation and size ranges, and a blend state.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

sealed class CloudEmitter : ParticleEffect
{
    /// <summary>
    /// Binds this emitter's sprite to the effect before any particles are drawn.
    /// </summary>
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
        // Horizontal speed runs from 3.5 to 10 and vertical speed is symmetric around zero, so
        // particles spread to either side as well as up and down.
        parameters.MinHorizontalVelocity = 3.5f;
        parameters.MaxHorizontalVelocity = 10;
        parameters.MinVerticalVelocity = -5.5f;
        parameters.MaxVerticalVelocity = 5.5f;
        parameters.EndVelocity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Secondary];
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 4.5f;
        parameters.MaxStartSize = 5.5f;
        // End sizes of about twice the start sizes make each puff swell over its two-second life.
        parameters.MinEndSize = 8.5f;
        parameters.MaxEndSize = 10.5f;
        // Additive blending adds each particle's color to what is behind it, so overlapping puffs
        // brighten.
        parameters.BlendState = BlendState.Additive;
    }
}

sealed class SmokeEmitter : ParticleEffect
{
    public SmokeEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture26);
    }

    /// <summary>
    /// Every setting matches CloudEmitter, so the two systems differ only in the texture bound in
    /// their constructors.
    /// </summary>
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
        parameters.EndVelocity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Secondary];
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 4.5f;
        parameters.MaxStartSize = 5.5f;
        parameters.MinEndSize = 8.5f;
        parameters.MaxEndSize = 10.5f;
        parameters.BlendState = BlendState.Additive;
    }
}

sealed class DebrisEmitter : ParticleEffect
{
    public DebrisEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture23);
    }

    /// <summary>
    /// Minimum and maximum velocities are equal, so every particle gets the same base speed. The
    /// sizes grow from 0.2–0.5 to 20.5–30.5, a very large expansion over three seconds.
    /// </summary>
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
        parameters.EndVelocity = 0;
        parameters.MinColor = Color.Gray;
        parameters.MaxColor = Color.White;
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 0.2f;
        parameters.MaxStartSize = 0.5f;
        parameters.MinEndSize = 20.5f;
        parameters.MaxEndSize = 30.5f;
        parameters.BlendState = BlendState.Additive;
    }
}

sealed class PinkMistEmitter : ParticleEffect
{

    public PinkMistEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture21);
    }

    /// <summary>
    /// A dense, short burst: up to 8000 small particles that grow only from about 0.2–0.3 to
    /// 0.4–0.5, tinted between the highlight palette color and pink.
    /// </summary>
    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 8000;
        // At a tenth of a second per particle, the high cap allows many particles to be live at
        // once while emission goes on.
        parameters.Duration = TimeSpan.FromSeconds(.1);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 0.4f;
        parameters.MaxHorizontalVelocity = 0.5f;
        parameters.MinVerticalVelocity = -0.2f;
        parameters.MaxVerticalVelocity = 0.2f;
        parameters.EndVelocity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Highlight];
        parameters.MaxColor = Color.Pink;
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 0.2f;
        parameters.MaxStartSize = 0.3f;
        parameters.MinEndSize = 0.4f;
        parameters.MaxEndSize = 0.5f;
        parameters.BlendState = BlendState.Additive;
    }
}

sealed class PurpleMistEmitter : ParticleEffect
{

    public PurpleMistEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture21);
    }

    /// <summary>
    /// The same settings as PinkMistEmitter apart from the color range, which runs from the primary
    /// palette color to purple. Both bind the same texture.
    /// </summary>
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
        parameters.EndVelocity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Primary];
        parameters.MaxColor = Color.Purple;
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 0.2f;
        parameters.MaxStartSize = 0.3f;
        parameters.MinEndSize = 0.4f;
        parameters.MaxEndSize = 0.5f;
        parameters.BlendState = BlendState.Additive;
    }
}

sealed class EmberEmitter : ParticleEffect
{

    public EmberEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture27);
    }

    /// <summary>
    /// Particles rise straight up with no horizontal speed or rotation. They grow from about
    /// 2.2–2.5 to 50–75 over one second, shaded between the warm and hot palette colors.
    /// </summary>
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
        parameters.EndVelocity = 0;
        parameters.MinColor = Renderer.Palette[PaletteSlot.Warm];
        parameters.MaxColor = Renderer.Palette[PaletteSlot.Hot];
        parameters.MinRotateSpeed = 0;
        parameters.MaxRotateSpeed = 0;
        parameters.MinStartSize = 2.2f;
        parameters.MaxStartSize = 2.5f;
        parameters.MinEndSize = 50f;
        parameters.MaxEndSize = 75f;
        // Unlike the other emitters here, which use additive blending, embers are alpha blended,
        // so they cover what is behind them instead of brightening it.
        parameters.BlendState = BlendState.AlphaBlend;
    }
}
