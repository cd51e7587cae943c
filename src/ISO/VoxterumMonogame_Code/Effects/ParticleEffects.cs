/*
 * Defines five particle presets that differ only in data. Each constructor binds a different
 * Renderer sprite texture to the same shader parameter of the inherited effect. Each Configure
 * override fills the EmitterSettings it receives from the ParticleEffect base. All five share the
 * same texture name, additive blending, zero end velocity, a duration randomness of 1 and a
 * rotation speed range of -1 to 1, so retuning one preset never affects the others. Additive
 * blending makes overlapping particles brighten each other instead of covering one another.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class SmokeCloudEffect : ParticleEffect
{
    public SmokeCloudEffect()
    {
        // The parameter name comes from the string table, and every preset uses the same entry, so
        // the bound texture is the only thing a constructor changes.
        effect.Parameters[ StringTable.Get( 1909452396 ) ].SetValue( Renderer.SpriteTexture20 );
    }

    protected override void Configure( EmitterSettings settings )
    {
        settings.TextureName = StringTable.Get( 1909452386 );
        // A capacity of 100 is the smallest of the five presets and equals DustEffect's; the spark
        // and dust-trail presets allow 5000.
        settings.MaxParticles = 100;
        settings.Duration = TimeSpan.FromSeconds( 1d );
        settings.DurationRandomness = 1f;
        settings.MinHorizontalVelocity = 2f;
        settings.MaxHorizontalVelocity = 5f;
        settings.MinVerticalVelocity = -5f;
        settings.MaxVerticalVelocity = 5f;
        settings.EndVelocity = 0f;
        // Smoke is the only preset whose colour range stays inside the palette, from the Glow slot
        // to the Highlight slot; the other four run up to white.
        settings.MinColor = Renderer.Palette[ PaletteSlot.Glow ];
        settings.MaxColor = Renderer.Palette[ PaletteSlot.Highlight ];
        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;
        settings.MinStartSize = 0.2f;
        settings.MaxStartSize = 0.5f;
        settings.MinEndSize = 0.5f;
        settings.MaxEndSize = 0.75f;
        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class ExplosionEffect : ParticleEffect
{
    public ExplosionEffect()
    {
        effect.Parameters[ StringTable.Get( 1909452396 ) ].SetValue( Renderer.SpriteTexture25 );
    }

    protected override void Configure( EmitterSettings settings )
    {
        settings.TextureName = StringTable.Get( 1909452386 );
        settings.MaxParticles = 500;
        settings.Duration = TimeSpan.FromSeconds( 1d );
        settings.DurationRandomness = 1f;
        settings.MinHorizontalVelocity = 1.5f;
        settings.MaxHorizontalVelocity = 4f;
        settings.MinVerticalVelocity = -1.5f;
        settings.MaxVerticalVelocity = 2f;
        settings.EndVelocity = 0f;
        settings.MinColor = Renderer.Palette[ PaletteSlot.Highlight ];
        settings.MaxColor = Color.White;
        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;
        // Start sizes of 2 to 5 are ten times the smoke preset's 0.2 to 0.5, and they grow to 5 to
        // 7 over a one-second duration.
        settings.MinStartSize = 2f;
        settings.MaxStartSize = 5f;
        settings.MinEndSize = 5f;
        settings.MaxEndSize = 7f;
        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class SparkEffect : ParticleEffect
{
    public SparkEffect()
    {
        effect.Parameters[ StringTable.Get( 1909452396 ) ].SetValue( Renderer.SpriteTexture22 );
    }

    protected override void Configure( EmitterSettings settings )
    {
        settings.TextureName = StringTable.Get( 1909452386 );
        settings.MaxParticles = 5000;
        // A half-second duration, half that of the smoke, explosion and dust presets.
        settings.Duration = TimeSpan.FromMilliseconds( 500d );
        settings.DurationRandomness = 1f;
        // Horizontal speed is fixed at 0.1 and vertical speed spans only -0.1 to 0.1, so sparks
        // barely travel; their visible change comes from growing from 1–2.5 to 3.5–4.5.
        settings.MinHorizontalVelocity = 0.1f;
        settings.MaxHorizontalVelocity = 0.1f;
        settings.MinVerticalVelocity = -0.1f;
        settings.MaxVerticalVelocity = 0.1f;
        settings.EndVelocity = 0f;
        settings.MinColor = Renderer.Palette[ PaletteSlot.Glow ];
        settings.MaxColor = Color.White;
        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;
        settings.MinStartSize = 1f;
        settings.MaxStartSize = 2.5f;
        settings.MinEndSize = 3.5f;
        settings.MaxEndSize = 4.5f;
        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class DustTrailParticles : ParticleEffect
{
    public DustTrailParticles()
    {
        effect.Parameters[ StringTable.Get( 1909452396 ) ].SetValue( Renderer.SpriteTexture21 );
    }

    protected override void Configure( EmitterSettings settings )
    {
        settings.TextureName = StringTable.Get( 1909452386 );
        settings.MaxParticles = 5000;
        settings.Duration = TimeSpan.FromMilliseconds( 500d );
        settings.DurationRandomness = 1f;
        // Sideways speed of 0.4 to 0.5 is faster than the spark preset, and the vertical spread of
        // -0.2 to 0.2 stays narrow.
        settings.MinHorizontalVelocity = 0.4f;
        settings.MaxHorizontalVelocity = 0.5f;
        settings.MinVerticalVelocity = -0.2f;
        settings.MaxVerticalVelocity = 0.2f;
        settings.EndVelocity = 0f;
        settings.MinColor = Renderer.Palette[ PaletteSlot.Highlight ];
        settings.MaxColor = Color.White;
        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;
        settings.MinStartSize = 1f;
        settings.MaxStartSize = 1.5f;
        settings.MinEndSize = 3.5f;
        settings.MaxEndSize = 5.5f;
        settings.BlendState = BlendState.Additive;
    }
}

internal sealed class DustEffect : ParticleEffect
{
    public DustEffect()
    {
        effect.Parameters[ StringTable.Get( 1909452396 ) ].SetValue( Renderer.SpriteTexture23 );
    }

    protected override void Configure( EmitterSettings settings )
    {
        settings.TextureName = StringTable.Get( 1909452386 );
        settings.MaxParticles = 100;
        settings.Duration = TimeSpan.FromSeconds( 1d );
        settings.DurationRandomness = 1f;
        // Minimum and maximum are equal on both axes, so these velocity ranges have no spread.
        settings.MinHorizontalVelocity = 1f;
        settings.MaxHorizontalVelocity = 1f;
        settings.MinVerticalVelocity = 1f;
        settings.MaxVerticalVelocity = 1f;
        settings.EndVelocity = 0f;
        settings.MinColor = Renderer.Palette[ PaletteSlot.Highlight ];
        settings.MaxColor = Color.White;
        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;
        settings.MinStartSize = 0.2f;
        settings.MaxStartSize = 0.5f;
        // End sizes of 20.5 to 30.5 against start sizes of 0.2 to 0.5 give range-end ratios from
        // 41 (20.5 / 0.5) up to 152.5 (30.5 / 0.2), far more growth than any other preset.
        settings.MinEndSize = 20.5f;
        settings.MaxEndSize = 30.5f;
        settings.BlendState = BlendState.Additive;
    }
}
