/// <summary>
/// A voxel with a mutable type and an exposure flag. TakeHit turns Armored into Damaged and returns
/// false, while any other type returns true unless it is Empty.
/// </summary>
public class Block
{
    public BlockType Type;
    public VoxelPosition Position;
    private bool _exposed;

    public Block(BlockType type, VoxelPosition position)
    {
        Type = type;
        Position = position;
    }

    public bool IsExposed() { return _exposed; }

    public void SetExposed(bool exposed) { _exposed = exposed; }

    public bool TakeHit()
    {
        if (Type != BlockType.Armored) return Type != BlockType.Empty;
        Type = BlockType.Damaged;
        return false;
    }
}
