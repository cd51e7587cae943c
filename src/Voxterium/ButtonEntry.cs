/*
 * Groups a button type, its sprite-text widget and an XNA rectangle in one mutable record.
 */
using Microsoft.Xna.Framework;
using Voxterium.UI.UIComponents;

public sealed class ButtonEntry {
	public ButtonType Button;
	public SpriteText Widget;
	public Rectangle Bounds;
	public ButtonEntry(ButtonType button, SpriteText widget, Rectangle bounds) {
		Button = button;
		Widget = widget;
		Bounds = bounds;
	}
}
