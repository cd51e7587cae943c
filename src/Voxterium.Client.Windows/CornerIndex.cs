/// <summary>
/// Box corners: front face at 0 to 3 and back face at 4 to 7, each clockwise from top-left.
/// </summary>
public enum CornerIndex
{
	FrontTopLeft,
	FrontTopRight,
	FrontBottomRight,
	FrontBottomLeft,
	BackTopLeft,
	BackTopRight,
	BackBottomRight,
	BackBottomLeft
}
