public interface IUiElement
{
    void Update(InputState PlayerInput);

    void CenterIn(Microsoft.Xna.Framework.Rectangle screenRectangle);

    int Right { get; }

    int Left { get; }

    int Top { get; }

    int Bottom { get; }
}
