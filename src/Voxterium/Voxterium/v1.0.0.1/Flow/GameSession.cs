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
    public EntityManager Clock;

    /// <summary>
    /// A percent modifier to be used for leveled campaign
    /// </summary>
    public float Difficulty;
    public MutationTimer Timer;

    /// <summary>
    /// Initializes a new instance of the <see cref="GameSession"/> class.
    /// </summary>
    /// <param name="campaignData">
    /// The level.
    /// </param>
    public GameSession(PlayerProfile campaignData)
    {
        this.level = campaignData;
        this.stats = new RunStatistics(this.level.Controls, this.level.ScoreMode);
        this.Clock = new EntityManager();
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
    public ControlSettings GetLevelSettings()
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
    public VoxelWorld GetCollisions()
    {
        return this.world;
    }

    /// <summary>
    /// Sets the world.
    /// </summary>
    /// <param name="collisions">The world.</param>
    public void SetCollisions(VoxelWorld collisions)
    {
        this.world = collisions;
    }

    /// <summary>
    /// Gets the kind of the level.
    /// </summary>
    public LevelType GetLevelKind()
    {
        return this.level.Difficulty;
    }

    /// <summary>
    /// Gets the play state of the level.
    /// </summary>
    public GameMode3 GetPlayState()
    {
        return this.level.ListStyle;
    }

    public void ResetTimer()
    {
        this.Timer.Resume();
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Restart()
    {
        this.world.Dispose();
        this.GetStats().ResetStats();
        this.ResetCollisions();
    }

    /// <summary>
    /// Rebuilds the world from the level's spawns.
    /// </summary>
    public void ResetCollisions()
    {
        this.world = new VoxelWorld();
        foreach (SettingsRecord spec in this.level.Achievements)
        {
            this.world.SpawnFromSpec(spec);
        }
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    public void Dispose()
    {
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
        this.Clock.UpdateAll(gameTime);
        this.GetStats().Update(gameTime);
        this.world.Update(gameTime);
        if (this.GetLevel().Mode != GameMode2.CasualHard &&
            this.GetLevel().Mode != GameMode2.CasualHardCore &&
            this.GetLevel().Mode != GameMode2.CasualNoob &&
            this.GetLevel().Mode != GameMode2.CasualNormal)
        {
            this.Timer.Update(gameTime);
        }
    }

    public void Finish()
    {
        this.world.Draw();
        this.Clock.DrawAll();
    }

    public void TryStartTimer()
    {
        if (this.GetLevel().Mode != GameMode2.CasualHard &&
            this.GetLevel().Mode != GameMode2.CasualHardCore &&
            this.GetLevel().Mode != GameMode2.CasualNoob &&
            this.GetLevel().Mode != GameMode2.CasualNormal)
        {
            if (MenuManager.CurrentState == AtmosphereState.Running
                || MenuManager.CurrentState == AtmosphereState.DrizzyPause)
            {
                this.Timer.Draw();
            }
        }
    }

    public bool Intersects(BoundingSphere a, BoundingSphere b)
    {
        return this.GetCollisions().CollectPickups(a, b);
    }

    /// <summary>
    /// Determines whether the sphere is not fully inside the view.
    /// </summary>
    /// <param name="sphere">
    /// The sphere.
    /// </param>
    /// <returns>
    /// True or False
    /// </returns>
    public bool IsInsideArena(BoundingSphere sphere)
    {
        return Player.ViewFrustum.Contains(sphere) != ContainmentType.Contains;
    }
}
