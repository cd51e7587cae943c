/*
 * One block of a grid-based picture that can be animated apart. The constructor places it at a
 * grid cell with Progress at 1 or 0. Reset, which Move also calls, turns that cell into a pixel
 * origin from a start point and the block texture size. The SpreadTo and MoveTo overloads then
 * draw the block scaled by Progress and faded by Fade. Reset or Move has to run before any
 * drawing, because DrawBlock measures from origin. GetWind hands out each of eight directions at
 * most once per fragment, tracked in a bitmask.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Fragment {
   private static Random random = new Random();
   public Point Position, Start, End;
   public Vector2 StartDirection, EndDirection;
   public float Speed, Progress, Fade;
   public bool IsReady;
   private Point origin;
   /// <summary>
   /// Bit i set means Direction value i + 1 has already been handed out by GetWind.
   /// </summary>
   private int triedWinds;

   public Fragment( Point @cell, bool @mask) {
      Position = @cell;
      Progress = @mask ? 1f : 0f;
   }

   /// <summary>
   /// Counts the untried bits, picks one of them uniformly, marks it tried and returns it as
   /// Direction (i + 1); once all eight are used it returns Direction.None.
   /// </summary>
   public Direction GetWind() {
      int free = 0;
      for (int i = 0; i < 8; i++) {
         if ((triedWinds & (1 << i)) == 0) {
            free++;
         }
      }
      if (free == 0) {
         return Direction.None;
      }
      int pick = random.Next( free);
      for (int i = 0; i < 8; i++) {
         // The && short-circuits, so pick counts down only on free bits: with bits 0 and 2 set and
         // pick 1, bit 1 is passed over, bit 2 is skipped and bit 3 is taken, returning
         // (Direction)4.
         if ((triedWinds & (1 << i)) == 0 && pick-- == 0) {
            triedWinds |= 1 << i;
            return (Direction)(i + 1);
         }
      }
      return Direction.None;
   }

   public void Move( Point @pos, LayoutUnit @unit) {
      Reset( @pos, @unit);
      double angle = random.NextDouble() * MathHelper.TwoPi;
      StartDirection = new Vector2( (float)Math.Cos( angle), (float)Math.Sin( angle));
      // The end direction is the start angle turned by up to 0.25 radians either way.
      angle += (random.NextDouble() - 0.5) * 0.5;
      EndDirection = new Vector2( (float)Math.Cos( angle), (float)Math.Sin( angle));
      // Between 1 and 4 times the block width; an 8-pixel block gives 8 to 32.
      Speed = LocaleLoader.TextureCache[ @unit].Width * (1f + (float)random.NextDouble() * 3f);
      Fade = 0;
   }

   public void Reset( Point @start, LayoutUnit @unit) {
      Texture2D block = LocaleLoader.TextureCache[ @unit];
      // Cell (3,2) with 8×8 blocks from start (100,50) gives origin (124,66).
      origin = new Point( @start.X + Position.X * block.Width, @start.Y + Position.Y * block.Height);
   }

   public void SpreadTo( Point @start, Color @color, LayoutUnit @unit) {
      // Half a block width, but at least 1 pixel, so a 1-pixel block still gets an offset.
      int shadow = Math.Max( 1, LocaleLoader.TextureCache[ @unit].Width / 2);
      DrawBlock( new Point( Start.X + shadow, Start.Y + shadow), @color, @unit);
   }

   public void SpreadTo( Point @start, PaletteSlot @color, LayoutUnit @unit) {
      SpreadTo( @start, Renderer.Palette[ @color], @unit);
   }

   public void MoveTo( Point @start, Color @color, LayoutUnit @unit) {
      DrawBlock( End, @color, @unit);
   }

   public void MoveTo( Point @start, PaletteSlot @color, LayoutUnit @unit) {
      MoveTo( @start, Renderer.Palette[ @color], @unit);
   }

   private void DrawBlock( Point @offset, Color @color, LayoutUnit @unit) {
      Texture2D block = LocaleLoader.TextureCache[ @unit];
      // The block shrinks about its centre: at Progress 0.5 an 8-pixel block draws 4 pixels wide,
      // shifted (8 − 4) / 2 = 2 to stay centred. Fade 0 is opaque, and 1 or more is fully
      // transparent.
      int w = (int)(block.Width * Progress);
      int h = (int)(block.Height * Progress);
      Rectangle rect = new Rectangle( origin.X + @offset.X + (block.Width - w) / 2, origin.Y + @offset.Y + (block.Height - h) / 2, w, h);
      Renderer.MainSpriteBatch.Draw( block, rect, @color * MathHelper.Clamp( 1f - Fade, 0f, 1f));
   }
}
