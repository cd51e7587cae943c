public struct GridCell
{
    public int CellX;
    public int CellY;
    public int CellZ;

    public GridCell(int x, int y, int z)
    {
        CellX = x;
        CellY = y;
        CellZ = z;
    }

    public void WrapNegativeCoordinates()
    {
        if (CellX < 0) CellX += RenderSettings.ChunkSize;
        if (CellY < 0) CellY += RenderSettings.ChunkSize;
        if (CellZ < 0) CellZ += RenderSettings.ChunkSize;
    }

    public bool IsSameCell(GridCell Index)
    {
        if (CellX == Index.CellX && CellY == Index.CellY && CellZ == Index.CellZ) return true;
        return false;
    }

    public override bool Equals(object Obj)
    {
        if (Obj == null) return false;
        return (Obj is GridCell) && IsSameCell((GridCell)Obj);
    }

    public static bool operator ==(GridCell A, GridCell B)
    {
        return A.IsSameCell(B);
    }

    public static bool operator !=(GridCell A, GridCell B)
    {
        return !A.IsSameCell(B);
    }

    public override int GetHashCode()
    {
        return new Triple<int, int, int>(CellX, CellY, CellZ).GetHashCode();
    }
}
