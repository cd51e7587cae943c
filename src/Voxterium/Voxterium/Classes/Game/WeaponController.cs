/*
 * Chooses and fires the enemy's attack patterns at a given origin, reading counts and on/off
 * switches from the current session's level settings. Beam and Nova state (the scan beams and
 * laser field) and the burst shooter live here between calls, so Update must run every frame to
 * advance them, and DrawLasers and DrawBeams draw them. All other kinds either queue projectiles
 * into the session's entities or emit particles, and they leave nothing behind here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

public class WeaponController
{
    /// <summary>
    /// Only these kinds take part in random firing, each switched on by its own level setting;
    /// Pulse has no entry and fires only when named in the Fire overload that takes a kind.
    /// </summary>
    private static readonly Dictionary<ActionKind, LevelSetting> Switches = new Dictionary<ActionKind, LevelSetting>
    {
        { ActionKind.Beam, LevelSetting.AAGunsActive }, { ActionKind.Nova, LevelSetting.LasersActive },
        { ActionKind.Bomb, LevelSetting.FlakActive }, { ActionKind.Burst, LevelSetting.Direct },
        { ActionKind.Spread, LevelSetting.BloomActive }, { ActionKind.Missile, LevelSetting.MisslesActive },
        { ActionKind.Mine, LevelSetting.MinesActive }
    };

    private LaserField _lasers = new LaserField(Vector3.Zero);
    private List<ScanBeam> _beams = new List<ScanBeam>();
    private BurstShooter _burst = new BurstShooter(Vector3.Zero);

    private List<ActionKind> GetActiveKinds()
    {
        List<ActionKind> kinds = new List<ActionKind>();
        foreach (KeyValuePair<ActionKind, LevelSetting> kv in Switches)
        {
            // A kind counts only when its setting is exactly 1; any other value leaves it out.
            if (SessionManager.Current.GetSettings().Values[kv.Value] == 1) kinds.Add(kv.Key);
        }
        return kinds;
    }

    public int CountActiveKinds()
    {
        return GetActiveKinds().Count;
    }

    public void Update(GameTime gameTime, bool paused)
    {
        _lasers.Update(gameTime, paused);
        foreach (ScanBeam beam in _beams) beam.Update(gameTime, paused);
        _burst.UpdateBurst(gameTime, paused);
    }

    public void Fire(bool preview, Vector3 origin)
    {
        List<ActionKind> kinds = GetActiveKinds();
        // Picks evenly among the enabled kinds and needs at least one of them: with three enabled,
        // the index comes from Next(0, 3), so it is 0, 1 or 2.
        Fire(kinds[Renderer.Rng.Next(0, kinds.Count)], preview, origin);
    }

    public void Fire(ActionKind kind, bool preview, Vector3 origin)
    {
        ControlSettings settings = SessionManager.Current.GetSettings();
        // Preview fires only the two kinds whose state this controller draws, Beam and Nova; every
        // other kind returns at once.
        if (preview && kind != ActionKind.Beam && kind != ActionKind.Nova) return;
        switch (kind)
        {
            case ActionKind.Beam:
                // Clearing first makes index i the beam that was just added, and each call
                // replaces the earlier volley.
                _beams.Clear();
                for (int i = 0; i < settings.Values[LevelSetting.NumberOfAAGuns]; i++)
                {
                    _beams.Add(new ScanBeam(origin));
                    _beams[i].Shoot();
                }
                break;
            case ActionKind.Nova:
                _lasers.Position = origin;
                _lasers.Spawn(settings.Values[LevelSetting.NumberOfLasers]);
                break;
            case ActionKind.Burst:
                // This only starts the burst; the shots come out over later Update calls.
                _burst.Origin = origin;
                _burst.StartBurst();
                break;
            case ActionKind.Pulse:
                Renderer.Particles.SpawnRadialBurst(origin);
                break;
            case ActionKind.Bomb:
                for (int i = 0; i < settings.Values[LevelSetting.NumberOfFlak]; i++)
                    SessionManager.Current.Entities.QueueAdd(new FlakProjectile(origin, Aim(origin, 0.2f)));
                break;
            case ActionKind.Missile:
                for (int i = 0; i < settings.Values[LevelSetting.NumberOfMissles]; i++)
                    SessionManager.Current.Entities.QueueAdd(new MissileProjectile(origin, Aim(origin, 1f)));
                break;
            case ActionKind.Spread:
                for (int i = 0; i < settings.Values[LevelSetting.BloomBullets]; i++)
                    SessionManager.Current.Entities.QueueAdd(new EnemyBullet(origin, Aim(origin, 2f), false));
                break;
            case ActionKind.Mine:
                for (int i = 0; i < settings.Values[LevelSetting.NumberOfMines]; i++)
                    SessionManager.Current.Entities.QueueAdd(new EnemyBullet(origin, Aim(origin, 0.1f), true));
                break;
        }
    }

    private Vector3 Aim(Vector3 origin, float spread)
    {
        Vector3 direction = Renderer.Camera.GetPosition() - origin;
        direction.Normalize();
        // Each component of the offset is a whole number from −100 to 99 scaled by spread/100, so
        // a spread of 0.2 moves each axis of the unit direction by up to about 0.2 before it is
        // normalized again.
        direction += new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100)) * (spread / 100f);
        direction.Normalize();
        return direction;
    }

    public void DrawLasers()
    {
        _lasers.Draw();
    }

    public void DrawBeams()
    {
        foreach (ScanBeam beam in _beams) beam.Draw();
    }
}
