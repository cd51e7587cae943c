/*
 * Names one block by its chunk coordinate and its cell within that chunk, and converts between
 * that pair, global block indices and world positions. World Z runs opposite to cell Z, so origins
 * subtract along Z and the chunk's Z index is negated. Equality and hashing compare both parts.
 */
using Microsoft.Xna.Framework;

public struct VoxelPosition
{
	public ChunkCoordinate Chunk;

	public GridCell Block;

	public VoxelPosition(ChunkCoordinate chunk, int x, int y, int z)
	{
		this.Chunk = chunk;
		this.Block = new GridCell(x, y, z);
	}

	public VoxelPosition(int x, int y, int z)
	{
		int count = RenderSettings.ChunkSize;
		// Adding count before the remainder makes small negatives wrap: x = -3 with a chunk size
		// of 16 gives cell 13 and chunk (-3 - 13) / 16 = -1. Below -count the remainder is still
		// negative when WrapNegativeCoordinates is called.
		int cellX = (x + count) % count;
		int cellY = (y + count) % count;
		int cellZ = (z + count) % count;
		this.Block = new GridCell(cellX, cellY, cellZ);
		this.Block.WrapNegativeCoordinates();
		// Z is negated, so z = 20 with a chunk size of 16 gives cell 4 and chunk Z -1.
		this.Chunk = new ChunkCoordinate((x - this.Block.CellX) / count, (y - this.Block.CellY) / count, -(z - this.Block.CellZ) / count);
	}

	public int LocalX()
	{
		return this.Block.CellX;
	}

	public int LocalY()
	{
		return this.Block.CellY;
	}

	public int LocalZ()
	{
		return this.Block.CellZ;
	}

	public Vector3 GetCellCenter()
	{
		Vector3 vector = this.GetCellOrigin();
		vector.X += RenderSettings.Scale / 2f;
		vector.Y += RenderSettings.Scale / 2f;
		// Z is subtracted because a block extends toward negative world Z from its origin.
		vector.Z -= RenderSettings.Scale / 2f;
		return vector;
	}

	public Vector3 GetCellOrigin()
	{
		Vector3 vector = this.Chunk.GetOrigin();
		return new Vector3(vector.X + (float)this.Block.CellX * RenderSettings.Scale, vector.Y + (float)this.Block.CellY * RenderSettings.Scale, vector.Z - (float)this.Block.CellZ * RenderSettings.Scale);
	}

	public GridCell ToBlockIndex()
	{
		// This inverts the global-coordinate constructor: chunk Z -1 and cell 4 give -(-1)·16 + 4
		// = 20.
		return new GridCell(this.Chunk.Index.CellX * RenderSettings.ChunkSize + this.Block.CellX, this.Chunk.Index.CellY * RenderSettings.ChunkSize + this.Block.CellY, -this.Chunk.Index.CellZ * RenderSettings.ChunkSize + this.Block.CellZ);
	}

	public BoundingBox GetBounds()
	{
		System.Collections.Generic.List<Vector3> list = new System.Collections.Generic.List<Vector3>();
		list.Add(this.GetCellOrigin());
		list.Add(new Vector3(this.GetCellOrigin().X + RenderSettings.Scale, this.GetCellOrigin().Y + RenderSettings.Scale, this.GetCellOrigin().Z - RenderSettings.Scale));
		return BoundingBox.CreateFromPoints(list);
	}

	public bool IsSameBlock(VoxelPosition other)
	{
		return this.Chunk == other.Chunk && this.Block == other.Block;
	}

	public override bool Equals(object obj)
	{
		return obj != null && obj is VoxelPosition && this.IsSameBlock((VoxelPosition)obj);
	}

	public static bool operator ==(VoxelPosition left, VoxelPosition right)
	{
		return left.IsSameBlock(right);
	}

	public static bool operator !=(VoxelPosition left, VoxelPosition right)
	{
		return !left.IsSameBlock(right);
	}

	public override int GetHashCode()
	{
		return new Pair<ChunkCoordinate, GridCell>(this.Chunk, this.Block).GetHashCode();
	}
}
