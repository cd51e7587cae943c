/*
 * Holds blocks in a list under one overall box. Intersect returns every block whose position
 * bounds a sphere touches, or none when the sphere misses that box.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

public class VisibilityGraph
{
    private BoundingBox _bounds;
    private List<Block> _blocks = new List<Block>();

    public VisibilityGraph(BoundingBox bounds)
    {
        _bounds = bounds;
    }

    public void Add(Block block) { _blocks.Add(block); }

    public void Remove(Block block) { _blocks.Remove(block); }

    public List<Block> Intersect(BoundingSphere sphere)
    {
        List<Block> hits = new List<Block>();
        if (!sphere.Intersects(_bounds)) return hits;
        foreach (Block block in _blocks)
        {
            if (sphere.Intersects(block.Position.GetBounds())) hits.Add(block);
        }
        return hits;
    }
}
