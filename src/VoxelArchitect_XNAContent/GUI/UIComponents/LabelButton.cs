using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium.UI.UIComponents;

/// <summary>
/// Плашка с текстом. Играет роль в менюшках как декоративный элемент.
/// </summary>
public sealed class LabelButton : IUiElement
{
    public LabelButton(ButtonType bt, Point position, LayoutUnit ct_)
    {
        position_ = position;
        label = new SpriteText(LocaleLoader.GetButtonLabels() [bt], ct_);
    }

    public LabelButton(Voxterium.Input.GameAction action, Point position, LayoutUnit ct_)
    {
        position_ = position;
        label = new SpriteText(SceneManager.GetInput().KeyToUpperString(InputBindings.GetKeyBinding(action)), ct_);
    }

    public void CenterIn(Rectangle viewPort)
    {
        int wd = Width() / 2;
        int center = viewPort.Width / 2 - wd;
        position_ = new Point(center, position_.Y);
    }

    public int Width()
    {
        return label.GetTotalWidth();
    }

    public int Right()
    {
        return position_.X + label.GetTotalWidth();
    }

    public int Left()
    {
        return position_.X;
    }

    public int Top()
    {
        return position_.Y;
    }

    public int Bottom()
    {
        return position_.Y + label.GetHeight();
    }

    public void Update(InputState input)
    {
        label.Update();
    }

    public void Draw()
    {
        label.DrawShaded(position_);
    }

    private Point position_;

    private SpriteText label;
}
