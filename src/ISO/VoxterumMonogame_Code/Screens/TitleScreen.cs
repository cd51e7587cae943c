/*
 * Serves as both the title screen and the pause menu. Load starts a title session behind the menu
 * and, for the pause variant, opens the pause menu page. Unload picks the pause or menu track.
 * Update and Draw keep the background world frozen and hidden while the menu shows credits or
 * settings.
 */
using System;

using Microsoft.Xna.Framework;

using Voxterium.Input;

/// <summary>
/// The title screen is the first thing displayed when the game starts up.
/// It is also used as the pause menu.
/// </summary>
public sealed class TitleScreen : GameScreen
{
    public MenuController menu;
    private Hud pointer;
    private bool isPauseMenu;
    private RotatingRing ring;
    private bool isFirstStart;

    public TitleScreen( bool isPauseMenu, bool isFirstStart ) : base( ScreenKind.Menu )
    {
        this.isPauseMenu = isPauseMenu;
        this.isFirstStart = isFirstStart;
    }

    public override void Load()
    {
        ring = new RotatingRing( Player.StartPosition, 6400, 128, 512, 32 );

        SessionManager.Begin( GameMode2.Title, Guid.Empty, isPauseMenu );

        Renderer.Camera.SetTarget( Player.StartPosition );
        Renderer.Camera.SetMode( GameMode.Menu );
        Renderer.Camera.SetDistance( 30f );

        menu = new MenuController( isFirstStart );
        if ( isPauseMenu )
        {
            menu.ShowPauseMenu();
        }

        pointer = new Hud();
        Renderer.ResetScroll();
    }

    public override void Unload()
    {
        if ( isPauseMenu )
        {
            AudioPlayer.Play( Track.Pause );
        }
        else
        {
            AudioPlayer.Play( Track.Menu );
        }

        Renderer.ResetScroll();
        Renderer.RandomizeColors();
    }

    public override void Update( GameTime gameTime, InputState input )
    {
        ring.Update( gameTime );

        // On this screen, the Pause action quits the game.
        if ( input.WasActionKeyPressed( GameAction.Pause ) )
        {
            SceneManager.RequestExit();
        }

        pointer.Update( input );
        menu.Update( gameTime, input );

        // The background session advances only on menu pages other than Credits and Settings.
        if ( menu.currentScreen != MenuScreen.Credits && menu.currentScreen != MenuScreen.Settings )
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

        // Object in scene
        if ( menu.currentScreen != MenuScreen.None && menu.currentScreen != MenuScreen.Credits && menu.currentScreen != MenuScreen.Settings )
        {
            ring.Draw();
            SessionManager.Current.Draw();
        }

        // UI
        if ( menu.currentScreen != MenuScreen.None )
        {
            Renderer.MainSpriteBatch.Begin();
            menu.Draw();
            Renderer.MainSpriteBatch.End();
        }

        if ( SettingsFile.GetGlowEnabled() )
            Renderer.WorldScene.EndCapture();

        Renderer.DisableDepthTest();
    }

    public override void Enter()
    {
        // SceneManager.Render calls this inside the secondary sprite batch, after Draw, so the
        // pointer appears over the menu.
        menu.ReserveFrame();
        pointer.Draw();
    }

    public override void Exit()
    {
    }
}
