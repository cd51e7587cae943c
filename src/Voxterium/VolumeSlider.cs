/*
 * Horizontal volume control: a label followed by a track with a knob whose pixel offset from the
 * track's left edge encodes a 0..1 fraction. A secondary-button click or drag inside the track
 * moves the knob to the cursor. ApplyValue then repositions the knob and pushes the fraction to
 * AudioPlayer for Music or to SoundPlayer for Sound. Construction, CenterIn and every knob move
 * end with ApplyValue, so the volume is reapplied on each.
 */
using Microsoft.Xna.Framework;
using Voxterium.UI.UIComponents;
using Microsoft.Xna.Framework.Input;

public sealed class VolumeSlider : IUiElement {
	public ButtonType Kind;
	Point position;
	/// <summary>
	/// Pixels from the track's left edge; GetFraction divides it by the track width.
	/// </summary>
	int knobOffset;
	public int Spacing = 10;
	int trackWidth;
	SpriteText label;
	PlacedGrid track;
	PlacedGrid knob;
	bool knobHovered;
	Rectangle knobBounds;
	Rectangle trackBounds;
	LayoutUnit layout;
	public VolumeSlider(ButtonType kind, Point location, float fraction,
	   LayoutUnit layoutUnit) {
		Kind = kind;
		position = location;
		layout = layoutUnit;
		label = new SpriteText(LocaleLoader.GetButtonLabels()[kind], layout);
		track = new PlacedGrid(new Point(position.X + label.GetTotalWidth() + this.Spacing,
		 position.Y), Renderer.SliderTrackTexture, layout);
		trackWidth = track.GetWidth();
		// The knob takes its Y from the track; ApplyValue only ever changes its X afterwards.
		knob = new PlacedGrid(track.Position, Renderer.SliderKnobTexture, layout);
		// Example: track 200 wide and fraction 0.35 → offset 70, truncated toward zero.
		knobOffset = (int) (trackWidth * fraction);
		trackBounds = new Rectangle(track.Position.X, track.Position.Y,
		 track.GetWidth(), knob.GetHeight());
		ApplyValue();
	}
	public float GetFraction() {
		return ((float) knobOffset) / track.GetWidth();
	}
	public void CenterIn(Rectangle area) {
		int halfWidth = Width / 2;
		int left = area.Width / 2 - halfWidth;
		// Y is kept; only the horizontal placement is recomputed from the area's width.
		position = new Point(left, position.Y);
		track.Position = new Point(position.X + label.GetTotalWidth() + this.Spacing,
		 position.Y);
		trackBounds = new Rectangle(track.Position.X,
		 track.Position.Y, track.GetWidth(), knob.GetHeight());
		ApplyValue();
	}
	public int Width {
		get {
			return label.GetTotalWidth() + this.Spacing + track.GetWidth();
		}
	}
	public int Left() {
		{
			return position.X;
		}
	}
	public int Bottom() {
		{
			return position.Y + label.GetHeight();
		}
	}
	public int Right() {
		{
			return track.Position.X + track.GetWidth();
		}
	}
	public int Top() {
		{
			return position.Y;
		}
	}
	public void ApplyValue() {
		int knobX = track.Position.X;
		knobX += knobOffset;
		knob.Position = new Point(knobX, knob.Position.Y);
		knobBounds = new Rectangle(knob.Position.X, knob.Position.Y,
		 knob.GetWidth(), knob.GetHeight());
		if (Kind == ButtonType.Music) {
			AudioPlayer.SetVolume(GetFraction());
		}
		if (Kind == ButtonType.Sound) {
			SoundPlayer.SetVolume(GetFraction());
		}
	}
	public void Update(InputState input) {
		Rectangle cursor;
		MouseState mouse = input.GetMouse();
		cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);
		label.Update();
		track.Update();
		knob.Update();
		if (cursor.Intersects(trackBounds)) {
			if (cursor.Intersects(knobBounds)) {
				knobHovered = true;
			}
			else {
				knobHovered = false;
			}
			if (input.WasSecondaryMouseButtonPressed()) {
				// The cursor lies inside trackBounds, so the offset is at least 0; the upper clamp
				// holds it to the track width.
				knobOffset = cursor.X - track.Position.X;
				if (knobOffset > track.GetWidth())
					knobOffset = track.GetWidth();
				ApplyValue();
			}
			else if (input.IsSecondaryMouseButtonDown()) {
				if ((SettingsFile.FlipMouseButtons ? input.GetPreviousMouse().RightButton : input.GetPreviousMouse().LeftButton) == ButtonState.Pressed) {
					knobOffset = cursor.X - track.Position.X;
					if (knobOffset > track.GetWidth())
						knobOffset = track.GetWidth();
					ApplyValue();
				}
			}
		}
		else {
			// Leaving the track clears the hover highlight and stops dragging.
			knobHovered = false;
		}
	}
	public void Draw() {
		label.DrawShaded(position);
		track.DrawShaded();
		if (knobHovered) {
			knob.DrawHighlighted();
		}
		else {
			knob.DrawShaded();
		}
	}
}
