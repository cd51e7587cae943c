/*
 * Loads a fixed-cell pixel font either from an XML description plus a sprite sheet, or from a
 * built-in sheet layout. Each glyph is cut into its own texture and gets a masked PixelGrid. Both
 * constructors crop through CropGlyph, which reads the current GlyphWidth and GlyphHeight and
 * records each glyph's sheet cell. The cell size must therefore be set before cropping, and Save
 * can later write the cells back to XML. Lookups of unknown characters fall back to the space
 * glyph. The static helpers give per-layout row counts and the gap that SpriteText adds between
 * glyphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.IO;

using System.Xml;



public sealed class BitmapFont : IDisposable {
   // Members
   string name;
   /// <summary>
   /// Cell size in pixels used by CropGlyph. The texture constructor crops with these defaults,
   /// while the file constructor overwrites both before it crops anything.
   /// </summary>
   public int GlyphHeight = 6, GlyphWidth = 5;
   /// <summary>
   /// Glyph textures owned by this font; Dispose releases them.
   /// </summary>
   Dictionary<char,Texture2D> characters = new Dictionary<char,Texture2D>();
   /// <summary>
   /// One masked PixelGrid per character, built so that its keys match those of characters.
   /// </summary>
   Dictionary<char,PixelGrid> grids = new Dictionary<char,PixelGrid>();
   /// <summary>
   /// Maps each cropped texture back to its sheet cell (X from the row attribute, Y from column) so
   /// Save can write the positions out again.
   /// </summary>
   Dictionary<Texture2D,Point> cells = new Dictionary<Texture2D,Point>();



   //  C'tors
   public BitmapFont( string fontName, string path) {
      // load from file
      StreamReader reader = new StreamReader( path + fontName + ".xml");
      string content = reader.ReadToEnd();
      content = content.Replace( "7” “Sz1UI5tTGmSaiwq7NfZD", string.Empty);
      reader.Close();
      //
      XmlDocument xmlDoc = new XmlDocument();
      // With no resolver set, external DTDs or entities referenced by the file are not fetched
      // during LoadXml.
      xmlDoc.XmlResolver = null;
      xmlDoc.LoadXml( content);
      XmlNode root = xmlDoc.DocumentElement;
      //
      XmlNode node = root.SelectSingleNode( "name");
      name = node.InnerText;
      node = root.SelectSingleNode( "image");
      string image = node.InnerText; 
      // The image name is resolved relative to the same folder as the XML file.
      Texture2D gridTexture = ContentLoader.LoadTexture( path + image);
      //
      node = root.SelectSingleNode( "height");
      // The height element feeds GlyphWidth and the spacing element feeds GlyphHeight. Save writes
      // the same pairing, so a saved file reloads with identical cell dimensions.
      GlyphWidth = int.Parse( node.InnerText);
      node = root.SelectSingleNode( "spacing");
      GlyphHeight = int.Parse( node.InnerText);
      //
      //  Characters eintragen
      characters.Clear();
      grids.Clear();
      node = root.SelectSingleNode( "characters");
      XmlNodeList characterList = node.SelectNodes( "character");
      int cellX,cellY;
      string key;
      foreach (XmlNode xmlNode in characterList) {
         // row selects the horizontal cell and column the vertical one. With 5x6 cells, row 3 and
         // column 1 crop the 5x6 rectangle starting at pixel (15, 6).
         cellX = int.Parse( xmlNode.Attributes["row"].InnerText);
         cellY = int.Parse( xmlNode.Attributes["column"].InnerText);
         key = xmlNode.InnerText;
         // An empty character element stands for the space glyph. For longer text, only the first
         // char becomes the key.
         if (key == string.Empty) {
            key = " ";
         }
         // Any exception while cropping or adding skips just that entry. For a repeated character,
         // Add throws, so the first definition is kept.
         try {
            characters.Add( key[0], this.CropGlyph( cellX, cellY, gridTexture));
         }
         catch (Exception) {
            //  Eintrag schon vorhanden?
         }
      }
      //  Alle Character in Maske laden
      foreach (char c in characters.Keys) {
         // Grids are built only after every glyph is cropped, giving grids the same keys as
         // characters. The sheet is disposed afterwards because each glyph texture holds its own
         // pixel data set through SetData.
         grids.Add( c, new PixelGrid( characters[c], Renderer.CenterSlot, true));
      }
      //
      gridTexture.Dispose();
   }

   /// <summary>
   /// Builds the default font from a sheet laid out as a grid 10 cells wide at the default 5x6 cell
   /// size. Digits sit on cell row 0, A to Z span rows 1 to 3 followed by . / % :, and row 4 holds
   /// space ! + _ -. The sheet must therefore cover at least 50x30 pixels. The passed texture is
   /// not disposed here.
   /// </summary>
   public BitmapFont( Texture2D defaultFont) {
      // characters is replaced with a fresh dictionary, while grids keeps the instance from its
      // field initializer.
      characters = new Dictionary<char,Texture2D>();
      name = "default";
      characters.Add( '0', CropGlyph( 0, 0, defaultFont));
      characters.Add( '1', CropGlyph( 1, 0, defaultFont));
      characters.Add( '2', CropGlyph( 2, 0, defaultFont));
      characters.Add( '3', CropGlyph( 3, 0, defaultFont));
      characters.Add( '4', CropGlyph( 4, 0, defaultFont));
      characters.Add( '5', CropGlyph( 5, 0, defaultFont));
      characters.Add( '6', CropGlyph( 6, 0, defaultFont));
      // Example: '7' comes from cell (7, 0), which is the 5x6 rectangle starting at pixel (35, 0).
      characters.Add( '7', CropGlyph( 7, 0, defaultFont));
      characters.Add( '8', CropGlyph( 8, 0, defaultFont));
      characters.Add( '9', CropGlyph( 9, 0, defaultFont));
      characters.Add( 'A', CropGlyph( 0, 1, defaultFont));
      characters.Add( 'B', CropGlyph( 1, 1, defaultFont));
      characters.Add( 'C', CropGlyph( 2, 1, defaultFont));
      characters.Add( 'D', CropGlyph( 3, 1, defaultFont));
      characters.Add( 'E', CropGlyph( 4, 1, defaultFont));
      characters.Add( 'F', CropGlyph( 5, 1, defaultFont));
      characters.Add( 'G', CropGlyph( 6, 1, defaultFont));
      characters.Add( 'H', CropGlyph( 7, 1, defaultFont));
      characters.Add( 'I', CropGlyph( 8, 1, defaultFont));
      characters.Add( 'J', CropGlyph( 9, 1, defaultFont));
      characters.Add( 'K', CropGlyph( 0, 2, defaultFont));
      characters.Add( 'L', CropGlyph( 1, 2, defaultFont));
      characters.Add( 'M', CropGlyph( 2, 2, defaultFont));
      characters.Add( 'N', CropGlyph( 3, 2, defaultFont));
      characters.Add( 'O', CropGlyph( 4, 2, defaultFont));
      characters.Add( 'P', CropGlyph( 5, 2, defaultFont));
      characters.Add( 'Q', CropGlyph( 6, 2, defaultFont));
      characters.Add( 'R', CropGlyph( 7, 2, defaultFont));
      characters.Add( 'S', CropGlyph( 8, 2, defaultFont));
      characters.Add( 'T', CropGlyph( 9, 2, defaultFont));
      characters.Add( 'U', CropGlyph( 0, 3, defaultFont));
      characters.Add( 'V', CropGlyph( 1, 3, defaultFont));
      characters.Add( 'W', CropGlyph( 2, 3, defaultFont));
      characters.Add( 'X', CropGlyph( 3, 3, defaultFont));
      characters.Add( 'Y', CropGlyph( 4, 3, defaultFont));
      characters.Add( 'Z', CropGlyph( 5, 3, defaultFont));
      characters.Add( '.', CropGlyph( 6, 3, defaultFont));
      characters.Add( '/', CropGlyph( 7, 3, defaultFont));
      characters.Add( '%', CropGlyph( 8, 3, defaultFont));
      characters.Add( ':', CropGlyph( 9, 3, defaultFont));
      characters.Add( ' ', CropGlyph( 0, 4, defaultFont));
      characters.Add( '!', CropGlyph( 1, 4, defaultFont));
      characters.Add( '+', CropGlyph( 2, 4, defaultFont));
      characters.Add( '_', CropGlyph( 3, 4, defaultFont));
      characters.Add( '-', CropGlyph( 4, 4, defaultFont));
      //
      grids.Add( '0', new PixelGrid( characters[ '0'], Renderer.CenterSlot, true));
      // Each character added above gets a masked PixelGrid from its glyph, so the two dictionaries
      // end up with the same keys.
      grids.Add( '1', new PixelGrid( characters[ '1'], Renderer.CenterSlot, true));
      grids.Add( '2', new PixelGrid( characters[ '2'], Renderer.CenterSlot, true));
      grids.Add( '3', new PixelGrid( characters[ '3'], Renderer.CenterSlot, true));
      grids.Add( '4', new PixelGrid( characters[ '4'], Renderer.CenterSlot, true));
      grids.Add( '5', new PixelGrid( characters[ '5'], Renderer.CenterSlot, true));
      grids.Add( '6', new PixelGrid( characters[ '6'], Renderer.CenterSlot, true));
      grids.Add( '7', new PixelGrid( characters[ '7'], Renderer.CenterSlot, true));
      grids.Add( '8', new PixelGrid( characters[ '8'], Renderer.CenterSlot, true));
      grids.Add( '9', new PixelGrid( characters[ '9'], Renderer.CenterSlot, true));
      grids.Add( 'A', new PixelGrid( characters[ 'A'], Renderer.CenterSlot, true));
      grids.Add( 'B', new PixelGrid( characters[ 'B'], Renderer.CenterSlot, true));
      grids.Add( 'C', new PixelGrid( characters[ 'C'], Renderer.CenterSlot, true));
      grids.Add( 'D', new PixelGrid( characters[ 'D'], Renderer.CenterSlot, true));
      grids.Add( 'E', new PixelGrid( characters[ 'E'], Renderer.CenterSlot, true));
      grids.Add( 'F', new PixelGrid( characters[ 'F'], Renderer.CenterSlot, true));
      grids.Add( 'G', new PixelGrid( characters[ 'G'], Renderer.CenterSlot, true));
      grids.Add( 'H', new PixelGrid( characters[ 'H'], Renderer.CenterSlot, true));
      grids.Add( 'I', new PixelGrid( characters[ 'I'], Renderer.CenterSlot, true));
      grids.Add( 'J', new PixelGrid( characters[ 'J'], Renderer.CenterSlot, true));
      grids.Add( 'K', new PixelGrid( characters[ 'K'], Renderer.CenterSlot, true));
      grids.Add( 'L', new PixelGrid( characters[ 'L'], Renderer.CenterSlot, true));
      grids.Add( 'M', new PixelGrid( characters[ 'M'], Renderer.CenterSlot, true));
      grids.Add( 'N', new PixelGrid( characters[ 'N'], Renderer.CenterSlot, true));
      grids.Add( 'O', new PixelGrid( characters[ 'O'], Renderer.CenterSlot, true));
      grids.Add( 'P', new PixelGrid( characters[ 'P'], Renderer.CenterSlot, true));
      grids.Add( 'Q', new PixelGrid( characters[ 'Q'], Renderer.CenterSlot, true));
      grids.Add( 'R', new PixelGrid( characters[ 'R'], Renderer.CenterSlot, true));
      grids.Add( 'S', new PixelGrid( characters[ 'S'], Renderer.CenterSlot, true));
      grids.Add( 'T', new PixelGrid( characters[ 'T'], Renderer.CenterSlot, true));
      grids.Add( 'U', new PixelGrid( characters[ 'U'], Renderer.CenterSlot, true));
      grids.Add( 'V', new PixelGrid( characters[ 'V'], Renderer.CenterSlot, true));
      grids.Add( 'W', new PixelGrid( characters[ 'W'], Renderer.CenterSlot, true));
      grids.Add( 'X', new PixelGrid( characters[ 'X'], Renderer.CenterSlot, true));
      grids.Add( 'Y', new PixelGrid( characters[ 'Y'], Renderer.CenterSlot, true));
      grids.Add( 'Z', new PixelGrid( characters[ 'Z'], Renderer.CenterSlot, true));
      grids.Add( '.', new PixelGrid( characters[ '.'], Renderer.CenterSlot, true));
      grids.Add( '/', new PixelGrid( characters[ '/'], Renderer.CenterSlot, true));
      grids.Add( '%', new PixelGrid( characters[ '%'], Renderer.CenterSlot, true));
      grids.Add( ':', new PixelGrid( characters[ ':'], Renderer.CenterSlot, true));
      grids.Add( ' ', new PixelGrid( characters[ ' '], Renderer.CenterSlot, true));
      grids.Add( '!', new PixelGrid( characters[ '!'], Renderer.CenterSlot, true));
      grids.Add( '+', new PixelGrid( characters[ '+'], Renderer.CenterSlot, true));
      grids.Add( '_', new PixelGrid( characters[ '_'], Renderer.CenterSlot, true));
      grids.Add( '-', new PixelGrid( characters[ '-'], Renderer.CenterSlot, true));
   }

   // Getter
   public string GetFontName() {
      return name;
   }
   /// <summary>
   /// Unknown characters fall back to the space glyph. If no space entry exists, for example after
   /// Dispose, the indexer throws KeyNotFoundException.
   /// </summary>
   public Texture2D GetGlyph( char c) {
      if (characters.ContainsKey( c)) {
         return characters[ c];
      }
      return characters[ ' '];
   }
   /// <summary>
   /// Checks characters but reads grids. This works because both constructors give the two
   /// dictionaries the same keys.
   /// </summary>
   public PixelGrid GetGlyphGrid( char c) {
      if (characters.ContainsKey( c)) {
         return grids[ c];
      }
      return grids[ ' '];
   }

   /// <summary>
   /// Writes only the XML description, to ContentLoader.LanguageFolder. The image element is
   /// derived as name plus .png, and the sheet image itself is not written.
   /// </summary>
   public void Save() {
      XmlDocument doc = new XmlDocument();
      XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
      // DocumentElement is still null here, so the declaration is added as the first node, ahead
      // of the root appended next.
      doc.InsertBefore( dec, doc.DocumentElement);
      //
      XmlElement node, root;
      XmlText text;
      root = doc.CreateElement( "font");
      doc.AppendChild( root);
      node = doc.CreateElement( "name");
      text = doc.CreateTextNode( name);
      root.AppendChild( node);
      node.AppendChild( text);
      //
      node = doc.CreateElement( "image");
      text = doc.CreateTextNode( name + ".png");
      root.AppendChild( node);
      node.AppendChild( text);
      //
      node = doc.CreateElement( "height");
      // GlyphWidth goes under height and GlyphHeight under spacing, mirroring what the loading
      // constructor reads.
      text = doc.CreateTextNode( GlyphWidth.ToString());
      root.AppendChild( node);
      node.AppendChild( text);
      //
      node = doc.CreateElement( "spacing");
      text = doc.CreateTextNode( GlyphHeight.ToString());
      root.AppendChild( node);
      node.AppendChild( text);
      //
      XmlNode chars = doc.CreateElement("characters");
      //
      foreach (KeyValuePair<char,Texture2D> glyph in characters) {
         XmlAttribute row, col;
         row = doc.CreateAttribute("row");
         col = doc.CreateAttribute("column");
         // Every glyph texture was produced by CropGlyph, so cells has an entry for it. row gets
         // the horizontal cell index and column the vertical one, matching how the constructor
         // reads them.
         row.Value = cells[glyph.Value].X.ToString();
         col.Value= cells[glyph.Value].Y.ToString();
         node = doc.CreateElement("character");
         // A space key is saved as a whitespace-only text node. LoadXml with default settings does
         // not keep such a node, so on reload the element reads as empty and the constructor maps
         // it back to a space.
         text = doc.CreateTextNode( glyph.Key.ToString());
         node.AppendChild( text);
         node.Attributes.Append( row);
         node.Attributes.Append( col);
         chars.AppendChild( node);
      }
      root.AppendChild( chars);
      doc.Save( ContentLoader.LanguageFolder + name + ".xml");
   }

   /// <summary>
   /// Disposes every glyph texture and empties both dictionaries. Afterwards GetGlyph and
   /// GetGlyphGrid throw, because their space fallback is gone.
   /// </summary>
   public void Dispose() {
      //  Character-Texturen löschen
      foreach (KeyValuePair<char,Texture2D> glyph in characters) {
         glyph.Value.Dispose();
      }
      characters.Clear();
      //
      grids.Clear();
   }

   /// <summary>
   /// Copies one GlyphWidth by GlyphHeight cell out of the sheet into a new texture on
   /// Renderer.Device and remembers which cell it came from. The cell must lie inside the sheet, or
   /// GetData throws.
   /// </summary>
   public Texture2D CropGlyph( int cellX, int cellY, Texture2D sheet) {
      // Gridgröße bestimmen
      Rectangle rect = new Rectangle( cellX * GlyphWidth, cellY * GlyphHeight, GlyphWidth, GlyphHeight);
      Color[] data = new Color[ GlyphHeight * GlyphWidth];
      sheet.GetData( 0, rect, data, 0, GlyphHeight * GlyphWidth);
      //
      Texture2D glyph = new Texture2D( Renderer.Device, GlyphWidth, GlyphHeight);
      glyph.SetData( data);
      // Keyed by the new texture instance, which is how Save later recovers the cell.
      cells[glyph] = new Point( cellX, cellY);
      return glyph;
   }
   // statics
   public static int GetRowCount( LayoutUnit unit) {
      switch (unit) {
         case LayoutUnit.Medium:
            return 1;
         case LayoutUnit.Small:
            return 1;
         case LayoutUnit.Big:
            return 1;
         case LayoutUnit.Tiny:
            return 1;
         case LayoutUnit.SmallTime:
            return 1;
         case LayoutUnit.TinyTime:
            return 3;
         case LayoutUnit.BigTime:
            return 3;
      }
      return 0;
   }
   /// <summary>
   /// This is the gap SpriteText adds after each glyph's width when laying out and measuring text;
   /// units not listed get no gap.
   /// </summary>
   public static int GetSpacing( LayoutUnit unit) {
      switch (unit) {
         case LayoutUnit.Medium:
            return 1;
         case LayoutUnit.Small:
            return 2;
         case LayoutUnit.Big:
            return 3;
         case LayoutUnit.Tiny:
            return 4;
         case LayoutUnit.SmallTime:
            return 4;
         case LayoutUnit.TinyTime:
            return 4;
         case LayoutUnit.BigTime:
            return 4;
      }
      return 0;
   }
}
