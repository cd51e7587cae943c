/*
 * Shows text being typed out over a rotating ring. Load aims the camera at the player's start,
 * centres the text area and builds the typewriter and ring. Update and Draw both use those
 * objects, so Load must run first.
 */
using System;
using Microsoft.Xna.Framework;

public sealed class GameplayScreen : GameScreen
{
    private RotatingRing ring;
    private Typewriter typewriter;
    private string text;

    public GameplayScreen(string text) : base(ScreenKind.Story)
    {
        this.text = text;
    }

    public override void Load()
    {
        Renderer.Camera.SetTarget(Player.StartPosition);
        Renderer.Camera.SetDistance(50f);
        Renderer.Camera.SetMode(GameMode.Cinematic);
        Renderer.ApplyBackgroundSpeed();

        Rectangle screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        string[] lines = text.Split(Environment.NewLine);
        // The area scales with the cached texture's size: 250 of its widths across and 6 of its
        // heights per text line. For example, a 4 by 8 texture and 3 lines give 1000 by 144, which
        // on a 1280 by 720 viewport is placed at (140, 288).
        int width = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 5 * 50;
        int height = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6 * lines.Length;
        int left = screen.Width / 2 - width / 2;
        int top = screen.Height / 2 - height / 2;
        Rectangle area = new Rectangle(left, top, width, height);

        typewriter = new Typewriter(text, area);
        ring = new RotatingRing(Player.StartPosition, 6400, 128, 512, 32);
    }

    public override void Unload()
    {
    }

    public override void Update(GameTime gameTime, InputState input)
    {
        ring.Update(gameTime);
        typewriter.UpdateTyping(gameTime);
        // The first fire press while text is still typing only reveals the rest of it; a press
        // after typing has finished opens the credits.
        if (!typewriter.IsComplete && input.IsFireRequested())
        {
            typewriter.SkipToEnd();
        }
        else if (input.IsFireRequested())
        {
            SceneManager.ShowCredits();
        }
        Renderer.Camera.Update(gameTime, input);
    }

    public override void Draw()
    {
        Renderer.EnableDepthTest();
        Renderer.UpdateLightDirection(Vector3.Normalize(Renderer.Camera.GetLightDirection()));
        // With glow enabled, both the ring and the text are drawn between BeginCapture and
        // EndCapture.
        if (SettingsFile.GetGlowEnabled())
        {
            Renderer.WorldScene.BeginCapture();
        }
        ring.Draw();
        Renderer.MainSpriteBatch.Begin();
        typewriter.LayoutLines();
        Renderer.MainSpriteBatch.End();
        if (SettingsFile.GetGlowEnabled())
        {
            Renderer.WorldScene.EndCapture();
        }
        Renderer.DisableDepthTest();
    }

    public override void Enter()
    {
    }

    public override void Exit()
    {
    }
}
