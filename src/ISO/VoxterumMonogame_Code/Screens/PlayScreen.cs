/*
 * Runs one level. Load begins a session for the given mode and optional save, then builds a
 * minimap from the level's spawn specs. Update handles settings keys and the game-over and pause
 * transitions, and it advances the session only while the camera is not paused. Draw renders the
 * world and HUD according to the camera's state. Exit releases the camera and disposes the
 * session, so the session's lifetime ends with this screen.
 */
using System;

using Microsoft.Xna.Framework;

using Voxterium.Input;

/// <summary>
/// The screen where a level is played.
/// </summary>
public sealed class PlayScreen : GameScreen
{
    private GameMode2 mode;
    private RotatingRing ring;
    private Minimap minimap;
    private Guid saveId;

    public PlayScreen( GameMode2 mode ) : base( ScreenKind.Game )
    {
        this.mode = mode;
        // Guid.Empty means no save is loaded, and StartLevel passes the same value.
        saveId = Guid.Empty;
    }

    public PlayScreen( GameMode2 mode, Guid saveId ) : base( ScreenKind.Game )
    {
        this.mode = mode;
        this.saveId = saveId;
    }

    public override void Load()
    {
        ScoreTableCache.Load();
        SessionManager.PlayScreen = this;

        ring = new RotatingRing( Player.StartPosition, 6400, 128, 512, 32 );

        PrimaryColor = new Color( 0, 0, 0 );

        Renderer.Camera.SetTarget( Player.StartPosition );
        Renderer.ApplyBackgroundSpeed();
        Renderer.RandomizeColors();

        SessionManager.Begin( mode, saveId, false );
        // This must follow Begin, because it reads the level from the session that Begin just
        // started.
        minimap = new Minimap( SessionManager.Current.GetLevel().SpawnSpecs );
    }

    public override void Unload()
    {
        // Camera state None selects the idle track; any other state plays the level track.
        if ( Renderer.Camera.State == GameMode.None )
        {
            AudioPlayer.Play( Track.Idle );
        }
        else
        {
            AudioPlayer.Play( Track.Level );
        }

        Renderer.ApplyBackgroundSpeed();
        Renderer.RandomizeColors();
    }

    public override void Update( GameTime gameTime, InputState input )
    {
        MenuManager.UpdateState( gameTime );
        CameraRig.Update();
        minimap.Update();
        ring.Update( gameTime );

        if ( input.WasActionKeyPressed( GameAction.Cheat ) )
        {
            SessionManager.Current.GetPlayer().Damage = 0;
        }

        if ( input.WasActionKeyPressed( GameAction.SaveSettings ) )
        {
            SettingsFile.Save();
        }

        // IsActionKeyDown is true on every frame the key is held, so sensitivity keeps changing
        // while the key stays down, and the mouse is reset after each change.
        if ( input.IsActionKeyDown( GameAction.DecreaseSensitivity ) )
        {
            SettingsFile.DecreaseMouseSensitivity();
            Renderer.Camera.ResetMouse();
        }

        if ( input.IsActionKeyDown( GameAction.IncreaseSensitivity ) )
        {
            SettingsFile.IncreaseMouseSensitivity();
            Renderer.Camera.ResetMouse();
        }

        if ( input.WasActionKeyPressed( GameAction.Music ) )
        {
            AudioPlayer.ToggleMusic();
            AudioPlayer.Play( Track.Level );
        }

        // Update returns right after leaving, because ResetToTitle disposes this screen's session
        // and the rest of Update must not touch it.
        if ( input.IsFireRequested() && Renderer.Camera.State == GameMode.GameOver )
        {
            SceneManager.ResetToTitle();
            return;
        }

        // Pause is checked as a held key. In game over, it returns to the title instead of opening
        // the pause menu.
        if ( input.IsActionKeyDown( GameAction.Pause ) )
        {
            if ( Renderer.Camera.State == GameMode.GameOver )
            {
                SceneManager.ResetToTitle();
                return;
            }

            SceneManager.PushPauseMenu();
            return;
        }

        // While the camera is paused the session is frozen, but the camera itself still updates.
        if ( !Renderer.Camera.IsPaused() )
        {
            SessionManager.UpdateSession( gameTime );
        }

        Renderer.Camera.Update( gameTime, input );
    }

    public override void Draw()
    {
        Renderer.EnableDepthTest();
        Renderer.UpdateLightDirection( Vector3.Normalize( Renderer.Camera.GetLightDirection() ) );

        if ( SettingsFile.GetGlowEnabled() )
            Renderer.WorldScene.BeginCapture();

        // In state None, no world is drawn, and the HUD pass shows only MenuManager's state.
        if ( Renderer.Camera.State != GameMode.None )
        {
            ring.Draw();
            SessionManager.Current.Draw();
            Renderer.Particles.Draw();
        }

        // showHud is toggled by PageDown in SceneManager.
        if ( SceneManager.showHud )
        {
            Renderer.MainSpriteBatch.Begin();

            if ( Renderer.Camera.State != GameMode.None )
            {
                Renderer.Camera.PowerUps.Draw();
                CameraRig.Draw();
                minimap.Draw();
                SessionManager.Current.DrawTimer();

                if ( Renderer.Camera.State == GameMode.Completed || Renderer.Camera.State == GameMode.Won )
                {
                    SessionManager.Current.DrawResults();
                }
            }

            MenuManager.DrawState();
            Renderer.MainSpriteBatch.End();
        }

        if ( SettingsFile.GetGlowEnabled() )
            Renderer.WorldScene.EndCapture();

        Renderer.DisableDepthTest();
    }

    public override void Enter()
    {
        MenuManager.DrawPointer();
    }

    public override void Exit()
    {
        Renderer.Camera.Release();
        SessionManager.Current.Dispose();
    }
}
