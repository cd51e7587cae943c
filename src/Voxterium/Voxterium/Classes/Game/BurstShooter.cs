/*
 * Fires a burst of enemy bullets from a fixed origin toward the camera. StartBurst arms it and
 * resets the shot count. Each UpdateBurst call adds the frame time and fires one bullet every 200
 * ms until the level's DirectShots setting is reached.
 */
using System;
using Microsoft.Xna.Framework;

public sealed class BurstShooter
{
    public Vector3 Origin;
    private TimeSpan ShootTimer;
    private bool IsBurstEnabled;
    private int ShotCount;

    public BurstShooter(Vector3 origin)
    {
        this.Origin = origin;
        ShootTimer = TimeSpan.Zero;
        IsBurstEnabled = false;
    }

    public void StartBurst()
    {
        IsBurstEnabled = true;
        ShotCount = 0;
    }

    public void UpdateBurst(GameTime gameTime, bool preview)
    {
        if (!IsBurstEnabled) return;
        ShootTimer += gameTime.ElapsedGameTime;

        // At most one bullet fires per call, and subtracting keeps any surplus. For example, a 450
        // ms frame fires once and leaves 250 ms, so the next call fires again at once.
        if (ShootTimer > TimeSpan.FromMilliseconds(200))
        {
            Vector3 direction = Renderer.Camera.GetPosition() - Origin;
            direction.Normalize();
            ShootTimer -= TimeSpan.FromMilliseconds(200);
            EnemyBullet bullet = new EnemyBullet(Origin, direction, false);
            SoundPlayer.Play(Sound.NodeShot);
            SessionManager.Current.Entities.QueueAdd(bullet);
            ShotCount++;

            if (ShotCount >= SessionManager.Current.GetSettings().Values[LevelSetting.DirectShots])
            {
                IsBurstEnabled = false;
            }
        }
    }
}
