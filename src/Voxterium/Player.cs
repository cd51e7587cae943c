/*
 * Starts the player at one voxel's cell centre; a chunk counts as in the arena only while its
 * centre lies strictly inside a 160-unit sphere there.
 */
using Microsoft.Xna.Framework;

public static class Player
{
    public static Vector3 StartPosition = new VoxelPosition(1600, 1600, -1600).GetCellCenter();
    public static BoundingSphere ArenaSphere = new BoundingSphere(StartPosition, 160f);

    public static bool IsInArena(ChunkCoordinate chunk)
    {
        return ArenaSphere.Contains(chunk.GetCenter()) == ContainmentType.Contains;
    }
}
