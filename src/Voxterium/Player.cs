using Microsoft.Xna.Framework;

public static class Player
{
    public static Vector3 StartPosition = new VoxelPosition(1600, 1600, -1600).GetCellCenter();
    public static BoundingSphere ViewFrustum = new BoundingSphere(StartPosition, 160f);

    public static bool RegionExists(ChunkCoordinate chunk)
    {
        return ViewFrustum.Contains(chunk.GetCenter()) == ContainmentType.Contains;
    }
}
