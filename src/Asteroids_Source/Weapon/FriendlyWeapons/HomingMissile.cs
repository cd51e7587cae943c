/*
 * A missile that flies in three stages and can split. It first travels along its launch direction.
 * Once it is more than HomingRadius from launch, it turns onto the camera direction and resets its
 * origin. After SplitDistance more it splits once: generations 1 and 2 queue four children of the
 * next generation, and generation 3 only plays the split sound and beam. Each update checks block
 * blasts, arena exit and entity collision first, and any of them queues removal. Draw lightens the
 * color as the generation rises.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class HomingMissile : Entity
{
    private Vector3 original;
    private Vector3 travelDirection;
    private Vector3 camDirection;
    private Quaternion camOrientation;
    private bool canStray;
    private bool hasStrayed;

    private int generation; 

    public float HomingRadius = 10f;
    public float SplitDistance = 40f;

    /// <summary>
    /// The base is given a zero direction; the real direction is then set from launchDirection and
    /// normalized. The orientation is copied from the camera.
    /// </summary>
    public HomingMissile(EntityKind modelType, Vector3 initPosition, Vector3 launchDirection, Vector3 camDir, Quaternion camOrientation, int generation): base(modelType, initPosition, Vector3.Zero)
    {
        orientation = camOrientation;
        this.camOrientation = camOrientation;

        original = initPosition;

        travelDirection = launchDirection;
        this.generation = generation;
        camDirection = camDir;
        direction = travelDirection;
        canStray = true;
        hasStrayed = false;
        direction.Normalize();

        hasLighting = true;
    }

    public override void Update(GameTime gameTime, bool paused = false)
    {
        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

        float yaw = MathHelper.ToRadians(Models.ByKind[type].spin.Y);
        float pitch = MathHelper.ToRadians(Models.ByKind[type].spin.X);
        float roll = MathHelper.ToRadians(Models.ByKind[type].spin.Z);

        Quaternion q = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
        Quaternion.Concatenate(ref q, ref orientation, out orientation);

        Vector3 previous = position;
        position += direction * Models.ByKind[type].speed * elapsed;

        // Once the missile is farther from the player's start point than on the previous frame,
        // movingAway latches true and is never cleared here.
        if (!movingAway && Vector3.Distance(Player.StartPosition, previous) < Vector3.Distance(Player.StartPosition, position))
        {
            movingAway = true;
        }

        // The emitter returns the unused part of the trail spacing, and it is carried into the
        // next frame's call.
        trailLeftover = Renderer.Particles.EmitPrimaryStream(position, previous, elapsed, trailLeftover);
        
        BoundingSphere hitSphere = new BoundingSphere(position, Models.ByKind[type].collidableRange);
        BoundingSphere blastSphere = new BoundingSphere(position, Models.ByKind[type].detectionRange * Models.detectionScale);
        
        // Only the first matching branch runs, so on a frame where removal is queued, the turning
        // and split checks are skipped.
        if (SessionManager.Current.BlastBlocks(hitSphere, blastSphere))
        {
            SessionManager.Current.GetStats().RegisterHit();
            SessionManager.Current.Entities.QueueRemove(entityID);
        } else if (SessionManager.Current.IsOutsideArena(hitSphere))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
            
        }else if (SessionManager.Current.Entities.TestCollision(hitSphere, velocity))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
        }
        else if (canStray)
        {
            // After the turn the origin moves to the turn point, so SplitDistance is measured from
            // there rather than from launch.
            if (Vector3.Distance(position, original) > HomingRadius)
            {
                canStray = false;
                direction = camDirection;
                original = position;
            }
        }
        else if (!hasStrayed && Vector3.Distance(position, original) > SplitDistance)
        {
            Split(elapsed);
        }
    }

    private void Split(float elapsed)
    {
        // TransformNormal ignores translation, so only the camera rotation in this matrix shapes
        // the children's directions.
        Matrix transform = Matrix.CreateFromQuaternion(camOrientation) * Matrix.CreateTranslation(position);
        hasStrayed = true;
        SoundPlayer.Play(Sound.MissileSplit);
        Renderer.Particles.EmitBeam(position, direction * Models.ByKind[type].speed * elapsed);

        if (generation == 1 || generation == 2)
        {
            // The children fly along (±spread, ±1, −5) in camera space, forward and fanned out.
            // Generation 1 fans wider (spread 2) than generation 2 (spread 1). One generation-1
            // missile can lead to 4 generation-2 and 16 generation-3 missiles, each counted as a
            // shot.
            float spread = generation == 1 ? 2f : 1f;
            SpawnChild(transform, -spread, -1f);
            SpawnChild(transform, spread, -1f);
            SpawnChild(transform, -spread, 1f);
            SpawnChild(transform, spread, 1f);
        }
    }

    private void SpawnChild(Matrix transform, float x, float y)
    {
        Vector3 childDirection = Vector3.TransformNormal(new Vector3(x, y, -5f), transform);
        childDirection.Normalize();
        // Children start with canStray true, so each flies HomingRadius along its fan direction,
        // then turns onto the same camera direction.
        SessionManager.Current.Entities.QueueAdd(new HomingMissile(type, position, childDirection, camDirection, camOrientation, generation + 1));
        SessionManager.Current.GetStats().RegisterShot();
    }

    public override void Draw(int vertexCount, int indexCount)
    {
        Matrix world = Matrix.CreateScale(Models.ByKind[type].scale)
             * Matrix.CreateFromQuaternion(orientation) * Matrix.CreateTranslation(position);

        Effect effect = Renderer.Effects[EffectId.Noise];

        effect.CurrentTechnique = effect.Techniques["LaserEnergy"];
        effect.Parameters["View"].SetValue(Renderer.Camera.GetViewMatrix());
        effect.Parameters["Projection"].SetValue(Renderer.Camera.GetProjectionMatrix());
        effect.Parameters["World"].SetValue(world);

        // Generation 2 is 25% and generation 3 is 50% of the way from the model color to white.
        // Any other generation leaves the effect's Color as it was.
        if (generation == 1)
        {
            effect.Parameters["Color"].SetValue(Models.ByKind[type].color.ToVector4());
        }
        else if (generation == 2)
        {
            effect.Parameters["Color"].SetValue(Color.Lerp(Models.ByKind[type].color, Color.White, 0.25f).ToVector4());
        }
        else if (generation == 3)
        {
            effect.Parameters["Color"].SetValue(Color.Lerp(Models.ByKind[type].color, Color.White, 0.5f).ToVector4());
        }

        foreach (EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
        }
    }
}
