/*
 * Turns a glyph image or a plain rectangle into a grid of cells, each with a palette slot and a
 * filled flag, plus a list of fragments for the filled cells. Animate and AnimateColored reset the
 * fragments, scatter them and send them toward a start point. Step then advances the grid each
 * frame, growing new fragments into free neighbouring cells until none remain unsettled. Drop
 * switches the grid into a mode where Step only moves fragments along their directions and settles
 * nothing. Widths and heights come from the cell texture cached for the grid's layout unit.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class PixelGrid  {
   // Members
   private List<Fragment> fragments;
   /// <summary>
   /// Grid size in cells, taken from the image's pixel size or from the given width and height.
   /// </summary>
   private int columns, rows;
   /// <summary>
   /// Marks cells already taken by a fragment; CanPlaceAt refuses these.
   /// </summary>
   private bool[,] filled;
   /// <summary>
   /// Snapshot of filled as it stood right after construction.
   /// </summary>
   private bool[,] initialFill;
   private PaletteSlot[,] slots;
   /// <summary>
   /// Becomes true once a Step finds every fragment settled. Construction and Drop set it to false.
   /// </summary>
   public bool IsReady = false;
   /// <summary>
   /// Set by Drop. While it is set, Step moves fragments instead of settling them.
   /// </summary>
   private bool dropping;
   private LayoutUnit cellUnit;

   //
   //  Construktoren
   //
   public PixelGrid( Texture2D image, LayoutUnit unit, bool mask = false) {
      fragments = new List<Fragment>();
      IsReady = false;
      //
      columns = image.Width;
      rows = image.Height;
      cellUnit = unit;
      dropping = false;
      //
      filled = new bool[ columns, rows];
      initialFill = new bool[ columns, rows];
      slots = new PaletteSlot[ columns, rows];
      // Pixels are indexed [x, y], matching the loops below.
      Color[,] pixels = Renderer.GetPixelGrid( image);
      Color green = new Color( 76, 255, 0);
      Color black = new Color( 0, 0, 0);
      Color white = new Color( 255, 255, 255);
      for (int x = 0; x < columns; x++) {
         for (int y = 0; y < rows; y++) {
            filled[ x, y] = false;
            // Green cells take the Field slot but start filled only in mask mode. Black cells
            // become Normal and never fill, and white cells are Field and always start filled. Any
            // other colour leaves the slot at its default value and the cell unfilled.
            if (pixels[ x, y] == green) {
               slots[ x, y] = PaletteSlot.Field;
               if (mask) {
                  filled[ x, y] = true;
                  fragments.Add( new Fragment( new Point( x, y), mask));
               }
            }
            else if (pixels[ x, y] == black) {
               slots[ x, y] = PaletteSlot.Normal;
            }
            else if (pixels[ x, y] == white) {
               slots[ x, y] = PaletteSlot.Field;
               filled[ x, y] = true;
               fragments.Add( new Fragment( new Point( x, y), mask));
            }
            initialFill[ x, y] = filled[ x, y];
         }
      }
   }
   /// <summary>
   /// Builds a frame. For a 4x3 grid, the four corners are always filled. The six other border
   /// cells are Field and are filled only with mask. The interior cells (1,1) and (2,1) are Normal.
   /// </summary>
   public PixelGrid( int width, int height, LayoutUnit unit, bool mask = false) {
      fragments = new List<Fragment>();
      IsReady = false;
      //
      columns = width;
      rows = height;
      cellUnit = unit;
      dropping = false;
      //
      filled = new bool[ columns, rows];
      initialFill = new bool[ columns, rows];
      slots = new PaletteSlot[ columns, rows];
      //
      for (int x = 0; x < columns; x++) {
         for (int y = 0; y < rows; y++) {
            filled[ x, y] = false;
            if ((x == 0) && (y == 0) || (x == 0) && (y == rows - 1) || (y == 0) && (x == columns - 1) || (x == columns - 1) && (y == rows - 1)) {
               slots[ x, y] = PaletteSlot.Field;
               filled[ x, y] = true;
               fragments.Add( new Fragment( new Point( x, y), mask));
            }
            else if (x == 0 || x == columns - 1 || y == 0 || y == rows - 1) {
               slots[ x, y] = PaletteSlot.Field;
               if (mask) {
                  filled[ x, y] = true;
                  fragments.Add( new Fragment( new Point( x, y), mask));
               }
            }
            else {
               slots[ x, y] = PaletteSlot.Normal;
            }
            initialFill[ x, y] = filled[ x, y];
         }
      }
   }


   /// <summary>
   /// Pixel width is columns times the width of the texture cached for this unit; for example, 5
   /// columns with a 4-pixel cell give 20.
   /// </summary>
   public int GetWidth() {
      return columns * LocaleLoader.TextureCache[ cellUnit].Width;
   }
   public int GetHeight() {
      return rows * LocaleLoader.TextureCache[ cellUnit].Height;
   }

   /// <summary>
   /// Puts the grid into dropping mode and hands the offset to every fragment. While dropping, Step
   /// never sets IsReady.
   /// </summary>
   public void Drop( Point pos) {
      IsReady = false;
      dropping = true;
      foreach (Fragment fragment in fragments) {
         fragment.Move( pos, cellUnit);
      }
   }

   /// <summary>
   /// A cell is free for growth only if it lies inside the grid, is not yet filled and its slot is
   /// not Normal, so black pixels and interior cells block it.
   /// </summary>
   public bool CanPlaceAt( Point pos) {
      if (pos.X > columns - 1 || pos.Y > rows - 1) {
         return false;
      }
      if (pos.X < 0 || pos.Y < 0) {
         return false;
      }
      // Maske schon belegt?
      if (false == filled[ pos.X, pos.Y] && slots[ pos.X, pos.Y] != PaletteSlot.Normal) {
         return true;
      }
      return false;
   }

   // 
   // Update
   //
   public void Step() {
      if (IsReady) {
         return;
      }
      //
      // Objekte bewegen
      //
      if (dropping) {
         // Fade rises by 0.01 per step. The speed products are truncated to int, so a component
         // below 1 in magnitude moves nothing.
         foreach (Fragment fragment in fragments) {
            fragment.Fade += 0.01f;
            fragment.Start.X += (int)(fragment.StartDirection.X * fragment.Speed);
            fragment.Start.Y += (int)(fragment.StartDirection.Y * fragment.Speed);
            fragment.End.X += (int)(fragment.EndDirection.X * fragment.Speed);
            fragment.End.Y += (int)(fragment.EndDirection.Y * fragment.Speed);
         }
      }
      else {
         // Objekte setzen
         Boolean ready = true;
         // New fragments are collected separately because adding to fragments while enumerating it
         // would throw. They are examined from the next step on.
         List<Fragment> newFragments = new List<Fragment>();
         foreach (Fragment fragment in fragments) {
            if (false == fragment.IsReady) {
               ready = false;
               // Each unsettled step adds 0.5 and Progress is clamped at 1. A fragment starting at
               // 0 therefore reaches 1 after two steps and asks for its wind on the third.
               if (fragment.Progress >= 1) {
                  fragment.Progress = 1;
                  // Nachbaren prüfen
                  Direction wind = fragment.GetWind();
                  // A fragment settles only when its wind is None. Otherwise it stays unsettled
                  // and asks again next step, possibly spreading into another neighbour.
                  if (wind == Direction.None) {
                     fragment.IsReady = true;
                  }
                  else {
                     // Neighbour offsets: North is y-1, South is y+1, West is x-1 and East is x+1;
                     // the diagonals combine them.
                     Point pos = new Point( fragment.Position.X, fragment.Position.Y);
                     switch (wind) {
                        case Direction.None:
                           fragment.IsReady = true;
                           break;
                        case Direction.North:
                           pos.X = fragment.Position.X;
                           pos.Y = fragment.Position.Y - 1;
                           break;
                        case Direction.NorthWest:
                           pos.X = fragment.Position.X - 1;
                           pos.Y = fragment.Position.Y - 1;
                           break;
                        case Direction.West:
                           pos.X = fragment.Position.X - 1;
                           pos.Y = fragment.Position.Y;
                           break;
                        case Direction.SouthWest:
                           pos.X = fragment.Position.X - 1;
                           pos.Y = fragment.Position.Y + 1;
                           break;
                        case Direction.South:
                           pos.X = fragment.Position.X;
                           pos.Y = fragment.Position.Y + 1;
                           break;
                        case Direction.SouthEast:
                           pos.X = fragment.Position.X + 1;
                           pos.Y = fragment.Position.Y + 1;
                           break;
                        case Direction.East:
                           pos.X = fragment.Position.X + 1;
                           pos.Y = fragment.Position.Y;
                           break;
                        case Direction.NorthEast:
                           pos.X = fragment.Position.X + 1;
                           pos.Y = fragment.Position.Y - 1;
                           break;
                     }
                     if (CanPlaceAt( pos)) {
                        newFragments.Add( new Fragment( new Point( pos.X, pos.Y), false));
                        // Marking the cell at once keeps two fragments from claiming the same cell
                        // in one step.
                        filled[ pos.X, pos.Y] = true;
                     }
                  }
               }
               else {
                  fragment.Progress += 0.5f;
               }
            }
         }
         // Objekte ergänzen
         foreach (Fragment fragment in newFragments) {
            this.fragments.Add( fragment);
         }
         // ready holds only if no fragment was unsettled during this pass. Fragments added in this
         // pass keep the grid from settling until a later step.
         if (ready) {
            IsReady = true;
         }
      }
   }

   /// <summary>
   /// Runs three full passes in a fixed order. Every fragment is first reset to the start, then all
   /// are spread using the background slot, then all are sent to the start with the foreground
   /// slot.
   /// </summary>
   public void Animate( Point start, PaletteSlot foreground, PaletteSlot background) {
      // Alle Objekte zurück setzen
      foreach (Fragment fragment in fragments) {
         fragment.Reset( start, cellUnit);
      }
      // Objekte im Raum verteilen
      foreach (Fragment fragment in fragments) {
         fragment.SpreadTo( start, background, cellUnit);
      }
      // An Startposition bringen
      foreach (Fragment fragment in fragments) {
         fragment.MoveTo( start, foreground, cellUnit);
      }
   }
   /// <summary>
   /// Same three passes as Animate, using explicit colours instead of palette slots.
   /// </summary>
   public void AnimateColored( Point start, Color foreground, Color background) {
      // Alle Objekte zurück setzen
      foreach (Fragment fragment in fragments) {
         fragment.Reset( start, cellUnit);
      }
      // Objekte im Raum verteilen
      foreach (Fragment fragment in fragments) {
         fragment.SpreadTo( start, background, cellUnit);
      }
      // An Startposition bringen
      foreach (Fragment fragment in fragments) {
         fragment.MoveTo( start, foreground, cellUnit);
      }
   }
}
