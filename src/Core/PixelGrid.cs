using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class PixelGrid  {
   // Members
   private List<Fragment> m_Objects;
   private int xMask, yMask;
   private bool[,] MASK;
   private bool[,] m_FullMask;
   private PaletteSlot[,] SPRINGS;
   public bool IsReady = false;
   private bool m_Destroy;
   private LayoutUnit m_CharSet;

   //
   //  Construktoren
   //
   public PixelGrid( Texture2D @image, LayoutUnit @cType, bool @mask = false) {
      m_Objects = new List<Fragment>();
      IsReady = false;
      //
      xMask = @image.Width;
      yMask = @image.Height;
      m_CharSet = @cType;
      m_Destroy = false;
      //
      MASK = new bool[ xMask, yMask];
      m_FullMask = new bool[ xMask, yMask];
      SPRINGS = new PaletteSlot[ xMask, yMask];
      Color[,] map = Renderer.GetPixelGrid( @image);
      Color gColor = new Color( 76, 255, 0);
      Color bColor = new Color( 0, 0, 0);
      Color rColor = new Color( 255, 255, 255);
      for (int x = 0; x < xMask; x++) {
         for (int y = 0; y < yMask; y++) {
            MASK[ x, y] = false;
            if (map[ x, y] == gColor) {
               SPRINGS[ x, y] = PaletteSlot.Field;
               if (@mask) {
                  MASK[ x, y] = true;
                  m_Objects.Add( new Fragment( new Point( x, y), @mask));
               }
            }
            else if (map[ x, y] == bColor) {
               SPRINGS[ x, y] = PaletteSlot.Normal;
            }
            else if (map[ x, y] == rColor) {
               SPRINGS[ x, y] = PaletteSlot.Field;
               MASK[ x, y] = true;
               m_Objects.Add( new Fragment( new Point( x, y), @mask));
            }
            m_FullMask[ x, y] = MASK[ x, y];
         }
      }
   }
   public PixelGrid( int @w, int @h, LayoutUnit @cType, bool @mask = false) {
      m_Objects = new List<Fragment>();
      IsReady = false;
      //
      xMask = @w;
      yMask = @h;
      m_CharSet = @cType;
      m_Destroy = false;
      //
      MASK = new bool[ xMask, yMask];
      m_FullMask = new bool[ xMask, yMask];
      SPRINGS = new PaletteSlot[ xMask, yMask];
      //
      for (int x = 0; x < xMask; x++) {
         for (int y = 0; y < yMask; y++) {
            MASK[ x, y] = false;
            if ((x == 0) && (y == 0) || (x == 0) && (y == yMask - 1) || (y == 0) && (x == xMask - 1) || (x == xMask - 1) && (y == yMask - 1)) {
               SPRINGS[ x, y] = PaletteSlot.Field;
               MASK[ x, y] = true;
               m_Objects.Add( new Fragment( new Point( x, y), @mask));
            }
            else if (x == 0 || x == xMask - 1 || y == 0 || y == yMask - 1) {
               SPRINGS[ x, y] = PaletteSlot.Field;
               if (@mask) {
                  MASK[ x, y] = true;
                  m_Objects.Add( new Fragment( new Point( x, y), @mask));
               }
            }
            else {
               SPRINGS[ x, y] = PaletteSlot.Normal;
            }
            m_FullMask[ x, y] = MASK[ x, y];
         }
      }
   }


   public int GetWidth() {
      return xMask * LocaleLoader.TextureCache[ m_CharSet].Width;
   }
   public int GetHeight() {
      return yMask * LocaleLoader.TextureCache[ m_CharSet].Height;
   }

   public void Drop( Point @pos) {
      IsReady = false;
      m_Destroy = true;
      foreach (Fragment m in m_Objects) {
         m.Move( @pos, m_CharSet);
      }
   }

   public bool CanPlaceAt( Point @pos) {
      if (@pos.X > xMask - 1 || @pos.Y > yMask - 1) {
         return false;
      }
      if (@pos.X < 0 || @pos.Y < 0) {
         return false;
      }
      // Maske schon belegt?
      if (false == MASK[ @pos.X, @pos.Y] && SPRINGS[ @pos.X, @pos.Y] != PaletteSlot.Normal) {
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
      if (m_Destroy) {
         foreach (Fragment m in m_Objects) {
            m.Divergenz += 0.01f;
            m.Start.X += (int)(m.Richtung.X * m.Speed);
            m.Start.Y += (int)(m.Richtung.Y * m.Speed);
            m.End.X += (int)(m.Terrain.X * m.Speed);
            m.End.Y += (int)(m.Terrain.Y * m.Speed);
         }
      }
      else {
         // Objekte setzen
         Boolean ready = true;
         List<Fragment> temp = new List<Fragment>();
         foreach (Fragment m in m_Objects) {
            if (false == m.IsReady) {
               ready = false;
               if (m.Progress >= 1) {
                  m.Progress = 1;
                  // Nachbaren prüfen
                  Direction wind = m.GetWind();
                  if (wind == Direction.None) {
                     m.IsReady = true;
                  }
                  else {
                     Point pos = new Point( m.Position.X, m.Position.Y);
                     switch (wind) {
                        case Direction.None:
                           m.IsReady = true;
                           break;
                        case Direction.North:
                           pos.X = m.Position.X;
                           pos.Y = m.Position.Y - 1;
                           break;
                        case Direction.NorthWest:
                           pos.X = m.Position.X - 1;
                           pos.Y = m.Position.Y - 1;
                           break;
                        case Direction.West:
                           pos.X = m.Position.X - 1;
                           pos.Y = m.Position.Y;
                           break;
                        case Direction.SouthWest:
                           pos.X = m.Position.X - 1;
                           pos.Y = m.Position.Y + 1;
                           break;
                        case Direction.South:
                           pos.X = m.Position.X;
                           pos.Y = m.Position.Y + 1;
                           break;
                        case Direction.SouthEast:
                           pos.X = m.Position.X + 1;
                           pos.Y = m.Position.Y + 1;
                           break;
                        case Direction.East:
                           pos.X = m.Position.X + 1;
                           pos.Y = m.Position.Y;
                           break;
                        case Direction.NorthEast:
                           pos.X = m.Position.X + 1;
                           pos.Y = m.Position.Y - 1;
                           break;
                     }
                     if (CanPlaceAt( pos)) {
                        temp.Add( new Fragment( new Point( pos.X, pos.Y), false));
                        MASK[ pos.X, pos.Y] = true;
                     }
                  }
               }
               else {
                  m.Progress += 0.5f;
               }
            }
         }
         // Objekte ergänzen
         foreach (Fragment m in temp) {
            this.m_Objects.Add( m);
         }
         if (ready) {
            IsReady = true;
         }
      }
   }

   public void Animate( Point @start, PaletteSlot @end, PaletteSlot @bg) {
      // Alle Objekte zurück setzen
      foreach (Fragment m in m_Objects) {
         m.Reset( @start, m_CharSet);
      }
      // Objekte im Raum verteilen
      foreach (Fragment m in m_Objects) {
         m.SpreadTo( @start, @bg, m_CharSet);
      }
      // An Startposition bringen
      foreach (Fragment m in m_Objects) {
         m.MoveTo( @start, @end, m_CharSet);
      }
   }
   public void AnimateColored( Point @start, Color @end, Color @bg) {
      // Alle Objekte zurück setzen
      foreach (Fragment m in m_Objects) {
         m.Reset( @start, m_CharSet);
      }
      // Objekte im Raum verteilen
      foreach (Fragment m in m_Objects) {
         m.SpreadTo( @start, @bg, m_CharSet);
      }
      // An Startposition bringen
      foreach (Fragment m in m_Objects) {
         m.MoveTo( @start, @end, m_CharSet);
      }
   }
}
