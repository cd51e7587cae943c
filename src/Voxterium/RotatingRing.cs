/*
 * Defines two additive-blended particle effects, an orange spark and a short-lived smoke, by
 * overriding Configure on ParticleEffect and binding a sprite texture to the effect. It also
 * defines a ring that builds one RingMesh at construction and draws it with the shared Basic
 * effect. Update writes elapsed time and field of view into that shared effect and turns the ring
 * by a fixed angle each call. Draw picks techniques and a blended color depending on Reverse, then
 * draws the body, cap and rim buffers in that order.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

internal sealed class OrangeSparkEffect : ParticleEffect
{
    public OrangeSparkEffect()
        : base()
    {
        // Runs after base() so the inherited effect can be used to bind this effect's sprite
        // texture.
        effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture21);
    }

    protected override void Configure(EmitterSettings settings)
    {
        settings.TextureName = StringTable.Get(1909452386);
        // A cap of 1000 live particles, each living for up to one second, with the duration varied
        // by DurationRandomness.
        settings.MaxParticles = 1000;
        settings.Duration = TimeSpan.FromSeconds(1d);

        settings.DurationRandomness = 1f;

        settings.MinHorizontalVelocity = 0.5f;
        settings.MaxHorizontalVelocity = 1f;
        settings.MinVerticalVelocity = -0.5f;
        settings.MaxVerticalVelocity = 0.5f;
        settings.EndVelocity = 0f;

        // Particle colors fall between orange and white.
        settings.MinColor = Color.Orange;
        settings.MaxColor = Color.White;

        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;

        settings.MinStartSize = 1f;

        settings.MaxStartSize = 2f;
        settings.MinEndSize = 2f;

        settings.MaxEndSize = 3f;

        settings.BlendState = BlendState.Additive;
    }
}
internal sealed class SmokeEffect : ParticleEffect
{
    public SmokeEffect()
        : base()
    {
        effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture24);
    }

    protected override void Configure(EmitterSettings settings)
    {
        settings.TextureName = StringTable.Get(1909452386);
        // Smoke allows ten times as many particles as the sparks, but each lives only 200 ms, with
        // the duration varied by DurationRandomness.
        settings.MaxParticles = 10000;
        settings.Duration = TimeSpan.FromMilliseconds(200d);

        settings.DurationRandomness = 1f;

        settings.MinHorizontalVelocity = 0.1f;
        settings.MaxHorizontalVelocity = 0.1f;
        settings.MinVerticalVelocity = -0.1f;
        settings.MaxVerticalVelocity = 0.1f;
        settings.EndVelocity = 0f;

        settings.MinColor = Renderer.Palette[PaletteSlot.IntroColor];
        settings.MaxColor = Color.White;

        settings.MinRotateSpeed = -1f;
        settings.MaxRotateSpeed = 1f;

        // Start sizes (2.5 to 3.5) exceed end sizes (0.5 to 1), so smoke particles shrink over
        // their life.
        settings.MinStartSize = 2.5f;

        settings.MaxStartSize = 3.5f;
        settings.MinEndSize = 0.5f;

        settings.MaxEndSize = 1f;

        settings.BlendState = BlendState.Additive;
    }
}
public sealed class RotatingRing
{
    private RingMesh Mesh;
    private TimeSpan MoveTimer;
    public Vector3 Position;
    private Quaternion Rotation;
    public bool Reverse;

    public RotatingRing(Vector3 position, int width, int step, int minScale, int maxScale)
    {
        this.MoveTimer = TimeSpan.Zero;
        this.Position = position;

        // The integer scales are widened to float for RingMesh. The mesh and its GPU buffers are
        // built once here and reused on every Draw.
        this.Mesh = new RingMesh(width, step, minScale, maxScale);
        this.Rotation = Quaternion.Identity;
    }

    public void Draw()
    {
        // The accumulated rotation is applied before translating to Position.
        Matrix worldMatrix = Matrix.CreateFromQuaternion(Rotation) * Matrix.CreateTranslation(Position);
        Effect effect = Renderer.Effects[EffectId.Basic];
        effect.Parameters[StringTable.Get(1909440711)].SetValue(worldMatrix);
        effect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
        effect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
        // Reverse selects both the technique and which color parameter receives a blend set by
        // Renderer.ColorBlend.
        if (Reverse)
        {
            effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909452273)];
            effect.Parameters[StringTable.Get(1909452257)].SetValue(Color.Lerp(Renderer.BorderColor, Renderer.AccentColor, Renderer.ColorBlend).ToVector4());
        }
        else
        {
            effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909452236)];
            effect.Parameters[StringTable.Get(1909452227)].SetValue(Color.Lerp(Renderer.BackgroundColor, Renderer.TargetColor, Renderer.ColorBlend).ToVector4());
        }
        Renderer.Device.SetVertexBuffer(Mesh.BodyVertices);
        Renderer.Device.Indices = Mesh.BodyIndices;
        // Every pass of the technique is applied and drawn, not just the first.
        foreach (EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, Mesh.BodyVertexCount, 0, Mesh.BodyIndexCount / 3);
        }

        // The caps reuse the body's technique when Reverse is set and switch to a different one
        // otherwise.
        if (Reverse)
        {
            effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909452273)];
        }
        else
        {
            effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909452333)];
        }
        Renderer.Device.SetVertexBuffer(Mesh.CapVertices);
        Renderer.Device.Indices = Mesh.CapIndices;
        foreach (EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, Mesh.CapVertexCount, 0, Mesh.CapIndexCount / 3);
        }

        // The rim uses the same technique whether or not Reverse is set.
        effect.CurrentTechnique = effect.Techniques[StringTable.Get(1909452317)];
        Renderer.Device.SetVertexBuffer(Mesh.RimVertices);
        Renderer.Device.Indices = Mesh.RimIndices;
        foreach (EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, Mesh.RimVertexCount, 0, Mesh.RimIndexCount / 3);
        }
    }

    public void Update(GameTime gameTime)
    {
        MoveTimer += gameTime.ElapsedGameTime;
        // These values are written into the shared Basic effect, so anything else drawn with it
        // afterwards sees them too.
        Renderer.Effects[EffectId.Basic].Parameters[StringTable.Get(1909452300)].SetValue((float)MoveTimer.TotalSeconds);
        Renderer.Effects[EffectId.Basic].Parameters[StringTable.Get(1909452295)].SetValue(Renderer.Camera.GetFov());
        // The angle is applied once per call and not scaled by elapsed time, so the spin rate
        // follows the call rate.
        float spinAngle = MathHelper.ToRadians(Renderer.RingSpinSpeed);
        if (Reverse)
        {
            spinAngle *= -1;
        }
        Quaternion spin = Quaternion.CreateFromYawPitchRoll(0, spinAngle, 0);
        // The per-call spin is combined into Rotation, so the ring keeps turning from where it
        // was.
        Quaternion.Concatenate(ref spin, ref Rotation, out Rotation);
    }
}
