/*
 * Pins a PixelGrid, always built without a mask, to a fixed position. Per-frame stepping, dropping
 * and the two coloured animations are forwarded to the grid using that position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class PlacedGrid {
   // Members
   public Point Position;
   public PixelGrid Grid;

   //  c'tors
   public PlacedGrid( Point pos, Texture2D image, LayoutUnit unit) {
      this.Position = pos;
      this.Grid = new PixelGrid( image, unit, false);
   }
   public PlacedGrid( Point pos, int width, int height, LayoutUnit unit) {
      this.Position = pos;
      this.Grid = new PixelGrid( width, height, unit, false);
   }

   //  Getter
   public int GetWidth() {
      return Grid.GetWidth();
   }
   public int GetHeight() {
      return Grid.GetHeight();
   }

   //  Methods
   public void Update() {
      Grid.Step();
   }
   public void Drop() {
      Grid.Drop( Position);
   }
   /// <summary>
   /// Uses primary as foreground and secondary as background; DrawHighlighted uses tertiary on
   /// warning.
   /// </summary>
   public void DrawShaded() {
      Grid.AnimateColored( Position, Renderer.ColorPrimary, Renderer.ColorSecondary);
   }
   public void DrawHighlighted() {
      Grid.AnimateColored( Position, Renderer.ColorTertiary, Renderer.ColorWarning);
   }
}
