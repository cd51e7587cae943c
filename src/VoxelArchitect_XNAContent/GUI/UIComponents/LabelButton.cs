/*
 * A non-interactive text plate for menus, showing either a localized button label or the key bound
 * to a game action. It has layout helpers for centering and edges, but no bounds or click state.
 * Update only advances the label.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium.UI.UIComponents;

/// <summary>
/// Плашка с текстом. Играет роль в менюшках как декоративный элемент.
/// </summary>
public sealed class LabelButton : IUiElement
{
    public LabelButton(ButtonType kind, Point position, LayoutUnit layout)
    {
        this.position = position;
        label = new SpriteText(LocaleLoader.GetButtonLabels() [kind], layout);
    }

    /// <summary>
    /// The key name is looked up once here. Rebinding the action later does not change the text of
    /// an existing instance.
    /// </summary>
    public LabelButton(Voxterium.Input.GameAction action, Point position, LayoutUnit layout)
    {
        this.position = position;
        label = new SpriteText(SceneManager.GetInput().KeyToUpperString(InputBindings.GetKeyBinding(action)), layout);
    }

    /// <summary>
    /// Only the position moves. There is no hit rectangle to refresh, unlike the clickable buttons.
    /// </summary>
    public void CenterIn(Rectangle viewport)
    {
        int halfWidth = Width() / 2;
        int left = viewport.Width / 2 - halfWidth;
        position = new Point(left, position.Y);
    }

    public int Width()
    {
        return label.GetTotalWidth();
    }

    public int Right()
    {
        return position.X + label.GetTotalWidth();
    }

    public int Left()
    {
        return position.X;
    }

    public int Top()
    {
        return position.Y;
    }

    public int Bottom()
    {
        return position.Y + label.GetHeight();
    }

    public void Update(InputState input)
    {
        label.Update();
    }

    public void Draw()
    {
        label.DrawShaded(position);
    }

    private Point position;

    private SpriteText label;
}
