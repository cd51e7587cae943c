/*
 * Settings for a fast red-to-pink spark burst, in the same form as the other emitter classes.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Setup values for the particle systems, duplicate to make a new particle system type
sealed class RedFlareEmitter : ParticleEffect
{
    public RedFlareEmitter()
    {
        effect.Parameters["Texture"].SetValue(Renderer.SpriteTexture20);
    }

    /// <summary>
    /// Particles spread fast, with horizontal speeds of 5–10 and vertical speeds of −8 to 8. They
    /// stay tiny, growing from 0.2–0.5 to 0.5–0.75 within one second.
    /// </summary>
    protected override void Configure(EmitterSettings parameters)
    {
        parameters.TextureName = "explosion";
        parameters.MaxParticles = 1000;
        parameters.Duration = TimeSpan.FromSeconds(1);
        parameters.DurationRandomness = 1;
        parameters.MinHorizontalVelocity = 5;
        parameters.MaxHorizontalVelocity = 10;
        parameters.MinVerticalVelocity = -8;
        parameters.MaxVerticalVelocity = 8;
        parameters.EndVelocity = 0;
        parameters.MinColor = Color.Red;
        parameters.MaxColor = Color.Pink;
        parameters.MinRotateSpeed = -1;
        parameters.MaxRotateSpeed = 1;
        parameters.MinStartSize = 0.2f;
        parameters.MaxStartSize = 0.5f;
        parameters.MinEndSize = 0.5f;
        parameters.MaxEndSize = 0.75f;
        parameters.BlendState = BlendState.Additive;
    }
}
