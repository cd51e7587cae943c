/*
 * Plain holder pairing a caption, its rendered label and hit bounds, with an optional Guid that
 * defaults to Guid.Empty.
 */
using Microsoft.Xna.Framework;
using System;

public sealed class OptionItem {
	public string Caption;
	public SpriteText Label;
	public Rectangle Bounds;
	public Guid Id;
	public OptionItem(string caption, SpriteText label, Rectangle bounds) {
		Caption = caption;
		Label = label;
		Bounds = bounds;
		Id = Guid.Empty;
	}
	public OptionItem(string caption, SpriteText label, Rectangle bounds, Guid id) {
		Caption = caption;
		Label = label;
		Bounds = bounds;
		Id = id;
	}
}
