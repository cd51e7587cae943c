/*
 * A shot that, on each update, spins by its kind's spin, moves along its normalized direction at
 * the kind's speed and emits a trail. It removes itself after hitting blocks, leaving the arena or
 * colliding with another entity, and only block hits are counted in the session stats. Draw
 * renders the currently bound mesh with the Noise effect's LaserEnergy technique, in the kind's
 * color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class Projectile : Entity
{
    public Projectile(EntityKind modelType, Vector3 initPosition, Vector3 initDirection, Quaternion initOrientation, bool friendly)
        : base(modelType, initPosition, initDirection)
    {
        orientation = initOrientation;
        // Normalizing lets speed alone set the distance covered per second.
        direction.Normalize();
    }

    public override void Update(GameTime gameTime, bool paused = false)
    {
        ModelInfo model = Models.ByKind[type];
        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
        // The spin is stored as (X pitch, Y yaw, Z roll) in degrees and is applied once per
        // update, whatever the elapsed time.
        Quaternion q = Quaternion.CreateFromYawPitchRoll(MathHelper.ToRadians(model.spin.Y), MathHelper.ToRadians(model.spin.X), MathHelper.ToRadians(model.spin.Z));
        Quaternion.Concatenate(ref q, ref orientation, out orientation);

        Vector3 previous = position;
        // Plasma at speed 60 in a 1/60 s frame moves 1 unit.
        position += direction * model.speed * elapsed;
        // The returned value is stored and passed back on the next update, so trail emission
        // carries over between frames.
        trailLeftover = Renderer.Particles.EmitPrimaryStream(position, previous, elapsed, trailLeftover);

        BoundingSphere hitSphere = new BoundingSphere(position, model.collidableRange);
        // For Plasma this radius is 2 × detectionScale, while the hit sphere stays at 0.5.
        BoundingSphere blastSphere = new BoundingSphere(position, model.detectionRange * Models.detectionScale);
        // Blocks are tested first, so a shot that hits them is scored and removed without the
        // arena or entity checks.
        if (SessionManager.Current.BlastBlocks(hitSphere, blastSphere))
        {
            SessionManager.Current.GetStats().RegisterHit();
            SessionManager.Current.Entities.QueueRemove(entityID);
        }
        else if (SessionManager.Current.IsOutsideArena(hitSphere) || SessionManager.Current.Entities.TestCollision(hitSphere, velocity))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
        }
    }

    public override void Draw(int vertexCount, int indexCount)
    {
        // Scales first, then rotates, then translates to the position.
        Matrix world = Matrix.CreateScale(Models.ByKind[type].scale) * Matrix.CreateFromQuaternion(orientation) * Matrix.CreateTranslation(position);
        Effect effect = Renderer.Effects[EffectId.Noise];
        effect.CurrentTechnique = effect.Techniques["LaserEnergy"];
        effect.Parameters["View"].SetValue(Renderer.Camera.GetViewMatrix());
        effect.Parameters["Projection"].SetValue(Renderer.Camera.GetProjectionMatrix());
        effect.Parameters["World"].SetValue(world);
        effect.Parameters["Color"].SetValue(Models.ByKind[type].color.ToVector4());
        foreach (EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            // indexCount / 3 gives the triangle count; 36 indices draw 12 triangles.
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
        }
    }
}
