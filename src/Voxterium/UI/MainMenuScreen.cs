/*
 * Plays a timed sequence of centered text sections over a rotating ring scene, with a Back button
 * that returns to the title. Load must run before Update or Draw, because it creates the ring, the
 * pointer, the button, the panels and every section. Update accumulates game time and advances
 * m_stage by one every m_stageSeconds. Each stage calls Drop or DropElements once on what is
 * leaving, and keeps updating both the outgoing and incoming items. Draw reads the same m_stage to
 * choose what to render, so the two switch statements must stay in step with each other and with
 * the sections that Load builds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Voxterium.UI.UIComponents;

public sealed class MainMenuScreen : GameScreen
{
    /// <summary>
    /// Text sections built by Load; stage n (1 to 9) brings in m_sections[n], and Update and Draw
    /// index entries 0 to 9 directly, so the list must hold at least ten sections.
    /// </summary>
    private List<Section> m_sections;
    /// <summary>
    /// Ring scene, updated every frame and drawn only while m_renderVoxels is set.
    /// </summary>
    private RotatingRing m_ring;
    private Hud m_pointer;

    /// <summary>
    /// The two image panels shown before the first section and again from stage 10 onward;
    /// LayoutPanels replaces these instances.
    /// </summary>
    private PlacedGrid m_presents;
    private PlacedGrid m_title;
    private PlacedGrid m_logo;

    /// <summary>
    /// Gate the ring pass and the sprite pass in Draw; nothing shown here clears them.
    /// </summary>
    private bool m_renderVoxels = true;
    private bool m_renderLines = true;

    /// <summary>
    /// Current stage: -1 after Load until the first interval elapses, then incremented once per
    /// interval with no upper bound.
    /// </summary>
    private int m_stage;
    /// <summary>
    /// Set only by the constructor and by stage -1, so the cue plays once per screen instance even
    /// if Load runs again.
    /// </summary>
    private bool m_cuePlayed = false;
    private HoverButton m_back;

    /// <summary>
    /// Time accumulated toward the next stage change; the overshoot is kept after each advance.
    /// </summary>
    private TimeSpan m_timer;
    private int m_stageSeconds = 5;

    public MainMenuScreen(bool visible, bool updatable) : base(ScreenKind.MainMenu)
    {
        m_renderVoxels = true;
        m_renderLines = true;
        m_cuePlayed = false;
    }

    /// <summary>
    /// Builds the logo, presents and title panels, with sizes scaled by texture-cache entries.
    /// Integer multiplication comes before division, so with a scale width of 4, a texture width of
    /// 50 and an 800-pixel viewport, the panel X is 400 - 4*50/2 = 300. Calling this method again
    /// creates fresh PlacedGrid objects and discards any state held by the previous ones.
    /// </summary>
    public void LayoutPanels()
    {
        var screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        // Centers the logo on both axes, using the LayoutUnit.Large cache entry as its scale, but
        // registers it with the MidLeftSlot slot.
        m_logo = new PlacedGrid(new Point(screen.Width / 2 - LocaleLoader.TextureCache[LayoutUnit.Large].Width * Renderer.LogoTexture.Width / 2, screen.Height / 2 - LocaleLoader.TextureCache[LayoutUnit.Large].Height * Renderer.LogoTexture.Height / 2), Renderer.LogoTexture, Renderer.MidLeftSlot);
        int presentsHeight = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * Renderer.PresentsTexture.Height;
        int titleHeight = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * Renderer.TitleTexture.Height;

        // Centers presents and title vertically as one stack: their combined scaled heights plus
        // PanelPadding are halved and subtracted from the screen middle.
        m_presents = new PlacedGrid(new Point(screen.Width / 2 - LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width * Renderer.PresentsTexture.Width / 2, screen.Height / 2 - (presentsHeight + titleHeight + Renderer.PanelPadding) / 2), Renderer.PresentsTexture, Renderer.MidLeftSlot);
        // Aligns the title's right edge with the right end of m_presents, as given by GetWidth.
        // The title is placed PanelPadding below the bottom of the presents panel, so m_presents
        // must be built first.
        var titlePosition = new Point(m_presents.Position.X + m_presents.GetWidth() - Renderer.TitleTexture.Width * LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width, m_presents.GetHeight() + m_presents.Position.Y + Renderer.PanelPadding);
        m_title = new PlacedGrid(titlePosition, Renderer.TitleTexture, Renderer.MidLeftSlot);
    }

    /// <summary>
    /// Resets the stage to -1 and starts a session and camera framing around Player.StartPosition.
    /// It then builds the button, the panels and ten text sections, each positioned from the
    /// current viewport size.
    /// </summary>
    public override void Load()
    {
        m_stage = -1;
        SessionManager.Begin(GameMode2.Filming, Guid.Empty, false);
        Renderer.Camera.SetTarget(Player.StartPosition);
        Renderer.Camera.SetDistance(50f);
        Renderer.Camera.SetMode(GameMode.Intro);
        Renderer.ApplyBackgroundSpeed();

        // Load creates everything Update, Draw and Enter use, so those methods depend on Load
        // having run first.
        m_pointer = new Hud();
        m_sections = new List<Section>();
        m_ring = new RotatingRing(Player.StartPosition, 6400, 128, 512, 32);
        var screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        // Height of one text line: the cache scale multiplied by the active locale's glyph height.
        var lineHeight = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * LocaleLoader.ActiveLocale.Glyphs.GlyphHeight;
        var spacing = Renderer.ButtonHeight;

        // Top Y that centers a block of lines and the gaps between them. With a 720-pixel
        // viewport, a line height of 32 and a spacing of 40, twoLinesTop is 360 - (64 + 40) / 2 =
        // 308, and fourLinesTop is 360 - (128 + 120) / 2 = 236.
        var twoLinesTop = screen.Height / 2 - (lineHeight * 2 + spacing) / 2;
        var threeLinesTop = screen.Height / 2 - (lineHeight * 3 + spacing * 2) / 2;
        var fourLinesTop = screen.Height / 2 - (lineHeight * 4 + spacing * 3) / 2;

        // Places the Back button one line height plus ButtonHeight above the bottom edge, then
        // lets CenterIn adjust it within the screen.
        m_back = new HoverButton(ButtonType.Back, new Point(0, screen.Height - lineHeight - Renderer.ButtonHeight), Renderer.MidLeftSlot);
        m_back.CenterIn(screen);
        // Panels are laid out here so that stage -1 has panels to update and draw on the first
        // frame.
        LayoutPanels();

        // Each section below chains its labels downward: each label's Bottom() gives the next
        // label's Y. A label must therefore exist before the next one's position is computed.
        var section = new Section();
        var firstLinePosition = new Point(0, twoLinesTop);
        var firstLine = new TextLabel(StringTable.Get(1909441236), firstLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        section.elements.Add(firstLine);
        // This section alone uses a fixed 20-pixel gap instead of ButtonHeight between its two
        // lines.
        var secondLinePosition = new Point(0, firstLine.Bottom() + 20);
        var secondLine = new TextLabel(StringTable.Get(1909441220), secondLinePosition, Renderer.MidLeftSlot);
        secondLine.CenterIn(screen);
        section.elements.Add(secondLine);
        m_sections.Add(section);

        section = new Section();
        firstLinePosition = new Point(0, twoLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909441329), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(0, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909441312), secondLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        m_sections.Add(section);

        // Four-line sections start at fourLinesTop, so their three gaps and four lines stay
        // vertically centered as a block.
        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909441291), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909441393), secondLinePosition, Renderer.MidLeftSlot);
        var thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        var thirdLine = new TextLabel(StringTable.Get(1909441374), thirdLinePosition, Renderer.MidLeftSlot);
        var fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        var fourthLine = new TextLabel(StringTable.Get(1909441348), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        // Several four-line sections reuse the same first-line string ID as section 2 and change
        // only the lines below it.
        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909441291), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909441459), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909441435), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        fourthLine = new TextLabel(StringTable.Get(1909441408), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909441291), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909441513), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909441494), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        fourthLine = new TextLabel(StringTable.Get(1909441478), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909441291), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909443630), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909443600), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        fourthLine = new TextLabel(StringTable.Get(1909443701), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909443679), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909443652), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909443749), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        // Same string ID as the last line of the previous section.
        fourthLine = new TextLabel(StringTable.Get(1909443701), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        // Two-line section using ButtonHeight spacing, unlike the first section.
        section = new Section();
        firstLinePosition = new Point(0, twoLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909443722), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909443834), secondLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        m_sections.Add(section);

        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909443821), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909443802), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909443782), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        fourthLine = new TextLabel(StringTable.Get(1909443890), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);

        // Last section, index 9, which stages 9 and 10 refer to.
        section = new Section();
        firstLinePosition = new Point(0, fourLinesTop);
        firstLine = new TextLabel(StringTable.Get(1909443866), firstLinePosition, Renderer.MidLeftSlot);
        secondLinePosition = new Point(firstLinePosition.X, firstLine.Bottom() + spacing);
        secondLine = new TextLabel(StringTable.Get(1909443961), secondLinePosition, Renderer.MidLeftSlot);
        thirdLinePosition = new Point(0, secondLine.Bottom() + spacing);
        thirdLine = new TextLabel(StringTable.Get(1909443933), thirdLinePosition, Renderer.MidLeftSlot);
        fourthLinePosition = new Point(0, thirdLine.Bottom() + spacing);
        fourthLine = new TextLabel(StringTable.Get(1909443905), fourthLinePosition, Renderer.MidLeftSlot);
        firstLine.CenterIn(screen);
        secondLine.CenterIn(screen);
        thirdLine.CenterIn(screen);
        fourthLine.CenterIn(screen);
        section.elements.Add(firstLine);
        section.elements.Add(secondLine);
        section.elements.Add(thirdLine);
        section.elements.Add(fourthLine);
        m_sections.Add(section);
    }

    public override void Unload()
    {
    }

    /// <summary>
    /// Every frame updates the pointer and ring, checks the Back button, advances the timed stage,
    /// and updates the items that belong to the current stage.
    /// </summary>
    public override void Update(GameTime gameTime, InputState input)
    {
        m_pointer.Update(input);
        m_ring.Update(gameTime);

        m_back.Update(input);
        // On a click, returns right away, so the timer, the stage items and the camera are not
        // updated in that frame.
        if (m_back.CheckClicked())
        {
            SceneManager.ResetToTitle();
            return;
        }

        var stageAdvanced = false;
        // The comparison is strictly greater, and only one stage can advance per frame. With a
        // 5-second interval, 5.02 s accumulated becomes 0.02 s and the stage moves from -1 to 0. A
        // single 12-second frame advances once and leaves 7 s, which triggers the next advance on
        // the following frame.
        m_timer += gameTime.ElapsedGameTime;

        if (m_timer > TimeSpan.FromSeconds(m_stageSeconds))
        {
            m_timer -= TimeSpan.FromSeconds(m_stageSeconds);
            m_stage++;
            // True only on the frame the stage changes, so each Drop or DropElements call below
            // happens exactly once per stage.
            stageAdvanced = true;
        }

        switch (m_stage)
        {
            // Before the first interval: the cue plays on the first frame, and the panels are
            // updated alone.
            case -1:
                if (!m_cuePlayed)
                {
                    AudioPlayer.Play(StringTable.Get(1909441741));
                    m_cuePlayed = true;
                }
                m_presents.Update();
                m_title.Update();
                break;
            // The panels are dropped on entry but still updated, so they can finish alongside
            // section 0.
            case 0:
                if (stageAdvanced)
                {
                    m_presents.Drop();
                    m_title.Drop();
                }
                m_presents.Update();
                m_title.Update();
                m_sections[0].UpdateElements();
                break;
            // Stages 1 to 9 follow one pattern: on entry, drop section n-1, then update both it
            // and section n for the whole interval.
            case 1:
                if (stageAdvanced)
                {
                    m_sections[0].DropElements();
                }
                m_sections[0].UpdateElements();
                m_sections[1].UpdateElements();
                break;
            case 2:
                if (stageAdvanced)
                {
                    m_sections[1].DropElements();
                }
                m_sections[1].UpdateElements();
                m_sections[2].UpdateElements();
                break;
            // Also rebuilds the panels here, so that fresh panel instances exist by the time stage
            // 10 updates and draws them again.
            case 3:
                if (stageAdvanced)
                {
                    m_sections[2].DropElements();
                    LayoutPanels();
                }
                m_sections[2].UpdateElements();
                m_sections[3].UpdateElements();
                break;
            case 4:
                if (stageAdvanced)
                {
                    m_sections[3].DropElements();
                }
                m_sections[3].UpdateElements();
                m_sections[4].UpdateElements();
                break;
            case 5:
                if (stageAdvanced)
                {
                    m_sections[4].DropElements();
                }
                m_sections[4].UpdateElements();
                m_sections[5].UpdateElements();
                break;
            case 6:
                if (stageAdvanced)
                {
                    m_sections[5].DropElements();
                }
                m_sections[5].UpdateElements();
                m_sections[6].UpdateElements();
                break;
            case 7:
                if (stageAdvanced)
                {
                    m_sections[6].DropElements();
                }
                m_sections[6].UpdateElements();
                m_sections[7].UpdateElements();
                break;
            case 8:
                if (stageAdvanced)
                {
                    m_sections[7].DropElements();
                }
                m_sections[7].UpdateElements();
                m_sections[8].UpdateElements();
                break;
            case 9:
                if (stageAdvanced)
                {
                    m_sections[8].DropElements();
                }
                m_sections[8].UpdateElements();
                m_sections[9].UpdateElements();
                break;
            // Drops the final section and brings the panels back alongside it.
            case 10:
                if (stageAdvanced)
                {
                    m_sections[9].DropElements();
                }
                m_sections[9].UpdateElements();
                m_presents.Update();
                m_title.Update();
                break;
            // Past stage 10 only the panels are updated; m_stage keeps counting up every interval.
            default:
                m_presents.Update();
                m_title.Update();
                break;
        }

        Renderer.Camera.Update(gameTime, input);
    }

    /// <summary>
    /// Renders the ring with depth testing, then draws the stage's sprites and the Back button in
    /// one sprite batch. When glow is enabled in settings, the whole pass is wrapped in a
    /// world-scene capture.
    /// </summary>
    public override void Draw()
    {
        Renderer.EnableDepthTest();
        // Normalizes the camera's light direction before passing it on, so the renderer receives a
        // unit vector.
        Renderer.UpdateLightDirection(Vector3.Normalize(Renderer.Camera.GetLightDirection()));

        // The glow setting is read again before EndCapture, so Begin and End pair up only if the
        // setting stays the same during this call.
        if (SettingsFile.GetGlowEnabled())
        {
            Renderer.WorldScene.BeginCapture();
        }

        if (m_renderVoxels)
        {
            m_ring.Draw();
        }

        if (m_renderLines)
        {
            Renderer.MainSpriteBatch.Begin();
            // Mirrors the switch in Update: each stage draws what it updates. Stage 1 draws the
            // outgoing section 0 after section 1, while later stages draw the outgoing section
            // first.
            switch (m_stage)
            {
                case -1:
                    m_title.DrawShaded();
                    m_presents.DrawShaded();
                    break;
                case 0:
                    m_sections[0].DrawElements();
                    m_title.DrawShaded();
                    m_presents.DrawShaded();
                    break;
                case 1:
                    m_sections[1].DrawElements();
                    m_sections[0].DrawElements();
                    break;
                case 2:
                    m_sections[1].DrawElements();
                    m_sections[2].DrawElements();
                    break;
                case 3:
                    m_sections[2].DrawElements();
                    m_sections[3].DrawElements();
                    break;
                case 4:
                    m_sections[3].DrawElements();
                    m_sections[4].DrawElements();
                    break;
                case 5:
                    m_sections[4].DrawElements();
                    m_sections[5].DrawElements();
                    break;
                case 6:
                    m_sections[5].DrawElements();
                    m_sections[6].DrawElements();
                    break;
                case 7:
                    m_sections[6].DrawElements();
                    m_sections[7].DrawElements();
                    break;
                case 8:
                    m_sections[7].DrawElements();
                    m_sections[8].DrawElements();
                    break;
                case 9:
                    m_sections[8].DrawElements();
                    m_sections[9].DrawElements();
                    break;
                case 10:
                    m_sections[9].DrawElements();
                    m_presents.DrawShaded();
                    m_title.DrawShaded();
                    break;
                default:
                    m_presents.DrawShaded();
                    m_title.DrawShaded();
                    break;
            }
            // The Back button is drawn inside the sprite batch, so it is hidden whenever
            // m_renderLines is false, even though Update still checks it for clicks.
            m_back.Draw();
            Renderer.MainSpriteBatch.End();
        }

        // Closes the capture opened above, after both the ring and the sprite batch have drawn.
        if (SettingsFile.GetGlowEnabled())
        {
            Renderer.WorldScene.EndCapture();
        }

        Renderer.DisableDepthTest();
    }

    /// <summary>
    /// Draws the pointer created by Load, so Enter must run after Load.
    /// </summary>
    public override void Enter()
    {
        m_pointer.Draw();
    }

    public override void Exit()
    {
    }
}
