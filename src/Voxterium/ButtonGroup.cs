/*
 * A horizontal selector that shows one label at a time between a left and a right arrow; a
 * secondary-button click on either arrow steps the selection cyclically and sets Activated for
 * that frame only. The constructor measures every label to find the widest, then lays out the left
 * arrow, a 10-pixel gap, a label slot of that width, another 10-pixel gap and the right arrow.
 * CenterIn repeats the same layout at a new X. Update has to run before Draw each frame, because
 * Draw chooses highlighted or shaded arrows from the hover flags that Update stores.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.UI.UIComponents;
using System.Collections.Generic;


public sealed class ButtonGroup : IUiElement {
	Point position;
	public bool Activated;
	public int SelectedIndex;
	List<ButtonEntry> entries;
	PlacedGrid leftArrow;
	Rectangle leftArrowBounds;
	PlacedGrid rightArrow;
	Rectangle rightArrowBounds;
	/// <summary>
	/// Width of the widest label. Every entry's bounds share it, so the right arrow stays put
	/// whatever is selected.
	/// </summary>
	int labelWidth;
	bool rightHovered;
	bool leftHovered;
	/// <summary>
	/// Latch that makes the hover sound play once each time the cursor enters either arrow; it
	/// clears when the cursor is over neither.
	/// </summary>
	bool hoverSoundPlayed;
	LayoutUnit layout;
	bool isLocked;
	public ButtonGroup(Point location, List<ButtonType> buttons, int selectedIndex,
	   LayoutUnit layoutUnit) {
		Activated = false;
		position = location;
		isLocked = false;
		entries = new List<ButtonEntry>();
		layout = layoutUnit;
		// Not range-checked here. SelectedButton and Draw index entries with it, so it must lie in
		// 0..count-1.
		SelectedIndex = selectedIndex;
		leftArrow = new PlacedGrid(position, Renderer.LeftArrowTexture, layout);
		leftArrowBounds = new Rectangle(position.X, position.Y,
		 leftArrow.GetWidth(), leftArrow.GetHeight());
		labelWidth = 0;
		SpriteText text;
		Rectangle bounds;
		foreach (ButtonType button in buttons) {

			text = new SpriteText(LocaleLoader.GetButtonLabels()[button], layout);
			if (text.GetTotalWidth() > labelWidth) {
				labelWidth = text.GetTotalWidth();
			}
			// Provisional bounds sized to this label alone; the next loop replaces them once the
			// widest width is known.
			bounds = new Rectangle(
			 leftArrow.Position.X + leftArrow.GetWidth() + 10,
			 position.Y,
			 text.GetTotalWidth(),
			 text.GetHeight()
			);
			entries.Add(new ButtonEntry(button, text, bounds));
		}
		// Second pass: all entries get the same slot, labelWidth wide and as tall as the arrow.
		// Example: labels 80 and 120 wide, a 16-wide arrow at x=100 → slot starts at 126 with
		// width 120, and the right arrow goes at 100+16+10+120+10=256.
		foreach (ButtonEntry entry in entries) {
			entry.Bounds = new Rectangle(
			 leftArrow.Position.X + leftArrow.GetWidth() + 10,
			 position.Y,
			 labelWidth,
			 leftArrow.GetHeight()
			);
		}
		rightArrow = new PlacedGrid(new Point(
		 leftArrow.Position.X + leftArrow.GetWidth() + 10 + labelWidth + 10,
		 position.Y), Renderer.RightArrowTexture, layout);
		rightArrowBounds = new Rectangle(rightArrow.Position.X, position.Y,
		 rightArrow.GetWidth(), rightArrow.GetHeight());
	}
	public ButtonType SelectedButton() {
		return entries[SelectedIndex].Button;
	}
	public int Width {
		get {
			// Reads entries[0], so the group needs at least one button; every entry's width is
			// labelWidth anyway.
			return leftArrow.GetWidth() + 10 + entries[0].Bounds.Width +
			 10 + rightArrow.GetWidth();
		}
	}
	public int Left() {
		{
			return leftArrow.Position.X;
		}
	}
	public int Bottom() {
		{
			return leftArrow.Position.Y + leftArrow.GetHeight();
		}
	}
	public int Right() {
		{
			return rightArrow.Position.X + rightArrow.GetWidth();
		}
	}
	public int Top() {
		{
			return leftArrow.Position.Y;
		}
	}
	/// <summary>
	/// If no entry matches, SelectedIndex stays unchanged.
	/// </summary>
	public void SelectButton (ButtonType button) {
		for (int index = 0; index < entries.Count; index++) {
			if (entries[index].Button == button) {
				SelectedIndex = index;
				return;
			}
		}
	}
	/// <summary>
	/// Only X moves; Y is kept from the left arrow. Example: area X=0 and width 800 with Width 200
	/// → left = 0+400-100 = 300.
	/// </summary>
	public void CenterIn(Rectangle area) {
		int halfWidth = Width / 2;
		int left = area.X + area.Width / 2 - halfWidth;
		position = new Point(left, leftArrow.Position.Y);
		leftArrow.Position = position;
		leftArrowBounds = new Rectangle(position.X, position.Y, leftArrow.GetWidth(),
		 leftArrow.GetHeight());
		foreach (ButtonEntry entry in entries) {
			// In this pass the height comes from each label's own height instead of the arrow's.
			entry.Bounds = new Rectangle(
			 leftArrow.Position.X + leftArrow.GetWidth() + 10,
			 leftArrow.Position.Y,
			 labelWidth,
			 entry.Widget.GetHeight()
			);
		}
		rightArrow.Position = new Point(
		 entries[0].Bounds.X + labelWidth + 10,
		 position.Y
		);
		rightArrowBounds = new Rectangle(rightArrow.Position.X, position.Y,
		 rightArrow.GetWidth(), rightArrow.GetHeight());
	}
	public void Update(InputState input) {
		// Cleared on every call, so callers see true only on the frame a click stepped the
		// selection.
		Activated = false;
		Rectangle cursor;
		MouseState mouse = input.GetMouse();
		// A 1×1 rectangle turns the cursor point into a rectangle hit test against the arrow
		// bounds.
		cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);
		rightHovered = cursor.Intersects(rightArrowBounds);
		leftHovered = cursor.Intersects(leftArrowBounds);
		if (rightHovered || leftHovered) {
			if (!hoverSoundPlayed) {
				SoundPlayer.Play(Sound.MenuHover);
				hoverSoundPlayed = true;
			}
		}
		else {
			hoverSoundPlayed = false;
		}
		if (rightHovered && input.WasSecondaryMouseButtonPressed()) {
			SelectNext();
			Activated = true;
		}
		if (leftHovered && input.WasSecondaryMouseButtonPressed()) {
			SelectPrevious();
			Activated = true;
		}
		// The arrows and every label are updated, although Draw shows only the selected label.
		rightArrow.Update();
		leftArrow.Update();
		foreach (ButtonEntry entry in entries) {
			entry.Widget.Update();
		}
	}
	/// <summary>
	/// Wraps past the end. With 3 entries, index 2 becomes 0.
	/// </summary>
	public void SelectNext() {
		SelectedIndex++;
		if (SelectedIndex > entries.Count - 1) {
			SelectedIndex = 0;
		}
	}
	/// <summary>
	/// Wraps below zero to the last index. With 3 entries, index 0 becomes 2.
	/// </summary>
	public void SelectPrevious() {
		SelectedIndex--;
		if (SelectedIndex < 0) {
			SelectedIndex = entries.Count - 1;
		}
	}
	public void Draw() {
		if (rightHovered) {
			rightArrow.DrawHighlighted();
		}
		else {
			rightArrow.DrawShaded();
		}
		if (leftHovered) {
			leftArrow.DrawHighlighted();
		}
		else {
			leftArrow.DrawShaded();
		}
		// Only the selected label is drawn, at the top-left corner of its bounds.
		entries[SelectedIndex].Widget.DrawShaded(
		 new Point(entries[SelectedIndex].Bounds.X,
		 entries[SelectedIndex].Bounds.Y)
		);
	}
}
