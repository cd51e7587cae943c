/*
 * Defines two vertex layouts: one holding position, normal and color, and one that adds a texture
 * coordinate. Each struct builds a static VertexDeclaration once, in its static constructor. It
 * returns that declaration through the IVertexType interface, so vertex data is read in the
 * fields' declared order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Voxterium.Modeling
{
  public struct VertexColor : Microsoft.Xna.Framework.Graphics.IVertexType
  {
    public Vector3 Position;
    public Vector3 Normal;
    public Color Color;
    public static readonly VertexDeclaration VertexDeclaration;

    public VertexColor(Vector3 position, Vector3 normal, Color color)
    {
      this.Position = position;
      this.Normal = normal;
      this.Color = color;
    }

    static VertexColor()
    {
      // Offsets follow the field sizes: two Vector3 fields take 12 bytes each, so Color starts at
      // 24, and reordering the fields would break the match.
      VertexDeclaration = new VertexDeclaration(
        new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
        new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
        new VertexElement(24, VertexElementFormat.Color, VertexElementUsage.Color, 0));
    }

    /// <summary>
    /// The explicit interface member hands the shared static declaration to code that sees the
    /// struct only as IVertexType.
    /// </summary>
    Microsoft.Xna.Framework.Graphics.VertexDeclaration
    Microsoft.Xna.Framework.Graphics.IVertexType.VertexDeclaration => VertexDeclaration;
  }

  public struct VertexColorTexture : Microsoft.Xna.Framework.Graphics.IVertexType
  {
    public Vector3 Position;
    public Vector3 Normal;
    public Vector2 TextureCoord;
    public Color Color;
    public static readonly VertexDeclaration VertexDeclaration;

    public VertexColorTexture(Vector3 position, Vector3 normal, Vector2 textureCoord, Color color)
    {
      this.Position = position;
      this.Normal = normal;
      this.TextureCoord = textureCoord;
      this.Color = color;
    }

    static VertexColorTexture()
    {
      // Here the 8-byte Vector2 coordinate sits at offset 24, which moves the packed Color to
      // offset 32.
      VertexDeclaration = new VertexDeclaration(
        new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
        new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
        new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        new VertexElement(32, VertexElementFormat.Color, VertexElementUsage.Color, 0));
    }

    Microsoft.Xna.Framework.Graphics.VertexDeclaration
    Microsoft.Xna.Framework.Graphics.IVertexType.VertexDeclaration => VertexDeclaration;
  }
}
