/*
 * Plays a click-driven intro sequence. Load starts a filming session, aims the camera and builds a
 * logo, two title panels and eight text pages ahead of time. Update then walks an integer step
 * from 0 to 12, moving one step per secondary mouse click. At each step Update ticks exactly the
 * elements that Draw renders for that step, so the two switches must be edited together. Some
 * transitions call Drop on the outgoing elements, which stay visible for one more step. Digit keys
 * toggle the ring, text and world layers, and restart the session.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Voxterium.Input;

/// <summary>
/// This screen shows the intro pages, one after the other, on each mouse click.
/// </summary>
public sealed class IntroScreen : GameScreen
{
    /// <summary>
    /// Layer toggles read by Draw. Text starts visible, while the ring and world objects start
    /// hidden; the first click turns the ring on.
    /// </summary>
    private bool displayRing;
    private bool displayObjects;
    private bool displayText;

    private List<Section> sections;

    /// <summary>
    /// Position in the click-driven sequence: 0 shows no text, and 12 is the final step with no
    /// further click handling.
    /// </summary>
    private int currentSceneStep;

    private RotatingRing ring;

    private PlacedGrid topPanel;
    private PlacedGrid bottomPanel;
    private PlacedGrid logo;

    public IntroScreen( bool loadCustomMusic, bool resumeMusic )
        : base( ScreenKind.Intro )
    {
        displayRing = false;
        displayObjects = false;
        displayText = true;
    }

    public override void Load()
    {
        currentSceneStep = 0;

        // Starting a session here ensures SessionManager.Current exists for the restart key and
        // for drawing world objects.
        SessionManager.Begin( GameMode2.Filming, Guid.Empty, false );

        // Start camera
        Renderer.Camera.SetTarget( Player.StartPosition );
        Renderer.Camera.SetMode( GameMode.Intro );
        Renderer.ApplyBackgroundSpeed();

        sections = new List<Section>();

        ring = new RotatingRing( Player.StartPosition, 6400, 128, 512, 32 );

        Rectangle screen = new Rectangle( 0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height );
        // Pixel height of one text line: the Large cell height multiplied by the active locale's
        // glyph height.
        int lineHeight = LocaleLoader.TextureCache[ LayoutUnit.Large ].Height * LocaleLoader.ActiveLocale.Glyphs.GlyphHeight;
        int spacing = 20;
        // Top y for a block of n lines centred vertically: half the screen height minus half of (n
        // line heights plus n-1 gaps). With a 720-pixel screen, 40-pixel lines and 20-pixel
        // spacing, twoLinesTop = 360 - (80 + 20) / 2 = 310 and threeLinesTop = 360 - (120 + 40) /
        // 2 = 280.
        int oneLineTop = screen.Height / 2 - lineHeight / 2;
        int twoLinesTop = screen.Height / 2 - ( lineHeight * 2 + spacing ) / 2;
        int threeLinesTop = screen.Height / 2 - ( lineHeight * 3 + spacing * 2 ) / 2;
        int fourLinesTop = screen.Height / 2 - ( lineHeight * 4 + spacing * 3 ) / 2;
        int fiveLinesTop = screen.Height / 2 - ( lineHeight * 5 + spacing * 4 ) / 2;

        // Setup Logo
        logo = new PlacedGrid( new Point( screen.Width / 2 - LocaleLoader.TextureCache[ LayoutUnit.Large ].Width * Renderer.LogoTexture.Width / 2,
                                          screen.Height / 2 - LocaleLoader.TextureCache[ LayoutUnit.Large ].Height * Renderer.LogoTexture.Height / 2 ),
                               Renderer.LogoTexture, LayoutUnit.Large );

        // Panel heights use the MidLeftSlot cell height, while the panel x positions below use the
        // Large cell width.
        int topHeight = LocaleLoader.TextureCache[ Renderer.MidLeftSlot ].Height * Renderer.PresentsTexture.Height;
        int bottomHeight = LocaleLoader.TextureCache[ Renderer.MidLeftSlot ].Height * Renderer.TitleTexture.Height;

        // The top panel's y centres the whole stack: top panel, PanelPadding and bottom panel.
        topPanel = new PlacedGrid( new Point( screen.Width / 2 - LocaleLoader.TextureCache[ LayoutUnit.Large ].Width * Renderer.PresentsTexture.Width / 2,
                                              screen.Height / 2 - ( topHeight + bottomHeight + Renderer.PanelPadding ) / 2 ),
                                   Renderer.PresentsTexture, LayoutUnit.Large );
        // The bottom panel's right edge lines up with the top panel's right edge, and it sits
        // PanelPadding below it. It must be built after topPanel because it reads that panel's
        // position and size.
        bottomPanel = new PlacedGrid( new Point( topPanel.Position.X + topPanel.GetWidth() - Renderer.TitleTexture.Width * LocaleLoader.TextureCache[ LayoutUnit.Large ].Width,
                                                 topPanel.GetHeight() + topPanel.Position.Y + Renderer.PanelPadding ),
                                      Renderer.TitleTexture, LayoutUnit.Large );

        // Pages
        CreateSection( screen, oneLineTop, spacing, 1909443968 );
        // The order of these calls fixes the indices used by Update and Draw: steps 2 to 7 show
        // sections 0 to 5, and steps 10 to 12 show sections 6 and 7.
        CreateSection( screen, twoLinesTop, spacing, 1909444091, 1909444070 );
        // Only this three-line page is flagged with pendingReveal; DropElements resets the flag to
        // false.
        CreateSection( screen, threeLinesTop, spacing, 1909444048, 1909444041, 1909444156 ).pendingReveal = true;
        CreateSection( screen, fiveLinesTop, spacing, 1909444150, 1909444109, 1909444204, 1909444170, 1909444264 );
        CreateSection( screen, threeLinesTop, spacing, 1909444224, 1909444329, 1909444313 );
        CreateSection( screen, twoLinesTop, spacing, 1909444011, 1909444298 );
        // An id that appears twice produces two separate labels with the same text.
        CreateSection( screen, fiveLinesTop, spacing, 1909444402, 1909441058, 1909444382, 1909441058, 1909444368 );
        CreateSection( screen, fourLinesTop, spacing, 1909443802, 1909443782, 1909441058, 1909443890 );
    }

    /// <summary>
    /// Builds one page from string ids, stacks its labels top-down and appends it to sections. It
    /// returns the page so the caller can set flags on it. An empty textIds gives a page with no
    /// labels.
    /// </summary>
    private Section CreateSection( Rectangle screen, int top, int spacing, params int[] textIds )
    {
        Section section = new Section();
        Point position = new Point( 0, top );

        foreach ( int textId in textIds )
        {
            TextLabel label = new TextLabel( StringTable.Get( textId ), position, LayoutUnit.Large );
            section.elements.Add( label );
            // Each label starts spacing pixels below the bottom of the previous one. A block of
            // one-lineHeight labels therefore matches the n-line top formulas in Load.
            position = new Point( 0, label.Bottom() + spacing );
        }

        // Centring runs as a separate second pass, after the stacking loop has set every label's
        // vertical position.
        foreach ( TextLabel label in section.elements )
        {
            label.CenterIn( screen );
        }

        sections.Add( section );
        return section;
    }

    public override void Unload()
    {
    }

    public override void Update( GameTime gameTime, InputState input )
    {
        // The ring animates every frame, even while it is hidden.
        ring.Update( gameTime );

        // From the intro, the Pause action quits the game instead of pausing it.
        if ( input.WasActionKeyPressed( GameAction.Pause ) )
        {
            SceneManager.RequestExit();
        }

        // Digit keys work at any step: 0 restarts the filming session, and 9, 8 and 7 flip the
        // ring, text and world-object layers.
        if ( input.WasKeyPressed( Keys.D0 ) )
        {
            SessionManager.Current.Restart();
        }

        if ( input.WasKeyPressed( Keys.D9 ) )
        {
            displayRing = !displayRing;
        }

        if ( input.WasKeyPressed( Keys.D8 ) )
        {
            displayText = !displayText;
        }

        if ( input.WasKeyPressed( Keys.D7 ) )
        {
            displayObjects = !displayObjects;
        }

        switch ( currentSceneStep )
        {
            case 0:
                // The first click plays a sound named in the string table and turns the ring on.
                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    AudioPlayer.Play( StringTable.Get( 1909441674 ) );
                    currentSceneStep = 1;
                    displayRing = true;
                }
                break;
            case 1:
                logo.Update();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 2;
                    // The logo is dropped when step 1 ends, but it is still updated and drawn
                    // during step 2 alongside the first page.
                    logo.Drop();
                }
                break;
            case 2:
                logo.Update();
                sections[ 0 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 3;
                }
                break;
            case 3:
                sections[ 1 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 4;
                }
                break;
            case 4:
                sections[ 2 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 5;
                }
                break;
            case 5:
                sections[ 3 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 6;
                }
                break;
            case 6:
                sections[ 4 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 7;
                }
                break;
            case 7:
                sections[ 5 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 8;
                }
                break;
            case 8:
                topPanel.Update();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 9;
                }
                break;
            case 9:
                topPanel.Update();
                bottomPanel.Update();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    // Both panels are dropped together and stay visible in step 10 beside section
                    // 6.
                    topPanel.Drop();
                    bottomPanel.Drop();
                    currentSceneStep = 10;
                }
                break;
            case 10:
                topPanel.Update();
                bottomPanel.Update();
                sections[ 6 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    // Section 6 is dropped here and stays on screen in step 11 together with
                    // section 7.
                    sections[ 6 ].DropElements();
                    currentSceneStep = 11;
                }
                break;
            case 11:
                sections[ 6 ].UpdateElements();
                sections[ 7 ].UpdateElements();

                if ( input.WasSecondaryMouseButtonPressed() )
                {
                    currentSceneStep = 12;
                    sections[ 7 ].DropElements();
                }
                break;
            case 12:
                sections[ 7 ].UpdateElements();
                // Load creates eight sections, so index 8 is read only if more have been added;
                // otherwise step 12 shows section 7 alone.
                if ( sections.Count > 8 )
                    sections[ 8 ].UpdateElements();
                break;
        }

        // The session and camera update every frame, whatever the step.
        SessionManager.UpdateSession( gameTime );
        Renderer.Camera.Update( gameTime, input );
    }

    /// <summary>
    /// This function is called at the end of the frame and where you should
    /// put your rendering code.
    /// </summary>
    public override void Draw()
    {
        // Depth testing is enabled for this frame's drawing and turned off again at the end of
        // Draw.
        Renderer.EnableDepthTest();
        Renderer.UpdateLightDirection( Vector3.Normalize( Renderer.Camera.GetLightDirection() ) );

        // With glow enabled, everything drawn before EndCapture, text included, goes into the
        // world scene capture.
        if ( SettingsFile.GetGlowEnabled() )
            Renderer.WorldScene.BeginCapture();

        if ( displayRing )
            ring.Draw();

        if ( displayObjects )
        {
            SessionManager.Current.Draw();
            Renderer.Particles.Draw();
        }

        if ( displayText )
        {
            // A single sprite batch pass wraps all text and panels for the current step; this
            // switch mirrors the one in Update.
            Renderer.MainSpriteBatch.Begin();

            switch ( currentSceneStep )
            {
                // Step 0 begins and ends an empty batch, leaving only the ring and world layers
                // when those are enabled.
                case 0:
                    break;
                case 1:
                    logo.DrawShaded();
                    break;
                case 2:
                    sections[ 0 ].DrawElements();
                    logo.DrawShaded();
                    break;
                case 3:
                    sections[ 1 ].DrawElements();
                    break;
                case 4:
                    sections[ 2 ].DrawElements();
                    break;
                case 5:
                    sections[ 3 ].DrawElements();
                    break;
                case 6:
                    sections[ 4 ].DrawElements();
                    break;
                case 7:
                    sections[ 5 ].DrawElements();
                    break;
                case 8:
                    topPanel.DrawShaded();
                    break;
                case 9:
                    topPanel.DrawShaded();
                    bottomPanel.DrawShaded();
                    break;
                case 10:
                    topPanel.DrawShaded();
                    bottomPanel.DrawShaded();
                    sections[ 6 ].DrawElements();
                    break;
                case 11:
                    sections[ 6 ].DrawElements();
                    sections[ 7 ].DrawElements();
                    break;
                case 12:
                    sections[ 7 ].DrawElements();
                    if ( sections.Count > 8 )
                        sections[ 8 ].DrawElements();
                    break;
            }

            Renderer.MainSpriteBatch.End();
        }

        if ( SettingsFile.GetGlowEnabled() )
            Renderer.WorldScene.EndCapture();

        Renderer.DisableDepthTest();
    }

    public override void Enter()
    {
    }

    public override void Exit()
    {
    }
}
