using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Voxterium.UI.UIComponents;

public sealed class MainMenuScreen : GameScreen
{
    private List<Section> m_lines;
    private RotatingRing m_map;
    private Hud m_hud;

    private PlacedGrid m_presents;
    private PlacedGrid m_voxterium;
    private PlacedGrid m_logo;

    private bool render_voxels = true;
    private bool render_lines = true;

    private int m_stage;
    private bool m_first_shown = false;
    private HoverButton m_back;

    private TimeSpan m_timer;
    private int m_stage_seconds = 5;

    public MainMenuScreen(bool vis, bool updatable) : base(ScreenKind.MainMenu)
    {
        render_voxels = true;
        render_lines = true;
        m_first_shown = false;
    }

    public void LayoutPanels()
    {
        var screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        m_logo = new PlacedGrid(new Point(screen.Width / 2 - LocaleLoader.TextureCache[LayoutUnit.Large].Width * Renderer.LogoTexture.Width / 2, screen.Height / 2 - LocaleLoader.TextureCache[LayoutUnit.Large].Height * Renderer.LogoTexture.Height / 2), Renderer.LogoTexture, Renderer.MidLeftSlot);
        int presents_height = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * Renderer.PresentsTexture.Height;
        int title_height = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * Renderer.TitleTexture.Height;

        m_presents = new PlacedGrid(new Point(screen.Width / 2 - LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width * Renderer.PresentsTexture.Width / 2, screen.Height / 2 - (presents_height + title_height + Renderer.PanelPadding) / 2), Renderer.PresentsTexture, Renderer.MidLeftSlot);
        var title_point = new Point(m_presents.Position.X + m_presents.GetWidth() - Renderer.TitleTexture.Width * LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width, m_presents.GetHeight() + m_presents.Position.Y + Renderer.PanelPadding);
        m_voxterium = new PlacedGrid(title_point, Renderer.TitleTexture, Renderer.MidLeftSlot);
    }

    public override void Load()
    {
        m_stage = -1;
        SessionManager.Begin(GameMode2.Filming, Guid.Empty, false);
        Renderer.Camera.SetTarget(Player.StartPosition);
        Renderer.Camera.SetDistance(50f);
        Renderer.Camera.SetMode(GameMode.Intro);
        Renderer.ApplyBackgroundSpeed();

        m_hud = new Hud();
        m_lines = new List<Section>();
        m_map = new RotatingRing(Player.StartPosition, 6400, 128, 512, 32);
        var screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        var line_hi = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * LocaleLoader.ActiveLocale.Glyphs.GlyphHeight;
        var spacer_0 = Renderer.ButtonHeight;

        var height_3 = screen.Height / 2 - (line_hi * 2 + spacer_0) / 2;
        var height_2 = screen.Height / 2 - (line_hi * 3 + spacer_0 * 2) / 2;
        var height_1 = screen.Height / 2 - (line_hi * 4 + spacer_0 * 3) / 2;

        m_back = new HoverButton(ButtonType.Back, new Point(0, screen.Height - line_hi - Renderer.ButtonHeight), Renderer.MidLeftSlot);
        m_back.CenterIn(screen);
        LayoutPanels();

        var section = new Section();
        var line_p = new Point(0, height_3);
        var text_1 = new TextLabel(StringTable.Get(1909441236), line_p, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        section.elements.Add(text_1);
        var point_2 = new Point(0, text_1.Bottom() + 20);
        var text_2 = new TextLabel(StringTable.Get(1909441220), point_2, Renderer.MidLeftSlot);
        text_2.CenterIn(screen);
        section.elements.Add(text_2);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_3);
        text_1 = new TextLabel(StringTable.Get(1909441329), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(0, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909441312), point_2, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909441291), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909441393), point_2, Renderer.MidLeftSlot);
        var point_3 = new Point(0, text_2.Bottom() + spacer_0);
        var text_3 = new TextLabel(StringTable.Get(1909441374), point_3, Renderer.MidLeftSlot);
        var point_4 = new Point(0, text_3.Bottom() + spacer_0);
        var text_4 = new TextLabel(StringTable.Get(1909441348), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909441291), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909441459), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909441435), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909441408), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909441291), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909441513), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909441494), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909441478), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909441291), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909443630), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909443600), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909443701), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909443679), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909443652), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909443749), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909443701), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_3);
        text_1 = new TextLabel(StringTable.Get(1909443722), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909443834), point_2, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909443821), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909443802), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909443782), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909443890), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);

        section = new Section();
        line_p = new Point(0, height_1);
        text_1 = new TextLabel(StringTable.Get(1909443866), line_p, Renderer.MidLeftSlot);
        point_2 = new Point(line_p.X, text_1.Bottom() + spacer_0);
        text_2 = new TextLabel(StringTable.Get(1909443961), point_2, Renderer.MidLeftSlot);
        point_3 = new Point(0, text_2.Bottom() + spacer_0);
        text_3 = new TextLabel(StringTable.Get(1909443933), point_3, Renderer.MidLeftSlot);
        point_4 = new Point(0, text_3.Bottom() + spacer_0);
        text_4 = new TextLabel(StringTable.Get(1909443905), point_4, Renderer.MidLeftSlot);
        text_1.CenterIn(screen);
        text_2.CenterIn(screen);
        text_3.CenterIn(screen);
        text_4.CenterIn(screen);
        section.elements.Add(text_1);
        section.elements.Add(text_2);
        section.elements.Add(text_3);
        section.elements.Add(text_4);
        m_lines.Add(section);
    }

    public override void Unload()
    {
    }

    public override void Update(GameTime gameTime, InputState input)
    {
        m_hud.Update(input);
        m_map.Update(gameTime);

        m_back.Update(input);
        if (m_back.CheckClicked())
        {
            SceneManager.ResetToTitle();
            return;
        }

        var timer = false;
        m_timer += gameTime.ElapsedGameTime;

        if (m_timer > TimeSpan.FromSeconds(m_stage_seconds))
        {
            m_timer -= TimeSpan.FromSeconds(m_stage_seconds);
            m_stage++;
            timer = true;
        }

        switch (m_stage)
        {
            case -1:
                if (!m_first_shown)
                {
                    AudioPlayer.Play(StringTable.Get(1909441741));
                    m_first_shown = true;
                }
                m_presents.Update();
                m_voxterium.Update();
                break;
            case 0:
                if (timer)
                {
                    m_presents.Drop();
                    m_voxterium.Drop();
                }
                m_presents.Update();
                m_voxterium.Update();
                m_lines[0].UpdateElements();
                break;
            case 1:
                if (timer)
                {
                    m_lines[0].ResetSection();
                }
                m_lines[0].UpdateElements();
                m_lines[1].UpdateElements();
                break;
            case 2:
                if (timer)
                {
                    m_lines[1].ResetSection();
                }
                m_lines[1].UpdateElements();
                m_lines[2].UpdateElements();
                break;
            case 3:
                if (timer)
                {
                    m_lines[2].ResetSection();
                    LayoutPanels();
                }
                m_lines[2].UpdateElements();
                m_lines[3].UpdateElements();
                break;
            case 4:
                if (timer)
                {
                    m_lines[3].ResetSection();
                }
                m_lines[3].UpdateElements();
                m_lines[4].UpdateElements();
                break;
            case 5:
                if (timer)
                {
                    m_lines[4].ResetSection();
                }
                m_lines[4].UpdateElements();
                m_lines[5].UpdateElements();
                break;
            case 6:
                if (timer)
                {
                    m_lines[5].ResetSection();
                }
                m_lines[5].UpdateElements();
                m_lines[6].UpdateElements();
                break;
            case 7:
                if (timer)
                {
                    m_lines[6].ResetSection();
                }
                m_lines[6].UpdateElements();
                m_lines[7].UpdateElements();
                break;
            case 8:
                if (timer)
                {
                    m_lines[7].ResetSection();
                }
                m_lines[7].UpdateElements();
                m_lines[8].UpdateElements();
                break;
            case 9:
                if (timer)
                {
                    m_lines[8].ResetSection();
                }
                m_lines[8].UpdateElements();
                m_lines[9].UpdateElements();
                break;
            case 10:
                if (timer)
                {
                    m_lines[9].ResetSection();
                }
                m_lines[9].UpdateElements();
                m_presents.Update();
                m_voxterium.Update();
                break;
            default:
                m_presents.Update();
                m_voxterium.Update();
                break;
        }

        Renderer.Camera.Update(gameTime, input);
    }

    public override void Draw()
    {
        Renderer.EnableDepthTest();
        Renderer.UpdateLightDirection(Vector3.Normalize(Renderer.Camera.GetLightDirection()));

        if (SettingsFile.GetMusicEnabled())
        {
            Renderer.WorldScene.BeginCapture();
        }

        if (render_voxels)
        {
            m_map.Draw();
        }

        if (render_lines)
        {
            Renderer.MainSpriteBatch.Begin();
            switch (m_stage)
            {
                case -1:
                    m_voxterium.DrawShaded();
                    m_presents.DrawShaded();
                    break;
                case 0:
                    m_lines[0].DrawElements();
                    m_voxterium.DrawShaded();
                    m_presents.DrawShaded();
                    break;
                case 1:
                    m_lines[1].DrawElements();
                    m_lines[0].DrawElements();
                    break;
                case 2:
                    m_lines[1].DrawElements();
                    m_lines[2].DrawElements();
                    break;
                case 3:
                    m_lines[2].DrawElements();
                    m_lines[3].DrawElements();
                    break;
                case 4:
                    m_lines[3].DrawElements();
                    m_lines[4].DrawElements();
                    break;
                case 5:
                    m_lines[4].DrawElements();
                    m_lines[5].DrawElements();
                    break;
                case 6:
                    m_lines[5].DrawElements();
                    m_lines[6].DrawElements();
                    break;
                case 7:
                    m_lines[6].DrawElements();
                    m_lines[7].DrawElements();
                    break;
                case 8:
                    m_lines[7].DrawElements();
                    m_lines[8].DrawElements();
                    break;
                case 9:
                    m_lines[8].DrawElements();
                    m_lines[9].DrawElements();
                    break;
                case 10:
                    m_lines[9].DrawElements();
                    m_presents.DrawShaded();
                    m_voxterium.DrawShaded();
                    break;
                default:
                    m_presents.DrawShaded();
                    m_voxterium.DrawShaded();
                    break;
            }
            m_back.Draw();
            Renderer.MainSpriteBatch.End();
        }

        if (SettingsFile.GetMusicEnabled())
        {
            Renderer.WorldScene.EndCapture();
        }

        Renderer.DisableDepthTest();
    }

    public override void Enter()
    {
        m_hud.Draw();
    }

    public override void Exit()
    {
    }
}
