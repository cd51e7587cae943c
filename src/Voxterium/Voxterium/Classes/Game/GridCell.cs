/// <summary>
/// An integer cell coordinate with value equality: ==, != and Equals all compare the three
/// components. The hash is built from a Triple of the same components, so equal cells hash alike.
/// WrapNegativeCoordinates adds ChunkSize once to each negative component, turning -1 into
/// ChunkSize-1. A value below -ChunkSize stays negative.
/// </summary>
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

    public bool IsSameCell(GridCell other)
    {
        if (CellX == other.CellX && CellY == other.CellY && CellZ == other.CellZ) return true;
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        return (obj is GridCell) && IsSameCell((GridCell)obj);
    }

    public static bool operator ==(GridCell a, GridCell b)
    {
        return a.IsSameCell(b);
    }

    public static bool operator !=(GridCell a, GridCell b)
    {
        return !a.IsSameCell(b);
    }

    public override int GetHashCode()
    {
        return new Triple<int, int, int>(CellX, CellY, CellZ).GetHashCode();
    }
}
