using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

public sealed class SpriteText {
   // Members
   private string text;
   private List<PixelGrid> glyphs;
   private LayoutUnit unit;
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
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.Drop( newPos);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void Update() {
      done = true;
      foreach (PixelGrid v in glyphs) {
         v.Step();
         if (false == v.IsReady) {
            done = false;
         }
      }
   }

   public void DrawWithPowerUp( Point pos, Voxterium.Entity.FriendlyWeapons.PowerUpType powerUp) {
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.AnimateColored( newPos, Renderer.GetPowerUpColor(powerUp), Renderer.GetPowerUpColor(Voxterium.Entity.FriendlyWeapons.PowerUpType.None));
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawWithStyle( Point pos, PaletteSlot foreground, PaletteSlot background) {
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.Animate( newPos, foreground, background);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawWithColors( Point pos, Color foreground, Color background) {
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.AnimateColored( newPos, foreground, background);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public void DrawShaded( Point pos) {
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.AnimateColored( newPos, Renderer.ColorPrimary, Renderer.ColorSecondary);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }

   public void DrawHighlighted( Point pos) {
      Point newPos = pos;
      foreach (PixelGrid v in glyphs) {
         v.AnimateColored( newPos, Renderer.ColorTertiary, Renderer.ColorWarning);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
   }
   public int GetTotalWidth() {
      int width = 0;
      foreach (PixelGrid v in glyphs) {
         width += v.GetWidth() + BitmapFont.GetSpacing( unit);
      }
      return width - BitmapFont.GetSpacing( unit);
   }

   public int GetHeight() {
      return glyphs[ 0].GetHeight();
   }
}
