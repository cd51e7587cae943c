using Microsoft.Xna.Framework;
using System;

public sealed class MenuItem2 {
	public string Caption;
	public SpriteText Label;
	public Rectangle Bounds;
	public Guid Id;
	public MenuItem2(string caption, SpriteText label, Rectangle bounds) {
		Caption = caption;
		Label = label;
		Bounds = bounds;
		Id = Guid.Empty;
	}
	public MenuItem2(string caption, SpriteText label, Rectangle bounds, Guid id) {
		Caption = caption;
		Label = label;
		Bounds = bounds;
		Id = id;
	}
}
