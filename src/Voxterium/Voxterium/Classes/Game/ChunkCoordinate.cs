public struct ChunkCoordinate
{
}
