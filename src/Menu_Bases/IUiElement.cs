/// <summary>
/// Contract for a menu element that updates from input, centers itself, reports its edges and
/// draws.
/// </summary>
public interface IUiElement
{
    void Update(InputState input);

    void CenterIn(Microsoft.Xna.Framework.Rectangle screenRectangle);

    int Right();

    int Left();

    int Top();

    int Bottom();

    void Draw();
}
