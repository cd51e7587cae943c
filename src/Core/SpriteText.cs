using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

public sealed class SpriteText {
   // Members
   private string text;
   private List<PixelGrid> views;
   private LayoutUnit type;
   private bool IsReady;


   // C'tors
   public SpriteText( string @w, LayoutUnit @ct) {
      views = new List<PixelGrid>();
      text = @w;
      type = @ct;
      //
      for (int i = 0; i < @w.Length; i++) {
         views.Add( new PixelGrid( LocaleLoader.GetGlyphTexture( @w[ i]), type, false));
      }
   }

   public bool IsDone() {
      return IsReady;
   }
   // Methods
   public void Draw( Point @pos) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.Drop( newPos);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }
   public void Update() {
      IsReady = true;
      foreach (PixelGrid v in views) {
         v.Step();
         if (false == v.IsReady) {
            IsReady = false;
         }
      }
   }

   public void DrawWithPowerUp( Point @pos, Voxterium.Entity.FriendlyWeapons.PowerUpType @typ) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.AnimateColored( newPos, Renderer.GetPowerUpColor(@typ), Renderer.GetPowerUpColor(Voxterium.Entity.FriendlyWeapons.PowerUpType.None));
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }
   public void DrawWithStyle( Point @pos, PaletteSlot @from, PaletteSlot @to) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.Animate( newPos, @from, @to);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }
   public void DrawWithColors( Point @pos, Color @from, Color @to) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.AnimateColored( newPos, @from, @to);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }
   public void DrawShaded( Point @pos) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.AnimateColored( newPos, Renderer.ColorPrimary, Renderer.ColorSecondary);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }

   public void DrawHighlighted( Point @pos) {
      Point newPos = @pos;
      foreach (PixelGrid v in views) {
         v.AnimateColored( newPos, Renderer.ColorTertiary, Renderer.ColorWarning);
         newPos.X += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
   }
   public int GetTotalWidth() {
      int width = 0;
      foreach (PixelGrid v in views) {
         width += v.GetWidth() + BitmapFont.GetSpacing( type);
      }
      return width - BitmapFont.GetSpacing( type);
   }

   public int GetHeight() {
      return views[ 0].GetHeight();
   }
}
