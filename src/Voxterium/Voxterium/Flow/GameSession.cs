using System;

using Microsoft.Xna.Framework;

/// <summary>
/// Defines single game instance
/// </summary>
public sealed class GameSession : IDisposable
{
    private VoxelWorld world;
    private PlayerProfile level;
    private RunStatistics stats;
    public EntityManager Entities;

    /// <summary>
    /// A percent modifier to be used for leveled campaign
    /// </summary>
    public float Difficulty;
    public MutationTimer Timer;

    /// <summary>
    /// Initializes a new instance of the <see cref="GameSession"/> class.
    /// </summary>
    /// <param name="level">
    /// The level.
    /// </param>
    public GameSession(PlayerProfile level)
    {
        this.level = level;
        this.stats = new RunStatistics(this.level.Controls, this.level.ScoreMode);
        this.Entities = new EntityManager();
        // The countdown length is read from the controls once, at construction. Later changes to
        // TimeAllowed do not affect this session's timer.
        this.Timer = new MutationTimer(this.level.Controls.Values[LevelSetting.TimeAllowed]);
    }

    /// <summary>
    /// Gets the level.
    /// </summary>
    public PlayerProfile GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// Gets the level settings.
    /// </summary>
    public ControlSettings GetSettings()
    {
        return this.level.Controls;
    }

    /// <summary>
    /// Gets the statistics of the run.
    /// </summary>
    public RunStatistics GetStats()
    {
        return this.stats;
    }

    /// <summary>
    /// Gets the world.
    /// </summary>
    public VoxelWorld GetWorld()
    {
        return this.world;
    }

    /// <summary>
    /// Sets the world.
    /// </summary>
    /// <param name="world">The world.</param>
    public void SetWorld(VoxelWorld world)
    {
        this.world = world;
    }

    /// <summary>
    /// Gets the kind of the level.
    /// </summary>
    public LevelType GetLevelKind()
    {
        return this.level.Difficulty;
    }

    /// <summary>
    /// Gets the fire mode of the level.
    /// </summary>
    public FireMode GetFireMode()
    {
        return this.level.FireMode;
    }

    public void StartTimer()
    {
        this.Timer.Resume();
        // Run statistics start timing together with the mutation timer.
        this.stats.IsTiming = true;
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Restart()
    {
        // The old world is disposed first because ResetWorld replaces it without disposing it.
        this.world.Dispose();
        this.GetStats().ResetStats();
        this.ResetWorld();
    }

    /// <summary>
    /// Rebuilds the world from the level's spawns.
    /// </summary>
    public void ResetWorld()
    {
        // Callers must dispose any existing world before this replaces it.
        this.world = new VoxelWorld();
        foreach (SettingsRecord spec in this.level.SpawnSpecs)
        {
            this.world.SpawnFromSpec(spec);
        }
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    public void Dispose()
    {
        // Either SetWorld or ResetWorld must have run first, because world is otherwise null here.
        this.world.Dispose();
        this.GetStats().ResetStats();
    }

    /// <summary>
    /// Updates the session.
    /// </summary>
    /// <param name="gameTime">
    /// The game time.
    /// </param>
    public void Update(GameTime gameTime)
    {
        this.Entities.UpdateAll(gameTime);
        this.GetStats().Update(gameTime);
        this.world.Update(gameTime);
        // Casual modes never advance the mutation timer. DrawTimer applies the same mode check.
        if (this.GetLevel().Mode != GameMode2.CasualHard &&
            this.GetLevel().Mode != GameMode2.CasualHardCore &&
            this.GetLevel().Mode != GameMode2.CasualNoob &&
            this.GetLevel().Mode != GameMode2.CasualNormal)
        {
            this.Timer.Update(gameTime);
        }
    }

    public void Draw()
    {
        this.world.Draw();
        this.Entities.DrawAll();
    }

    public void DrawResults()
    {
        int y = Renderer.HudTop;
        foreach (string text in this.stats.GetStatisticsLines())
        {
            TextLine line = new TextLine(text);
            line.DrawText(new Point(Renderer.Device.Viewport.Width / 2 - line.MeasureWidth() / 2, y));
            y += line.GetHeight() + BitmapFont.GetSpacing(LayoutUnit.Small) * 4;
        }
    }

    public PowerUpStackManager GetPlayer()
    {
        return Renderer.Camera.PowerUps;
    }

    public RenderType RenderType;

    public void DrawTimer()
    {
        if (this.GetLevel().Mode != GameMode2.CasualHard &&
            this.GetLevel().Mode != GameMode2.CasualHardCore &&
            this.GetLevel().Mode != GameMode2.CasualNoob &&
            this.GetLevel().Mode != GameMode2.CasualNormal)
        {
            // The timer is drawn only while the game is running or in the DrizzyPause state.
            if (MenuManager.CurrentState == AtmosphereState.Running
                || MenuManager.CurrentState == AtmosphereState.DrizzyPause)
            {
                this.Timer.Draw();
            }
        }
    }

    public bool BlastBlocks(BoundingSphere hitSphere, BoundingSphere blastSphere)
    {
        return this.GetWorld().BlastBlocks(hitSphere, blastSphere);
    }

    /// <summary>
    /// Determines whether the sphere is not fully inside the arena.
    /// </summary>
    /// <param name="sphere">
    /// The sphere.
    /// </param>
    /// <returns>
    /// True or False
    /// </returns>
    public bool IsOutsideArena(BoundingSphere sphere)
    {
        // This returns true both for a sphere fully outside the arena and for one that only
        // crosses its boundary.
        return Player.ArenaSphere.Contains(sphere) != ContainmentType.Contains;
    }
}
