/*
 * A stationary gun at one voxel fires at the camera on a timer set by the level's DefenseFireRate.
 * It queues each bullet into the session's entities, and it gives off a particle pulse when
 * destroyed.
 */
using System;
using Microsoft.Xna.Framework;

public class Turret
{
    private VoxelPosition _position;
    private TimeSpan _shootTimer;

    public Turret(VoxelPosition position)
    {
        _position = position;
        _shootTimer = TimeSpan.Zero;
    }

    public void Update(GameTime gameTime)
    {
        _shootTimer += gameTime.ElapsedGameTime;
        TimeSpan rate = TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.DefenseFireRate]);
        // The test is strict: with a rate of 1 s, a timer of exactly 1 s waits one more update.
        if (_shootTimer <= rate) return;
        // Taking off one period keeps the leftover time, and each update fires at most once.
        _shootTimer -= rate;
        Vector3 origin = _position.GetCellCenter();
        Vector3 direction = Renderer.Camera.GetPosition() - origin;
        direction.Normalize();
        SoundPlayer.Play(Sound.NodeShot);
        SessionManager.Current.Entities.QueueAdd(new EnemyBullet(origin, direction, false));
    }

    public void Destroy()
    {
        Renderer.Particles.EmitPulse(_position.GetCellCenter());
    }
}
