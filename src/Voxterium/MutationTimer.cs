/*
 * Counts down a quarantine period and then drives repeated world mutations. It starts paused:
 * Resume starts the count, and seconds = 0 disables it for good. While counting, Update refreshes
 * RemainingFraction and the percentage text. When time runs out it sets isMutating, starts camera
 * coupling, and from then on mutates the world every MutationRate seconds by a random count. Each
 * mutation runs a caption through an Appearing→Holding→Fading→Off phase sequence. Draw reads the
 * fraction, pulse and phase that Update leaves behind.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public sealed class MutationTimer {
	TimeSpan elapsed;
	bool disabled;
	bool paused;
	int remainingMilliseconds;
	int totalMilliseconds;
	public float RemainingFraction;
	TextLine quarantineText;
	TextLine percentText;
	TextLine imminentText;
	SpriteText mutationText;
	public bool isMutating;
	MutationPhase phase;
	/// <summary>
	/// Counts down from 1.0 once per update: Holding subtracts 0.1 (about 10 updates), Fading
	/// subtracts 0.01 (about 100).
	/// </summary>
	float phaseTimer;
	/// <summary>
	/// Triangle wave between 0 and 1, moving 0.01 per update and reversing at each end. It is the
	/// lerp factor for the flashing colours.
	/// </summary>
	float pulse;
	bool pulseRising;
	public MutationTimer(int seconds) {
		paused = true;
		remainingMilliseconds = (seconds * 1000);
		totalMilliseconds = remainingMilliseconds;
		elapsed = TimeSpan.Zero;
		quarantineText = new TextLine(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Quarentine]);
		percentText = new TextLine("00%");
		imminentText = new TextLine(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.MutationImminent]);
		isMutating = false;
		phase = MutationPhase.Off;
		phaseTimer = 1.0f;
		// A disabled timer makes both Update and Draw return immediately.
		disabled = (seconds == 0);
		pulse = 0;
		pulseRising = true;
	}
	public void Resume() {
		paused = false;
	}
	public void Update(GameTime gameTime) {
		if (disabled)
			return;
		if (paused)
			return;
		// The pulse advances per call rather than per elapsed time, so its speed follows the
		// update rate.
		if (pulseRising) {
			pulse += 0.01f;
			if (pulse > 1.0f) {
				pulseRising = false;
				pulse = 1.0f;
			}
		}
		else {
			pulse -= 0.01f;
			if (pulse < 0) {
				pulseRising = true;
				pulse = 0;
			}
		}
		if (!isMutating) {
			elapsed += gameTime.ElapsedGameTime;
			// Example: total 60000 ms and 15000 ms elapsed → 45000 ms remaining, fraction 0.75,
			// text "75%".
			remainingMilliseconds = totalMilliseconds - ((int) elapsed.TotalMilliseconds);
			RemainingFraction = 1 - (((float) elapsed.TotalMilliseconds) / ((float) totalMilliseconds));
			if (RemainingFraction < 0) {
				RemainingFraction = 0;
			}
			// The cast truncates, so a fraction of 0.999 shows as 99%.
			int percent = (int) (RemainingFraction * 100.0f);
			percentText.SetText(percent.ToString() + "%");
			// Triggers only once remaining drops below zero. Resetting elapsed makes the first
			// mutation interval start from zero.
			if (remainingMilliseconds < 0) {
				remainingMilliseconds = 0;
				isMutating = true;
				Renderer.Camera.StartCoupling(3, Renderer.Camera.State);
				elapsed = TimeSpan.Zero;
			}
		}
		else {
			elapsed += gameTime.ElapsedGameTime;
			// Subtracting the interval instead of zeroing keeps the overshoot. With a 5 s rate,
			// 5.2 s elapsed leaves 0.2 s.
			if (elapsed > TimeSpan.FromSeconds(SessionManager.Current.GetLevel().Controls.Values[LevelSetting.MutationRate])) {
				elapsed -= TimeSpan.FromSeconds(SessionManager.Current.GetLevel().Controls.Values[LevelSetting.MutationRate]);
				phase = MutationPhase.Appearing;
				// Next's upper bound is exclusive, so the count is 1..MaxMutations inclusive.
				SessionManager.Current.GetWorld().Mutate(Renderer.Rng.Next(1, SessionManager.Current.GetLevel().Controls.Values[LevelSetting.MaxMutations] + 1));
				// A fresh caption replaces any caption still mid-phase and restarts at Appearing.
				mutationText = new SpriteText(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.MutationOccured], Renderer.BottomRightSlot);
			}
			// The phases are checked in sequence within one call, so a phase change also runs the
			// new phase's step in the same update.
			if (phase == MutationPhase.Appearing) {
				mutationText.Update();
				if (mutationText.IsDone()) {
					phase = MutationPhase.Holding;
					phaseTimer = 1.0f;
				}
			}
			if (phase == MutationPhase.Holding) {
				mutationText.Update();
				phaseTimer -= 0.1f;
				if (phaseTimer < 0) {
					phase = MutationPhase.Fading;
					float width, height, x, y;
					Point position;
					Viewport viewport = Renderer.Device.Viewport;
					width = viewport.Width;
					height = Renderer.Device.Viewport.Height;
					x = (width / 2) - mutationText.GetTotalWidth() / 2;
					y = (height / 4) - mutationText.GetHeight() / 2;
					position = new Point(((int) (x)), ((int) (y)));
					mutationText.Draw(position);
					phaseTimer = 1.0f;
				}
			}
			if (phase == MutationPhase.Fading) {
				phaseTimer -= 0.01f;
				mutationText.Update();
				if (phaseTimer < 0) {
					phase = MutationPhase.Off;
				}
			}
		}
	}
	public void Draw() {
		if (paused || disabled)
			return;
		int screenWidth, quarantineWidth, percentWidth, percentTop, imminentTop;
		Color flashBack, flashFore;
		int imminentWidth, screenHeight;
		float textX, textY;
		Point textPosition;
		Viewport viewport = Renderer.Device.Viewport;
		screenWidth = viewport.Width;
		// Width estimate: (length+1) × (width of the first glyph + spacing). Example: 9
		// characters, 16-pixel glyph, spacing 2 → 180 pixels, drawn at screenWidth−190.
		quarantineWidth = (quarantineText.GetText().Length + 1) *
		 (LocaleLoader.GetGlyphSprite(quarantineText.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
		percentWidth = (percentText.GetText().Length + 1) *
		 (LocaleLoader.GetGlyphSprite(percentText.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
		percentTop = LocaleLoader.GetGlyphSprite(quarantineText.GetText()[0]).GetHeight() + 20;
		// Example: glyph height 16 → percentTop 36, imminentTop 36+36+20 = 92.
		imminentTop = percentTop + percentTop + 20;
		flashBack = Color.Lerp(Renderer.Palette[PaletteSlot.NightBlue], Renderer.Palette[PaletteSlot.Grey], pulse);
		flashFore = Color.Lerp(Renderer.Palette[PaletteSlot.Yellow], Renderer.Palette[PaletteSlot.Red], pulse);
		// Three colour stages: above 50% uses the White/NightBlue slots, above 25% uses
		// NightBlue/Orange, and below that the pulse-blended flashing colours.
		if (RemainingFraction > 0.5f) {
			quarantineText.DrawTextStyled(new Point(screenWidth - quarantineWidth - 10, 10), PaletteSlot.White, PaletteSlot.NightBlue);
			percentText.DrawTextStyled(new Point(screenWidth - percentWidth - 10, percentTop), PaletteSlot.White, PaletteSlot.NightBlue);
		}
		else if (RemainingFraction > 0.25f) {
			quarantineText.DrawTextStyled(new Point(screenWidth - quarantineWidth - 10, 10), PaletteSlot.NightBlue, PaletteSlot.Orange);
			percentText.DrawTextStyled(new Point(screenWidth - percentWidth - 10, percentTop), PaletteSlot.NightBlue, PaletteSlot.Orange);
		}
		else {
			quarantineText.DrawTextColored(new Point(screenWidth - quarantineWidth - 10, 10), flashFore, flashBack);
			percentText.DrawTextColored(new Point(screenWidth - percentWidth - 10, percentTop), flashFore, flashBack);
		}
		if (isMutating) {
			imminentWidth = (imminentText.GetText().Length + 1) *
			 (LocaleLoader.GetGlyphSprite(imminentText.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
			imminentText.DrawTextColored(new Point(screenWidth - imminentWidth - 10, imminentTop), flashFore, flashBack);
			// While a phase is active, the caption is centred horizontally at a quarter of the
			// screen height in the flashing colours.
			if (phase != MutationPhase.Off) {
				screenHeight = Renderer.Device.Viewport.Height;
				textX = (screenWidth / 2) - mutationText.GetTotalWidth() / 2;
				textY = (screenHeight / 4) - mutationText.GetHeight() / 2;
				textPosition = new Point(((int) (textX)), ((int) (textY)));
				mutationText.DrawWithColors(textPosition, flashFore, flashBack);
			}
		}
	}
}
