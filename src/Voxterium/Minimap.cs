/*
 * Draws a square radar in the bottom-right corner, with a red dot for each spawn record and a
 * yellow dot for the camera. Update must run before Draw: it sizes the area from the viewport and
 * block texture, and projects each position onto the X–Z plane around Player.StartPosition so that
 * the arena sphere's radius spans half the width.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Minimap
{
    private List<SettingsRecord> map;
    private List<Point> points = new List<Point>();
    private Rectangle area;
    private Texture2D block;

    public Minimap(List<SettingsRecord> map)
    {
        this.map = map;
        block = LocaleLoader.TextureCache[Renderer.MiniMapSlot];
    }

    public void Update()
    {
        // 32 block widths square with a 10-pixel margin; a 4-pixel block gives 128×128.
        int size = block.Width * 32;
        area = new Rectangle(Renderer.Device.Viewport.Width - size - 10, Renderer.Device.Viewport.Height - size - 10, size, size);
        points.Clear();
        foreach (SettingsRecord spawn in map)
        {
            points.Add(ToMap(new VoxelPosition(spawn.CenterX, spawn.CenterY, spawn.CenterZ).GetCellCenter()));
        }
        // The camera dot is added last, which is how Draw picks it out for yellow.
        points.Add(ToMap(Renderer.Camera.GetPosition()));
    }

    private Point ToMap(Vector3 position)
    {
        Vector3 offset = (position - Player.StartPosition) * (area.Width / 2f / Player.ArenaSphere.Radius);
        // World Z becomes screen Y, and height is dropped.
        return new Point(area.Center.X + (int)offset.X, area.Center.Y + (int)offset.Z);
    }

    public void Draw()
    {
        Renderer.MainSpriteBatch.Draw(block, area, Color.Black * 0.5f);
        for (int i = 0; i < points.Count; i++)
        {
            Rectangle dot = new Rectangle(points[i].X - block.Width / 2, points[i].Y - block.Height / 2, block.Width, block.Height);
            Renderer.MainSpriteBatch.Draw(block, dot, i == points.Count - 1 ? Renderer.Palette[PaletteSlot.Yellow] : Renderer.Palette[PaletteSlot.Red]);
        }
    }
}
