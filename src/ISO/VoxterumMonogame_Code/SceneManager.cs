/*
 * Owns the active screen and drives it each frame. Tick refreshes input, updates the renderer and
 * audio, then updates the screen. Render clears to the screen's PrimaryColor, draws the screen,
 * and then calls its Enter inside the secondary sprite batch along with the optional status
 * overlay. Each switch that creates a screen calls Load and then, right away, Unload; in the shown
 * screens, Unload starts the music. The pause menu keeps the interrupted screen and menu state so
 * PopPauseMenu can restore them.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Holds the current screen and runs its update and draw loop.
/// </summary>
public static class SceneManager
{
    public static GameScreen CurrentScene;
    /// <summary>
    /// The screen saved by PushPauseMenu, ShowCredits or ShowStory. PopPauseMenu returns to it, and
    /// ResetToTitle exits it.
    /// </summary>
    private static GameScreen previousScene;
    private static MainGame game;
    private static InputState input;
    private static AtmosphereState savedState;
    public static bool showHud;
    private static bool showStatus;

    public static InputState GetInput()
    {
        return input;
    }

    public static void Start( MainGame mainGame )
    {
        game = mainGame;
        input = new InputState();
        showStatus = false;
        showHud = true;
        CurrentScene = new TitleScreen( false, true );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void SetClearColor( Color color )
    {
        CurrentScene.PrimaryColor = color;
        // The colour is stored on the screen for Render's Clear and is also passed to the
        // background effect as a Vector4.
        Renderer.Effects[ EffectId.Background ].Parameters[ StringTable.Get( 1909444472 ) ].SetValue( color.ToVector4() );
    }

    public static void Tick( GameTime gameTime )
    {
        // Input is refreshed first, so every WasKeyPressed check this frame, including the
        // screen's own checks, sees the same key states.
        input.UpdateStates();

        if ( input.WasKeyPressed( Keys.PageUp ) )
        {
            showStatus = !showStatus;
        }

        if ( input.WasKeyPressed( Keys.PageDown ) )
        {
            showHud = !showHud;
        }

        Renderer.Update( gameTime, input );
        SoundPlayer.Update();
        AudioPlayer.Update();
        CurrentScene.Update( gameTime, input );
    }

    public static void Render( GameTime gameTime )
    {
        Profiler.Sample( gameTime );

        // Erase the screen.
        Renderer.Device.Clear( CurrentScene.PrimaryColor );

        CurrentScene.Draw();

        Renderer.SecondarySpriteBatch.Begin();
        // Enter runs every frame inside this batch, and screens use it to draw overlays such as
        // the pointer.
        CurrentScene.Enter();
        if ( showStatus )
        {
            StatusOverlay.DrawStatus();
        }
        Renderer.SecondarySpriteBatch.End();
    }

    public static void PushPauseMenu()
    {
        previousScene = CurrentScene;
        // The menu state is saved here so PopPauseMenu can write it back when the pause menu
        // closes.
        savedState = MenuManager.CurrentState;
        CurrentScene = new TitleScreen( true, false );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void ResetToTitle()
    {
        // Both the saved screen and the current screen are exited, so a level interrupted by the
        // pause menu also releases its camera and session.
        if ( previousScene != null )
        {
            previousScene.Exit();
        }
        if ( CurrentScene != null )
        {
            CurrentScene.Exit();
        }
        CurrentScene = new TitleScreen( false, false );
        CurrentScene.Load();
        CurrentScene.Unload();
        Renderer.Camera.SetMode( GameMode.Menu );
    }

    public static void PopPauseMenu()
    {
        CurrentScene.Exit();
        CurrentScene = previousScene;
        MenuManager.CurrentState = savedState;
        // Unload on the restored screen reruns its post-load step; for a PlayScreen, that restarts
        // the level or idle music.
        CurrentScene.Unload();
    }

    public static void ShowCredits()
    {
        previousScene = CurrentScene;
        CurrentScene = new MainMenuScreen( false, false );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void ShowStory( string text )
    {
        previousScene = CurrentScene;
        CurrentScene = new GameplayScreen( text );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void StartLevel( GameMode2 mode )
    {
        CurrentScene.Exit();
        CurrentScene = new PlayScreen( mode, Guid.Empty );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void StartLevelFromSave( GameMode2 mode, Guid saveId )
    {
        CurrentScene.Exit();
        CurrentScene = new PlayScreen( mode, saveId );
        CurrentScene.Load();
        CurrentScene.Unload();
    }

    public static void RequestExit()
    {
        game.ExitRequested = true;
    }
}
