/*
 * Runs a timed volley of rotating aims (PlayerAim) around one fixed position and draws each one as
 * a cube in a single randomly chosen color. Spawn resets the timer, picks the color and builds the
 * aims from the current level settings. While the volley lasts, Update advances the timer, lets
 * each aim update itself with this field, then removes the ids gathered in ExpiredIds during those
 * calls. Draw renders only while shooting. All the aims share the field's Position as their
 * translation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class LaserField
{
    public Vector3 Position;
    private Dictionary<int, PlayerAim> Lasers;
    /// <summary>
    /// Cleared at the start of each shooting Update, and emptied from Lasers after all aims have
    /// been updated. Removing the ids inside the foreach over the dictionary would throw.
    /// </summary>
    public List<int> ExpiredIds;
    private List<Ray> LaserRays;
    private float LaserProportion;
    private TimeSpan LaserRayTimer;
    private bool Shooting;
    private Color ArrayColor;

    public LaserField(Vector3 position)
    {
        this.Lasers = new Dictionary<int, PlayerAim>();
        this.ExpiredIds = new List<int>();
        this.Position = position;
        this.LaserRays = new List<Ray>();
        this.LaserProportion = 0;
        this.LaserRayTimer = TimeSpan.Zero;
        this.Shooting = false;
        this.ArrayColor = Color.White;
    }

    public void Spawn(int number)
    {
        Lasers.Clear();
        // Random.Next treats its upper bound as exclusive, so any palette index can be chosen.
        ArrayColor = Renderer.SecondaryPalette[Renderer.Rng.Next(0, Renderer.SecondaryPalette.Count)];
        int numberOfLasers = SessionManager.Current.GetSettings().Values[LevelSetting.NumberOfLasers];
        int laserRotationSpeed = SessionManager.Current.GetSettings().Values[LevelSetting.LaserRotationSpeed];
        LaserProportion = 0;
        LaserRayTimer = TimeSpan.Zero;
        Shooting = true;
        for (int i = 0; i < numberOfLasers; i++)
        {
            // Each component is an integer from -100 to 99. The X and Y values are used directly
            // as radian angles about the camera's X and Z base vectors.
            Vector3 randomRotation = new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100));
            Quaternion laserRotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(Renderer.Camera.BaseVectorX, randomRotation.X) * Matrix.CreateFromAxisAngle(Renderer.Camera.BaseVectorZ, randomRotation.Y));
            // Each component is laserRotationSpeed scaled by a random fraction in [0, 1).
            Vector2 laserRotationSpeedVector = new Vector2(laserRotationSpeed * (float)Renderer.Rng.NextDouble(), laserRotationSpeed * (float)Renderer.Rng.NextDouble());
            // Keys are 0 to numberOfLasers - 1. This works because the dictionary was cleared
            // above, and Add would throw on a repeated key.
            Lasers.Add(i, new PlayerAim(i, Position, laserRotationSpeedVector, laserRotation));
        }

    }

    public void Update(GameTime gameTime, bool paused)
    {
        if (Shooting)
        {
            ExpiredIds.Clear();
            if (!paused)
            {
                LaserRayTimer += gameTime.ElapsedGameTime;
                // At most one 50 ms tick is consumed per call, so a long frame leaves a backlog
                // that later frames use up one tick at a time. Each tick adds 0.01, so the volley
                // ends after about 91 ticks, or roughly 4.5 s of unpaused time.
                if (LaserRayTimer > TimeSpan.FromMilliseconds(50f))
                {
                    LaserRayTimer -= TimeSpan.FromMilliseconds(50f);
                    LaserProportion += 0.01f;
                    if (LaserProportion > 0.9f)
                    {
                        Shooting = false;
                        LaserProportion = 0;
                        // Returning here skips the aim updates on the final tick and leaves Lasers
                        // populated. Draw stops rendering them because Shooting is now false.
                        return;
                    }
                }
            }
            // Aims are still updated while paused; they receive the paused flag and the timer
            // above stays frozen.
            foreach (KeyValuePair<int, PlayerAim> pair in Lasers)
            {
                pair.Value.UpdateAim(this, paused);
            }
            foreach (int i in ExpiredIds)
            {
                Lasers.Remove(i);
            }
        }
    }

    public void Draw()
    {
        if (Shooting && Lasers.Count > 0)
        {
            Effect draw3DEffect = Renderer.Effects[EffectId.SolidColor];
            // The technique, color, view and projection are set once per draw call. Only the world
            // matrix changes per laser inside the loop.
            draw3DEffect.CurrentTechnique = draw3DEffect.Techniques[StringTable.Get(1909440928)];
            draw3DEffect.Parameters[StringTable.Get(1909440914)].SetValue(ArrayColor.ToVector4());
            draw3DEffect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
            draw3DEffect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());
            Renderer.Device.SetVertexBuffer(MeshCache.MeshesByKind[MeshId.Cube].Vertices);
            Renderer.Device.Indices = MeshCache.MeshesByKind[MeshId.Cube].Indices;
            Matrix worldMatrix;
            foreach (KeyValuePair<int, PlayerAim> pair in Lasers)
            {
                // Each aim's orientation is applied first, then translation to the field's
                // Position.
                worldMatrix = Matrix.CreateFromQuaternion(pair.Value.Orientation) * Matrix.CreateTranslation(Position);
                draw3DEffect.Parameters[StringTable.Get(1909440711)].SetValue(worldMatrix);
                // Only the technique's first pass is applied.
                EffectPass pass = draw3DEffect.CurrentTechnique.Passes[0];
                pass.Apply();
                Renderer.Device.DrawIndexedPrimitives
                (
                    PrimitiveType.TriangleList,
                    0,
                    0,
                    MeshCache.MeshesByKind[MeshId.Cube].VertexCount,
                    0,
                    MeshCache.MeshesByKind[MeshId.Cube].IndexCount / 3
                );
            }
        }
    }
}
