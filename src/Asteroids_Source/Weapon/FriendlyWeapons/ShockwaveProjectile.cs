using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class ShockwaveProjectile : Entity2
{
    private float life;
    private HomingMode mode;

    public ShockwaveProjectile(Vector3 initPosition, Vector3 initDirection, HomingMode pMode)
        : base(EntityKind.Shockwave, initPosition, initDirection)
    {
        orientation = Quaternion.Identity;
        direction.Normalize();
        hasLighting = true;
        mode = pMode;
        life = 1f;
    }

    public override void Draw(int indexCount, int primCount)
    {
    }

    public override void Update(GameTime gameTime, bool onScreen = false)
    {
        if (life < 0f)
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
            return;
        }

        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

        Vector3 previous = position;
        position += direction * Models.ByKind[type].speed * elapsed;

        if (mode == HomingMode.Normal)
        {
            previousPositions = Renderer.Particles.EmitSparkStream(position, previous, elapsed, previousPositions);
        }
        else if (mode == HomingMode.Fast)
        {
            previousPositions = Renderer.Particles.EmitDustStream(position, previous, elapsed, previousPositions);
        }
        else if (mode == HomingMode.Heavy)
        {
            previousPositions = Renderer.Particles.EmitSmokeTrailStream(position, previous, elapsed, previousPositions);
        }

        BoundingSphere bEntity = new BoundingSphere(position, Models.ByKind[type].collidableRange);
        if (SessionManager.Current.CheckEntityCollision(bEntity))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
        }

        life -= 0.05f;
    }
}
