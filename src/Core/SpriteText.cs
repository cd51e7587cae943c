/*
 * Lays out a string as a row of unmasked PixelGrids, one per character taken from the locale glyph
 * textures, and drives them together. Each draw method walks the glyphs left to right, advancing x
 * by the glyph's width plus the unit's spacing. Update steps every glyph and reports done once all
 * of them are ready.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

public sealed class SpriteText {
   // Members
   private string text;
   private List<PixelGrid> glyphs;
   private LayoutUnit unit;
   /// <summary>
   /// False until an Update finds every glyph ready.
   /// </summary>
   private bool done;


   // C'tors
   public SpriteText( string text, LayoutUnit unit) {
      glyphs = new List<PixelGrid>();
      this.text = text;
      this.unit = unit;
      //
      for (int i = 0; i < text.Length; i++) {
         glyphs.Add( new PixelGrid( LocaleLoader.GetGlyphTexture( text[ i]), unit, false));
      }
   }

   public bool IsDone() {
      return done;
   }
   // Methods
   public void Draw( Point pos) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         glyph.Drop( glyphPos);
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void Update() {
      // Starts true and is cleared by any glyph that is not ready, so each frame's result covers
      // all glyphs. Empty text counts as done.
      done = true;
      foreach (PixelGrid glyph in glyphs) {
         glyph.Step();
         if (false == glyph.IsReady) {
            done = false;
         }
      }
   }

   public void DrawWithPowerUp( Point pos, Voxterium.Entity.FriendlyWeapons.PowerUpType powerUp) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         // The background is always the colour of the None power-up.
         glyph.AnimateColored( glyphPos, Renderer.GetPowerUpColor(powerUp), Renderer.GetPowerUpColor(Voxterium.Entity.FriendlyWeapons.PowerUpType.None));
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawWithStyle( Point pos, PaletteSlot foreground, PaletteSlot background) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         glyph.Animate( glyphPos, foreground, background);
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawWithColors( Point pos, Color foreground, Color background) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         glyph.AnimateColored( glyphPos, foreground, background);
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawShaded( Point pos) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         glyph.AnimateColored( glyphPos, Renderer.ColorPrimary, Renderer.ColorSecondary);
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }

   public void DrawHighlighted( Point pos) {
      Point glyphPos = pos;
      foreach (PixelGrid glyph in glyphs) {
         glyph.AnimateColored( glyphPos, Renderer.ColorTertiary, Renderer.ColorWarning);
         glyphPos.X += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   /// <summary>
   /// Sums width plus spacing per glyph and removes the trailing gap. Three 20-pixel glyphs with
   /// spacing 2 give 66 - 2 = 64; empty text yields minus the spacing.
   /// </summary>
   public int GetTotalWidth() {
      int width = 0;
      foreach (PixelGrid glyph in glyphs) {
         width += glyph.GetWidth() + BitmapFont.GetSpacing( unit);
      }
      return width - BitmapFont.GetSpacing( unit);
   }

   public int GetHeight() {
      // Uses the first glyph's height, so empty text throws ArgumentOutOfRangeException.
      return glyphs[ 0].GetHeight();
   }
}
