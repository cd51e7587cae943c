/*
 * A collectible power-up that turns by a fixed step, drifts along its direction and is collected
 * or discarded. Each Update spins it by the model's spin angles and moves it at the model speed
 * scaled by the level's power-up speed setting. It then removes itself if it has left the arena,
 * or, if it touches the camera's pickup sphere, plays its sound, gives the camera 5 of its Kind
 * and removes itself. Draw picks a Noise-effect technique from Kind and tints it with the kind's
 * color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Entity.FriendlyWeapons;

public sealed class PowerUpPickup : Entity
{
    protected Color Tint;

    //Just a quick hack to allow differentiation when collected
    public PowerUpType Kind;
    public PowerUpPickup(Vector3 initPosition, Vector3 initDirection, PowerUpType powerUpType) 
        : base(EntityKind.PowerUp, initPosition, initDirection)
    {
        Kind = powerUpType;
        hasLighting = true;
    }

    /// <summary>
    /// The world matrix scales first, then rotates by the current orientation, then translates to
    /// the position, so the spin turns the model in place.
    /// </summary>
    public override void Draw(int vertexCount, int indexCount)
    {
        Matrix world = Matrix.CreateScale(Models.ByKind[EntityKind.PowerUp].scale) *
            Matrix.CreateFromQuaternion(orientation) * Matrix.CreateTranslation(position);

        Effect effect = Renderer.Effects[EffectId.Noise];
        // A Kind not listed here keeps whatever technique the Noise effect already had, so its
        // look depends on what was drawn before it.
        switch (Kind)
        {
            case PowerUpType.Health:
                effect.CurrentTechnique = effect.Techniques["FullHealth"];
                break;
            case PowerUpType.Recursion:
                effect.CurrentTechnique = effect.Techniques["RecursionRestore"];
                break;
            case PowerUpType.Kilobyte:
                effect.CurrentTechnique = effect.Techniques["MaxCargo"];
                break;
            case PowerUpType.Throughput:
                effect.CurrentTechnique = effect.Techniques["HighSpeed"];
                break;
            case PowerUpType.Semaphore:
                effect.CurrentTechnique = effect.Techniques["RapidLaserFire"];
                break;
            case PowerUpType.Injection:
                effect.CurrentTechnique = effect.Techniques["BoostedLaserDamage"];
                break;
        }

        effect.Parameters["Color"].SetValue(Renderer.GetPowerUpColor(Kind).ToVector4());
        effect.Parameters["View"].SetValue(Renderer.Camera.GetViewMatrix());
        effect.Parameters["Projection"].SetValue(Renderer.Camera.GetProjectionMatrix());
        effect.Parameters["World"].SetValue(world);

        foreach(EffectPass pass in effect.CurrentTechnique.Passes)
        {
            pass.Apply();
            // The mesh is drawn as a triangle list, so the primitive count is the index count
            // divided by 3, once for each pass of the chosen technique.
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vertexCount, 0, indexCount / 3);
        }
    }

    public override void Update(GameTime gameTime, bool paused = false)
    {
        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

        // The model's spin is taken as degrees and applied once per call without scaling by
        // elapsed, so the turn rate follows the update rate rather than real time.
        float yaw = MathHelper.ToRadians(Models.ByKind[EntityKind.PowerUp].spin.Y);
        float pitch = MathHelper.ToRadians(Models.ByKind[EntityKind.PowerUp].spin.X);
        float roll = MathHelper.ToRadians(Models.ByKind[EntityKind.PowerUp].spin.Z);

        Quaternion q = Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll);
        Quaternion.Concatenate(ref q, ref orientation, out orientation);

        // The level setting is read as a percentage: a value of 150 gives 1.5, so the pickup moves
        // at one and a half times the model speed.
        float flightSpeed = SessionManager.Current.GetLevel().Controls.Values[LevelSetting.PowerUpSpeedModifier] / 100f;
        position += direction * (Models.ByKind[EntityKind.PowerUp].speed * flightSpeed) * elapsed;

        BoundingSphere hitSphere = new BoundingSphere(position, Models.ByKind[EntityKind.PowerUp].collidableRange);
        if (SessionManager.Current.IsOutsideArena(hitSphere))
        {
            SessionManager.Current.Entities.QueueRemove(entityID);
            return;
        }

        // Arena exit is tested first and returns early, so a pickup that has left the arena can
        // never be collected in the same update.
        if (hitSphere.Intersects(Renderer.Camera.GetPickupSphere()))
        {
            SoundPlayer.Play(Kind);
            Renderer.Camera.AddPowerUp(Kind, 5);
            SessionManager.Current.Entities.QueueRemove(entityID);
        }
    }


}
