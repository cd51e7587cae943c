using System;
using Microsoft.Xna.Framework;

public sealed class BurstShooter
{
    public Vector3 Origin;
    private TimeSpan ShootTimer;
    private bool IsBurstEnabled;
    private int ShotCount;

    public BurstShooter(Vector3 Origin)
    {
        this.Origin = Origin;
        ShootTimer = TimeSpan.Zero;
        IsBurstEnabled = false;
    }

    public void StartBurst()
    {
        IsBurstEnabled = true;
        ShotCount = 0;
    }

    public void UpdateBurst(GameTime GameTime, bool Preview)
    {
        if (!IsBurstEnabled) return;
        ShootTimer += GameTime.ElapsedGameTime;

        if (ShootTimer > TimeSpan.FromMilliseconds(200))
        {
            Vector3 Dir = Renderer.Camera.GetPosition() - Origin;
            Dir.Normalize();
            ShootTimer -= TimeSpan.FromMilliseconds(200);
            EnemyBullet bullet = new EnemyBullet(Origin, Dir, false);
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
