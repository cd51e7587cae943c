/*
 * A straight-flying projectile that leaves a particle trail chosen by its mode and expires after a
 * fixed number of updates. Life starts at 1 and drops by 0.05 each update, so removal happens at
 * the start of about the 21st update, whatever the frame time. It is also removed when it leaves
 * the arena.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class ShockwaveProjectile : Entity
{
    private float life;
    private HomingMode mode;

    public ShockwaveProjectile(Vector3 initPosition, Vector3 initDirection, HomingMode homingMode)
        : base(EntityKind.Shockwave, initPosition, initDirection)
    {
        orientation = Quaternion.Identity;
        direction.Normalize();
        hasLighting = true;
        mode = homingMode;
        life = 1f;
    }

    /// <summary>
    /// Draws nothing; the trail particles are its only visible output.
    /// </summary>
    public override void Draw(int vertexCount, int indexCount)
    {
    }

    public override void Update(GameTime gameTime, bool paused = false)
    {
        if (life < 0f)
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
            return;
        }

        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

        Vector3 previous = position;
        position += direction * Models.ByKind[type].speed * elapsed;

        // A mode other than Normal, Fast or Heavy moves without emitting a trail.
        if (mode == HomingMode.Normal)
        {
            trailLeftover = Renderer.Particles.EmitSparkStream(position, previous, elapsed, trailLeftover);
        }
        else if (mode == HomingMode.Fast)
        {
            trailLeftover = Renderer.Particles.EmitDustStream(position, previous, elapsed, trailLeftover);
        }
        else if (mode == HomingMode.Heavy)
        {
            trailLeftover = Renderer.Particles.EmitSmokeTrailStream(position, previous, elapsed, trailLeftover);
        }

        BoundingSphere hitSphere = new BoundingSphere(position, Models.ByKind[type].collidableRange);
        if (SessionManager.Current.IsOutsideArena(hitSphere))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
        }

        // The decrement is per call rather than scaled by elapsed, so the lifetime depends on the
        // update rate.
        life -= 0.05f;
    }
}
