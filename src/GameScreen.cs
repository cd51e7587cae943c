/*
 * Abstract base for a screen tied to a ScreenKind, with two colours that start black; subclasses
 * supply loading, per-frame update and draw, and enter and exit hooks.
 */
using Microsoft.Xna.Framework;

public abstract class GameScreen
{
    public ScreenKind Owner;

    public Color PrimaryColor;
    public Color SecondaryColor;

    public abstract void Load();
    public abstract void Unload();

    public abstract void Update(GameTime gameTime, InputState input);
    public abstract void Draw();
    public abstract void Enter();
    public abstract void Exit();

    public GameScreen(ScreenKind owner)
    {
        Owner = owner;
        PrimaryColor = Color.Black;
        SecondaryColor = Color.Black;
    }
}
