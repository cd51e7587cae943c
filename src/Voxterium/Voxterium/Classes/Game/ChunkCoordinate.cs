/*
 * Names a chunk by its grid index and maps that index into world space. The origin is the index
 * times the chunk world size from the render settings, and a chunk reaches from there along +X, +Y
 * and −Z. Equality, inequality and the hash all compare only the index.
 */
using Microsoft.Xna.Framework;

public struct ChunkCoordinate
{
    public GridCell Index;

    public ChunkCoordinate(int x, int y, int z)
    {
        Index = new GridCell(x, y, z);
    }

    public Vector3 GetOrigin()
    {
        float size = RenderSettings.GetChunkWorldSize();
        return new Vector3(Index.CellX, Index.CellY, Index.CellZ) * size;
    }

    public Vector3 GetCenter()
    {
        float half = RenderSettings.GetChunkWorldSize() / 2f;
        // Chunks extend toward −Z, so Z takes away half a chunk; with a size of 16, index (1,0,0)
        // has origin (16,0,0) and centre (24,8,−8).
        return GetOrigin() + new Vector3(half, half, -half);
    }

    public BoundingBox GetBoundingBox()
    {
        float size = RenderSettings.GetChunkWorldSize();
        Vector3 origin = GetOrigin();
        return new BoundingBox(new Vector3(origin.X, origin.Y, origin.Z - size), new Vector3(origin.X + size, origin.Y + size, origin.Z));
    }

    public override bool Equals(object obj)
    {
        return obj is ChunkCoordinate && Index == ((ChunkCoordinate)obj).Index;
    }

    public static bool operator ==(ChunkCoordinate a, ChunkCoordinate b)
    {
        return a.Index == b.Index;
    }

    public static bool operator !=(ChunkCoordinate a, ChunkCoordinate b)
    {
        return a.Index != b.Index;
    }

    public override int GetHashCode()
    {
        return Index.GetHashCode();
    }
}
