/*
 * Fires one timed laser beam from Position with a random color, a random starting orientation and
 * a small random spin. Shoot starts the beam. Update advances the same timing as LaserField (0.01
 * per 50 ms, ending past 0.9) and, while not paused, turns Orientation about the camera's X and Z
 * base vectors. Draw renders the LaserRay mesh with face culling off while the beam is active,
 * then restores the previous rasterizer state.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class ScanBeam
{
    public Vector3 Position;
    public Vector2 Spin;
    public Quaternion Orientation;
    private float LaserProportion;
    private TimeSpan LaserRayTimer;
    private bool Shooting;
    private Color LaserColor;

    public ScanBeam(Vector3 position)
    {
        this.Position = position;
        this.LaserProportion = 0;
        this.LaserRayTimer = TimeSpan.Zero;
        this.Shooting = false;
        this.LaserColor = Color.White;
    }

    public void Shoot()
    {
        LaserColor = Renderer.SecondaryPalette[Renderer.Rng.Next(0, Renderer.SecondaryPalette.Count)];
        // With a speed of 1, each Spin component falls in [0, 1), read as degrees per Update call.
        int spinSpeed = 1;
        LaserProportion = 0;
        LaserRayTimer = TimeSpan.Zero;
        Shooting = true;
        // Components run from -100 to 99. X and Y are used as radian angles about the camera's X
        // and Z base vectors.
        Vector3 randomRotation = new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100));
        Orientation = Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(Renderer.Camera.BaseVectorX, randomRotation.X) * Matrix.CreateFromAxisAngle(Renderer.Camera.BaseVectorZ, randomRotation.Y));
        Spin = new Vector2(spinSpeed * (float)Renderer.Rng.NextDouble(), spinSpeed * (float)Renderer.Rng.NextDouble());
    }

    public void Update(GameTime gameTime, bool paused)
    {
        if (Shooting)
        {
            if (!paused)
            {
                LaserRayTimer += gameTime.ElapsedGameTime;
                // One 50 ms tick at most per call, so the beam lasts roughly 4.5 s of unpaused
                // time.
                if (LaserRayTimer > TimeSpan.FromMilliseconds(50f))
                {
                    LaserRayTimer -= TimeSpan.FromMilliseconds(50f);
                    LaserProportion += 0.01f;
                    if (LaserProportion > 0.9f)
                    {
                        Shooting = false;
                        LaserProportion = 0;
                        // Returning skips the spin on the final tick; Draw then stops because
                        // Shooting is false.
                        return;
                    }
                }
                float spinAngleX = MathHelper.ToRadians(Spin.X);
                float spinAngleZ = MathHelper.ToRadians(Spin.Y);
                Quaternion incrementalRotation = Quaternion.Identity;
                // A zero angle skips the quaternion work for that axis.
                if (spinAngleX != 0)
                {
                    Quaternion.CreateFromAxisAngle(ref Renderer.Camera.BaseVectorX, spinAngleX, out incrementalRotation);
                    // The X spin is concatenated on one side of Orientation and the Z spin on the
                    // other, so swapping these two steps would change the resulting orientation.
                    Quaternion.Concatenate(ref incrementalRotation, ref Orientation, out Orientation);
                }
                if (spinAngleZ != 0)
                {
                    Quaternion.CreateFromAxisAngle(ref Renderer.Camera.BaseVectorZ, spinAngleZ, out incrementalRotation);
                    Quaternion.Concatenate(ref Orientation, ref incrementalRotation, out Orientation);
                }
            }
            Plane laserRayPlane = new Plane(new Vector3(0, 1, 0), 1600);
            laserRayPlane = Plane.Transform(laserRayPlane, Orientation);
            laserRayPlane.Intersects(Renderer.Camera.GetFrustum());
        }
    }

    public void Draw()
    {
        if (Shooting)
        {
            // The current state is kept so it can be restored after the beam is drawn without
            // culling.
            RasterizerState rasterizerState = Renderer.Device.RasterizerState;
            RasterizerState newRasterizerState = new RasterizerState();
            // With culling off, the beam mesh's faces show from both sides.
            newRasterizerState.CullMode = CullMode.None;
            Renderer.Device.RasterizerState = newRasterizerState;
            Effect draw3DEffect = Renderer.Effects[EffectId.SolidColor];
            draw3DEffect.CurrentTechnique = draw3DEffect.Techniques[StringTable.Get(1909440898)];
            draw3DEffect.Parameters[StringTable.Get(1909440914)].SetValue(LaserColor.ToVector4());
            draw3DEffect.Parameters[StringTable.Get(1909441001)].SetValue(0.2f);
            draw3DEffect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
            draw3DEffect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
            Renderer.Device.SetVertexBuffer(MeshCache.MeshesByKind[MeshId.LaserRay].Vertices);
            Renderer.Device.Indices = MeshCache.MeshesByKind[MeshId.LaserRay].Indices;
            // Orientation is applied first, then translation to Position.
            Matrix worldMatrix = Matrix.CreateFromQuaternion(Orientation) * Matrix.CreateTranslation(Position);
            draw3DEffect.Parameters[StringTable.Get(1909440711)].SetValue(worldMatrix);
            foreach (EffectPass pass in draw3DEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                Renderer.Device.DrawIndexedPrimitives
                (
                    PrimitiveType.TriangleList,
                    0,
                    0,
                    MeshCache.MeshesByKind[MeshId.LaserRay].VertexCount,
                    0,
                    MeshCache.MeshesByKind[MeshId.LaserRay].IndexCount / 3
                );
            }
            // Restored before disposing the temporary state, so the device no longer refers to it.
            Renderer.Device.RasterizerState = rasterizerState;
            newRasterizerState.Dispose();
        }
    }
}
