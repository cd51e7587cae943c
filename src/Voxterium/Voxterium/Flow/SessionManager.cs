/*
 * Runs the game as a static controller: it holds the running GameSession, an optional stashed
 * session with its camera, and the campaign catalog loaded through the repository. Begin turns a
 * mode into a PlayerProfile with the private StartUpGame overloads; these create the session,
 * build its world and set the camera's first state. Each frame UpdateSession advances the session
 * and spots a cleared level. OnStateChanged moves the camera's state machine on when a state
 * finishes. After results, AdvanceProgression starts the next session as the level's progression
 * rule says, and it brings the total score across for some rules.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Voxterium.Entity.FriendlyWeapons;
using Voxterium.GameSettings;

/// <summary>
/// This is the master controler of all game logic
/// </summary>
public static class SessionManager
{
    /// <summary>
    /// Catalog names passed to LoadCatalog.
    /// </summary>
    private static class CatalogNames
    {
        public const string Missions = "Missions";
    }

    /// <summary>
    /// The session being played; most members dereference it without a null check, so they need
    /// Begin to have run first.
    /// </summary>
    public static GameSession Current;
    /// <summary>
    /// A session kept alive by Begin with stashCurrent set, so that RestoreSession can return to
    /// it.
    /// </summary>
    public static GameSession Previous;
    /// <summary>
    /// The camera that belonged to Previous; Begin puts a fresh camera in its place while the other
    /// game runs.
    /// </summary>
    public static CameraController StashedCamera;
    public static bool IsStashed;
    public static CampaignManager Catalog;
    public static LevelRepository Repository;
    /// <summary>
    /// The mode passed to the latest Begin call.
    /// </summary>
    public static GameMode2 CurrentMode;
    public static PlayScreen PlayScreen;

    /// <summary>
    /// Initializes static members of the <see cref="SessionManager"/> class.
    /// </summary>
    static SessionManager()
    {
        SessionManager.IsStashed = false;
        // Has to exist before the next line, because LoadCatalog reads it.
        SessionManager.Repository = new LevelRepository();

        LoadCatalog(CatalogNames.Missions);
    }

    /// <summary>
    /// Loads the campaigns.
    /// </summary>
    /// <param name="catalogName">The catalog name.</param>
    public static void LoadCatalog(string catalogName)
    {
        // Replaces Catalog with the campaign returned by Repository.LoadCampaign.
        Catalog = Repository.LoadCampaign();
    }

    /// <summary>
    /// Reloads the campaign progress.
    /// </summary>
    public static void ResetCatalog()
    {
        // Reloads completion progress into the current Catalog without replacing it.
        Catalog.LoadProgress();
    }

    /// <summary>
    /// Gets a page of levels.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <returns>The levels of the page.</returns>
    public static List<PlayerProfile> GetLevelsPage(int page)
    {
        return Catalog.GetLevelPage(page);
    }

    /// <summary>
    /// Gets the index of the last page with completed levels.
    /// </summary>
    public static int GetLastCompletedPage()
    {
        return Catalog.GetLastCompletedPage();
    }

    /// <summary>
    /// Returns to the stashed game.
    /// </summary>
    public static void RestoreSession()
    {
        // Needs a stash made by Begin: the running session is disposed, then Previous and its
        // camera become current again, and the camera is resumed.
        Current.Dispose();
        Current = Previous;
        Renderer.Camera = StashedCamera;
        Renderer.Camera.Resume();
        IsStashed = false;
    }

    /// <summary>
    /// Starts up game.
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="levelId">The level to start, or Guid.Empty.</param>
    /// <param name="stashCurrent">Whether the current game is kept to return to.</param>
    public static void Begin(GameMode2 mode, Guid levelId, bool stashCurrent)
    {
        if (Current != null)
        {
            // Stashing keeps the old session alive as Previous and gives it a separate camera;
            // otherwise both the current and the stashed session are disposed.
            if (stashCurrent)
            {
                SessionManager.IsStashed = true;
                Previous = Current;
                StashedCamera = Renderer.Camera;
                Renderer.Camera = new CameraController();
            }
            else
            {
                SessionManager.IsStashed = false;
                Current.Dispose();
                if (Previous != null)
                {
                    Previous.Dispose();
                }
            }
        }
        SessionManager.CurrentMode = mode;
        // A new mode always starts at difficulty 0; only Ramp progression raises it later.
        SessionManager.StartUpGame(mode, 0f, levelId);
    }

    /// <summary>
    /// Processes the campaign.
    /// </summary>
    /// <param name="gameTime">The game time.</param>
    public static void UpdateSession(GameTime gameTime)
    {
        // The session and its world advance only in these four camera states, so they stay frozen
        // while title cards, results or score entry are shown.
        if (Renderer.Camera.State == GameMode.NormalGame ||
            Renderer.Camera.State == GameMode.ShipTransitionEntrance ||
            Renderer.Camera.State == GameMode.DyingReload ||
            Renderer.Camera.State == GameMode.Coupling)
        {
            Current.Update(gameTime);
        }

        // Only Normal levels end this way, when no bytes are left during play. The state leaves
        // NormalGame right away, so the score is calculated once per clear.
        if (Current.GetLevelKind() == LevelType.Normal
            && Current.GetStats().CurrentBytes == 0
            && Renderer.Camera.State == GameMode.NormalGame)
        {
            Renderer.Camera.SetState(GameMode.LevelCleared);
            Current.GetStats().CalculateScore();
        }
    }

    /// <summary>
    /// Moves on from a finished game state.
    /// </summary>
    /// <param name="state">The state that finished.</param>
    public static void OnStateChanged(GameMode state)
    {
        // Each case moves on from the state that just finished: TitleCard leads to the entrance
        // sequence (initialize, song, entrance, play), and LevelCleared leads to ClearingScreen
        // and then ShowingResults.
        switch (state)
        {
            case GameMode.TitleCard:
                Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
                break;
            case GameMode.LevelCleared:
                // Entities are cleared before the clearing screen, so none are left over from the
                // finished level.
                Current.Entities.ClearAll();
                Renderer.Camera.SetState(GameMode.ClearingScreen);
                break;
            case GameMode.ClearingScreen:
                Renderer.Camera.SetState(GameMode.ShowingResults);
                break;
            case GameMode.ShowingResults:
                // Arcade and the four Casual modes stop at high-score entry, and every other mode
                // goes on through AdvanceProgression to the next session.
                if (Current.GetLevel().Mode == GameMode2.Arcade ||
                    Current.GetLevel().Mode == GameMode2.CasualHard ||
                    Current.GetLevel().Mode == GameMode2.CasualNoob ||
                    Current.GetLevel().Mode == GameMode2.CasualNormal ||
                    Current.GetLevel().Mode == GameMode2.CasualHardCore)
                {
                    Renderer.Camera.SetState(GameMode.EnteringHighScore);
                    break;
                }

                AdvanceProgression();
                // StartUpGame inside AdvanceProgression has already set a state; this sets the
                // entrance state again afterwards.
                Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
                break;
            case GameMode.ShipTransitionEntranceInitialize:
                Renderer.Camera.SetState(GameMode.StartingSong);
                break;
            case GameMode.StartingSong:
                Renderer.Camera.SetState(GameMode.ShipTransitionEntrance);
                break;
            case GameMode.ShipTransitionEntrance:
                Renderer.Camera.SetState(GameMode.NormalGame);
                // The timer starts only when play begins, so the entrance sequence does not use up
                // the allowed time.
                Current.StartTimer();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Switches the next campaign.
    /// </summary>
    public static void AdvanceProgression()
    {
        // Read before Dispose because the next session starts with new statistics.
        int score = Current.GetStats().TotalScore;

        switch (Current.GetLevel().LevelAdvance)
        {
            case LevelProgression.Ramp:
                float difficulty = Current.Difficulty;
                // Each Ramp round adds 0.05, so 0.10 becomes 0.15.
                difficulty += 0.05f;
                Current.Dispose();
                SessionManager.StartUpGame(GameMode2.Leveled, difficulty, Guid.Empty);
                // Set after StartUpGame because that call replaces Current with a new session
                // whose Difficulty is unset.
                Current.Difficulty = difficulty;
                Current.GetStats().TotalScore = score;
                break;
            case LevelProgression.Random:
                Current.Dispose();
                SessionManager.StartUpGame(GameMode2.Random, 0f, Guid.Empty);
                Current.GetStats().TotalScore = score;
                break;
            case LevelProgression.NextLevel:
                // A level with no ParentId ends the campaign with the story summary and starts no
                // new session; a ParentId missing from LevelsById leaves the current session as it
                // is.
                if (Current.GetLevel().ParentId == Guid.Empty)
                {
                    SceneManager.ShowStory(Catalog.Summary);
                }
                else if (Catalog.LevelsById.ContainsKey(Current.GetLevel().ParentId))
                {
                    Catalog.MarkLevelCompleted(Current.GetLevel().ParentId);
                    PlayerProfile level = Catalog.LevelsById[Current.GetLevel().ParentId];
                    Current.Dispose();
                    // This path marks the parent level as completed and starts it, without
                    // carrying the score across.
                    SessionManager.StartUpGame(level);
                }
                break;
            case LevelProgression.Static:
                PlayerProfile campaign = Current.GetLevel();
                Current.Dispose();
                // Static restarts the same profile as a new session and keeps the running total.
                StartUpGame(campaign);
                Current.GetStats().TotalScore = score;
                break;
        }

        Renderer.Camera.RefreshMenuState();
    }

    /// <summary>
    /// Retries this instance.
    /// </summary>
    public static void RetryLevel()
    {
        // Keeps the session and its world and only resets the run, then plays the entrance
        // sequence again.
        Current.GetStats().ResetRun();
        Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
        Renderer.Camera.RefreshMenuState();
    }

    /// <summary>
    /// Replays the current level from the start.
    /// </summary>
    public static void ReplayLevel()
    {
        PlayerProfile campaign = Current.GetLevel();
        // Unlike RetryLevel, this builds a new session from the refreshed profile, so the world
        // and score start over.
        campaign.RefreshControls();
        Current.Dispose();
        StartUpGame(campaign);
        Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
        Renderer.Camera.RefreshMenuState();
    }

    /// <summary>
    /// Starts up game.
    /// </summary>
    /// <param name="level">The level.</param>
    private static void StartUpGame(PlayerProfile level)
    {
        Current = new GameSession(level);
        Current.ResetWorld();

        // Title levels run as menu backgrounds, and Normal levels show a title card first when
        // they use a custom title. Any other level type plays with Difficulty.PlayBack.
        if (level.Difficulty == LevelType.Title)
        {
            Current.GetWorld().IsMenuLevel = true;
            Renderer.Camera.IsMenuLevel = true;
            Renderer.Camera.Difficulty = Difficulty.None;
            Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
            Renderer.Camera.RefreshMenuState();
            return;
        }

        if (level.Difficulty == LevelType.Normal)
        {
            Current.GetWorld().IsMenuLevel = false;
            Renderer.Camera.IsMenuLevel = false;
            Renderer.Camera.Difficulty = Difficulty.None;
            if (level.UsesCustomTitle)
            {
                Renderer.Camera.SetState(GameMode.TitleCard);
            }
            else
            {
                Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
            }
            Renderer.Camera.RefreshMenuState();
            return;
        }

        Current.GetWorld().IsMenuLevel = false;
        Renderer.Camera.IsMenuLevel = false;
        Renderer.Camera.Difficulty = Difficulty.PlayBack;
        Renderer.Camera.SetState(GameMode.ShipTransitionEntranceInitialize);
        Renderer.Camera.RefreshMenuState();
    }

    /// <summary>
    /// Builds the level of a mode and starts it.
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="difficulty">The difficulty.</param>
    /// <param name="levelId">The level to start, or Guid.Empty.</param>
    private static void StartUpGame(GameMode2 mode, float difficulty, Guid levelId)
    {
        // A fresh profile holds the defaults for every mode that is not handled by a branch below.
        PlayerProfile level = new PlayerProfile();
        SettingsRecord spawn;

        if (mode == GameMode2.Title)
        {
            level.ParentId = Guid.Empty;
            level.Difficulty = LevelType.Title;
            level.ScoreMode = ScoreCategory.HiScores;
            level.Mode = GameMode2.Title;
            level.Controls.Values[LevelSetting.ReproductionRate] = 350;
            level.Controls.Values[LevelSetting.LasersActive] = 1;
            level.Controls.Values[LevelSetting.LaserRotationSpeed] = 1;
            level.Controls.Values[LevelSetting.NumberOfLasers] = 6;
            level.Controls.Values[LevelSetting.LaserRotationSpeed] = 1;
            level.Controls.Values[LevelSetting.AttackTimer] = 10;
            level.Controls.Values[LevelSetting.NumberOfMissles] = 0;
            level.Controls.Values[LevelSetting.Bonus] = 50;
            level.Controls.Values[LevelSetting.Growth] = 75;
            // Every branch uses the same spawn record except Filming, which differs only in its
            // last argument.
            spawn = new SettingsRecord(1600, 1600, -1600, 1, 1, 1, BlockType.Reproducing, 0, false);
            level.SpawnSpecs.Add(spawn);
        }
        else if (mode == GameMode2.Filming)
        {
            level.ParentId = Guid.Empty;
            level.Difficulty = LevelType.Title;
            level.ScoreMode = ScoreCategory.HiScores;
            level.Mode = GameMode2.Filming;
            // Scales the default controls before the explicit values below overwrite the settings
            // they name.
            level.Controls.ScaleDifficulty(0.9f);
            level.Controls.Values[LevelSetting.ReproductionRate] = 100;
            level.Controls.Values[LevelSetting.Bonus] = 20;
            spawn = new SettingsRecord(1600, 1600, -1600, 1, 1, 1, BlockType.Reproducing, 0, true);
            level.FireMode = FireMode.Default;
            level.SpawnSpecs.Add(spawn);
        }
        else if (mode == GameMode2.Bonus)
        {
            level.ScoreMode = ScoreCategory.HiScores;
            level.Mode = GameMode2.Bonus;
            level.ParentId = Guid.Empty;
            level.Difficulty = LevelType.Normal;
            level.LevelAdvance = LevelProgression.Static;
            level.Controls.ScaleDifficulty(0.9f);
            spawn = new SettingsRecord(1600, 1600, -1600, 1, 1, 1, BlockType.Reproducing, 0, false);
            level.SpawnSpecs.Add(spawn);
        }
        else if (mode == GameMode2.CasualNoob || mode == GameMode2.CasualNormal)
        {
            // casual modes run without enemy weapons and are scored by time
            level.ParentId = Guid.Empty;
            level.LevelAdvance = LevelProgression.Static;
            level.ScoreMode = ScoreCategory.Time;
            level.Mode = mode;
            // CasualNoob scales by 0.35 and CasualNormal by 0.7; every enemy weapon and defense
            // block is then switched off.
            level.Controls.ScaleDifficulty(mode == GameMode2.CasualNoob ? 0.35f : 0.7f);
            level.Controls.Values[LevelSetting.AAGunsActive] = 0;
            level.Controls.Values[LevelSetting.BloomActive] = 0;
            level.Controls.Values[LevelSetting.FlakActive] = 0;
            level.Controls.Values[LevelSetting.Direct] = 0;
            level.Controls.Values[LevelSetting.LasersActive] = 0;
            level.Controls.Values[LevelSetting.MinesActive] = 0;
            level.Controls.Values[LevelSetting.MisslesActive] = 0;
            level.Controls.Values[LevelSetting.TurrentsActive] = 0;
            level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
            level.PowerUps.Add(PowerUpType.Kilobyte);
            level.PowerUps.Add(PowerUpType.Semaphore);
            level.PowerUps.Add(PowerUpType.Recursion);
            level.PowerUps.Add(PowerUpType.Throughput);
            spawn = new SettingsRecord(1600, 1600, -1600, 1, 1, 1, BlockType.Reproducing, 0, false);
            level.SpawnSpecs.Add(spawn);
        }
        else if (mode == GameMode2.SurvivalNoob || mode == GameMode2.SurvivalNormal)
        {
            // survival modes share the power ups and differ in scaling and time
            bool easy = mode == GameMode2.SurvivalNoob;
            level.ScoreMode = ScoreCategory.HiScores;
            level.Mode = mode;
            level.ParentId = Guid.Empty;
            level.LevelAdvance = LevelProgression.Static;
            // SurvivalNoob uses 0.25 and SurvivalNormal 0.5 for both scalings, and they get 30 and
            // 20 as TimeAllowed, which becomes the session timer.
            level.Controls.ScaleDifficulty(easy ? 0.25f : 0.5f);
            level.Controls.ScaleSpawnRate(easy ? 0.25f : 0.5f);
            level.PowerUps.Add(PowerUpType.Health);
            level.PowerUps.Add(PowerUpType.Kilobyte);
            level.PowerUps.Add(PowerUpType.Semaphore);
            level.PowerUps.Add(PowerUpType.Recursion);
            level.PowerUps.Add(PowerUpType.Throughput);
            if (easy)
            {
                level.Controls.Values[LevelSetting.TimeAllowed] = 30;
            }
            else
            {
                level.Controls.Values[LevelSetting.TimeAllowed] = 20;
                level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
                level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
            }
            spawn = new SettingsRecord(1600, 1600, -1600, 1, 1, 1, BlockType.Reproducing, 0, false);
            level.SpawnSpecs.Add(spawn);
        }
        else if (mode == GameMode2.Arcade)
        {
            LoadCatalog(CatalogNames.Missions);
            // The first ordered level is the default; a non-empty levelId selects that level from
            // LevelsById, right after the catalog is reloaded.
            level = Catalog.OrderedLevels[0];
            if (levelId != Guid.Empty)
            {
                level = Catalog.LevelsById[levelId];
            }
        }

        StartUpGame(level);
    }
}
