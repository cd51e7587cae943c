/*
 * Abstract base for menu entries that stores the button kind, a float position and the selected,
 * hovered and held flags, all cleared by the constructor. Subclasses supply HandleInput. Area is
 * not set here and stays an empty rectangle until something assigns it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium;
using Voxterium.UI.UIComponents;

/// <summary>
/// Представляет из себя основную сущность меню
/// </summary>
public abstract class MenuButtonBase
{
    public abstract void HandleInput(InputState input);

    public MenuButtonBase(ButtonType kind, Vector2 position)
    {
        ButtonKind = kind;
        IsSelected = false;
        IsHovered = false;
        IsHeld = false;
        Position = position;
    }

    protected Vector2 Position;

    public Rectangle Area;

    protected bool IsHovered;

    protected bool IsHeld;

    protected bool IsSelected;

    protected ButtonType ButtonKind;
}
