/*
 * Holds one cubic region of ChunkSize³ voxel blocks, tracks which blocks are exposed to empty
 * space, and meshes those blocks into GPU buffers for drawing. Block edits go through TrySetBlock
 * and ClearBlock, which keep the exposed, reproducing and bonus lists, the world's fire-position
 * and turret registries, and the visibility graph in step with the block array. UpdateReproduction
 * grows new blocks into empty neighbouring cells through the world's SetBlock. RebuildMesh must
 * run afterwards for the drawn geometry to show any change. Lookups that fall outside the region
 * are delegated to the owning VoxelWorld.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Modeling;

public sealed class Chunk : IComparable, IDisposable
{
    /// <summary>
    /// The world that the voxel chunk belongs to.
    /// </summary>
    private VoxelWorld _world;

    /// <summary>
    /// The region that this chunk belongs to.
    /// </summary>
    private ChunkCoordinate _region;

    /// <summary>
    /// The voxel blocks that make up this chunk.
    /// </summary>
    private Block[, ,] _blocks;

    /// <summary>
    /// The exposed voxel blocks that are meshed.
    /// </summary>
    private List<Block> _activeBlocks;

    /// <summary>
    /// The bonus blocks of the chunk.
    /// </summary>
    private List<Block> _bonusBlocks;

    /// <summary>
    /// The blocks that may reproduce.
    /// </summary>
    private List<Block> _reproducingBlocks;

    /// <summary>
    /// The voxel blocks queued to be created.
    /// </summary>
    private Dictionary<VoxelPosition, BlockType> _blocksToCreate;

    /// <summary>
    /// Set in UpdateReproduction as the distance from the region centre to the camera. CompareTo
    /// sorts on it, so it is only as current as the last reproduction pass.
    /// </summary>
    public float DistanceToPlayer;

    /// <summary>
    /// Element counts of the current GPU buffers. Both are zero whenever no buffers exist, and Draw
    /// relies on this to skip the chunk.
    /// </summary>
    private int _vertexCount;
    private int _indexCount;
    private DynamicVertexBuffer _vertexBuffer;
    private DynamicIndexBuffer _indexBuffer;

    /// <summary>
    /// Spatial index of every non-empty block, kept in step by TrySetBlock and ClearBlock. The
    /// world queries it with spheres for blasts and player contact.
    /// </summary>
    private VisibilityGraph _visibility;

    /// <summary>
    /// Initializes a new voxel chunk
    /// </summary>
    /// <param name="world">The world that the voxel chunk belongs to.</param>
    /// <param name="region">The region that the voxel chunk belongs to.</param>
    public Chunk(VoxelWorld world, ChunkCoordinate region)
    {
        // Set the defaults for the voxel chunk.
        this._world = world;
        this._region = region;
        this._blocksToCreate = new Dictionary<VoxelPosition, BlockType>();
        this._activeBlocks = new List<Block>();
        this._bonusBlocks = new List<Block>();
        this._reproducingBlocks = new List<Block>();

        // Every cell gets its own Block object here and keeps it for the chunk's lifetime. Setting
        // or clearing a cell only changes its Type, so the same instances can be added to and
        // removed from the lists and the visibility graph.
        this._blocks = new Block[RenderSettings.ChunkSize, RenderSettings.ChunkSize, RenderSettings.ChunkSize];
        for (int x = 0; x < RenderSettings.ChunkSize; x++)
            for (int y = 0; y < RenderSettings.ChunkSize; y++)
                for (int z = 0; z < RenderSettings.ChunkSize; z++)
                    this._blocks[x, y, z] = new Block(BlockType.Empty, new VoxelPosition(this._region, x, y, z));

        _visibility = new VisibilityGraph(_region.GetBoundingBox());
    }

    public VisibilityGraph GetVisibilityGraph() { return _visibility; }

    /// <summary>
    /// The comparison is reversed, using the other chunk's distance against this one's, so
    /// List.Sort puts farther chunks first. For example, distances 10 and 50 sort as 50 then 10. A
    /// null argument counts as smaller, and a non-Chunk compares equal.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null) return 1;
        Chunk other = obj as Chunk;
        if (other != null)
        {
            return other.DistanceToPlayer.CompareTo(DistanceToPlayer);
        }
        return 0;
    }

    public int CountBonusBlocks() { return _bonusBlocks.Count; }

    /// <summary>
    /// Callers need CountBonusBlocks to be above zero, because the random index is drawn from the
    /// bonus list.
    /// </summary>
    public Vector3 GetRandomBonusPosition() { return _bonusBlocks[Renderer.Rng.Next(0, _bonusBlocks.Count)].Position.GetCellOrigin(); }

    public void UpdateReproduction(GameTime gameTime)
    {
        // The distance is refreshed before the early returns, so chunk sorting stays current even
        // for chunks that do not grow this pass.
        Renderer.Camera.Refresh();
        DistanceToPlayer = Vector3.Distance(GetKey().GetCenter(), Renderer.Camera.GetPosition());
        if (_reproducingBlocks.Count == 0) return;

        // Growth stops once the exposed-block count reaches the Growth setting as a percentage of
        // 256. For example, 64 exposed blocks gives 25, so a Growth of 25 or less blocks
        // reproduction.
        float activePercent = ((_activeBlocks.Count / 256f) * 100f);
        int activePercentRounded = (int)activePercent;
        if (activePercentRounded >= SessionManager.Current.GetSettings().Values[LevelSetting.Growth]) return;

        int reproduceRoll, chanceRoll;
        VoxelPosition blockPosition, newPosition;
        bool typeChosen;
        int direction;

        // Each eligible block reproduces with probability 1 in the list's count, so on average
        // about one block per pass grows, whatever the list size.
        foreach (Block blk in _reproducingBlocks)
        {
            if (blk.Type == BlockType.Reproducing || blk.Type == BlockType.Armored || blk.Type == BlockType.Damaged)
            {
                // seed for repoducing blocks.
                reproduceRoll = RenderSettings.Rng.Next(0, _reproducingBlocks.Count);
                if (reproduceRoll == 0)
                {
                    // Picks one of the six face neighbours in global cell coordinates. The result
                    // may lie in another chunk, which GetBlockType and the world's SetBlock both
                    // handle.
                    direction = RenderSettings.Rng.Next(0, 6);
                    blockPosition = blk.Position;
                    newPosition = blockPosition;

                    switch (direction)
                    {
                        case 0:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX - 1, newPosition.ToBlockIndex().CellY, newPosition.ToBlockIndex().CellZ);
                            break;
                        case 1:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX + 1, newPosition.ToBlockIndex().CellY, newPosition.ToBlockIndex().CellZ);
                            break;
                        case 2:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX, newPosition.ToBlockIndex().CellY - 1, newPosition.ToBlockIndex().CellZ);
                            break;
                        case 3:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX, newPosition.ToBlockIndex().CellY + 1, newPosition.ToBlockIndex().CellZ);
                            break;
                        case 4:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX, newPosition.ToBlockIndex().CellY, newPosition.ToBlockIndex().CellZ - 1);
                            break;
                        case 5:
                            newPosition = new VoxelPosition(newPosition.ToBlockIndex().CellX, newPosition.ToBlockIndex().CellY, newPosition.ToBlockIndex().CellZ + 1);
                            break;
                    }

                    // The target must not already be queued in this pass and must be empty. For
                    // cells outside this region the emptiness check goes to the world, which
                    // reports Empty for chunks that do not exist.
                    if (newPosition != blockPosition && !_blocksToCreate.ContainsKey(newPosition) && GetBlockType(newPosition.ToBlockIndex()) == BlockType.Empty)
                    {
                        typeChosen = false;

                        // Bonus Block Setup.
                        chanceRoll = RenderSettings.Rng.Next(0, SessionManager.Current.GetSettings().Values[LevelSetting.Bonus]);
                        if (SessionManager.Current.GetSettings().Values[LevelSetting.Bonus] == 0) chanceRoll = 1;

                        // Create Bonus if allowed.
                        if (chanceRoll == 0)
                        {
                            _blocksToCreate.Add(newPosition, BlockType.Bonus);
                            typeChosen = true;
                        }

                        // Armored and damaged blocks do not spawn new armored blocks by chance.
                        if (blk.Type != BlockType.Armored && blk.Type != BlockType.Damaged && SessionManager.Current.GetSettings().Values[LevelSetting.ArmoredBlocks] == 1 && !typeChosen)
                        {
                            chanceRoll = RenderSettings.Rng.Next(0, SessionManager.Current.GetSettings().Values[LevelSetting.ArmoredChance]);
                            if (chanceRoll == 0)
                            {
                                _blocksToCreate.Add(newPosition, BlockType.Armored);
                                typeChosen = true;
                            }
                        }

                        // Weapon Block Setup.
                        if (SessionManager.Current.GetSettings().Values[LevelSetting.DefenseBlocks] == 1 && !typeChosen)
                        {
                            chanceRoll = RenderSettings.Rng.Next(0, SessionManager.Current.GetSettings().Values[LevelSetting.DefenseChance]);
                            if (chanceRoll == 0)
                            {
                                _blocksToCreate.Add(newPosition, BlockType.Weapon);
                                typeChosen = true;
                            }
                        }

                        // Armored and damaged blocks spread armored blocks.
                        if (blk.Type == BlockType.Armored || blk.Type == BlockType.Damaged)
                        {
                            if (!typeChosen)
                            {
                                _blocksToCreate.Add(newPosition, BlockType.Armored);
                                typeChosen = true;
                                continue;
                            }
                        }
                        if (!typeChosen)
                            _blocksToCreate.Add(newPosition, BlockType.Reproducing);
                    }
                }
            }
        }

        // Add the blocks that were created.
        foreach (KeyValuePair<VoxelPosition, BlockType> kvp in _blocksToCreate)
        {
            _world.SetBlock(kvp.Key, kvp.Value);
        }

        _blocksToCreate.Clear();
    }

    /// <summary>
    /// Returns only the neighbours that lie across this chunk's faces. An interior block yields an
    /// empty list, a block on one face yields one cell, and a corner block yields three. For
    /// example, local X 0 adds global cell X-1. Same-chunk neighbours are handled elsewhere by
    /// MarkNeighborsDirty.
    /// </summary>
    public List<VoxelPosition> GetNeighbors(VoxelPosition r)
    {
        List<VoxelPosition> neighbors = new List<VoxelPosition>();
        GridCell cell = r.ToBlockIndex();

        if (r.LocalX() == 0)
            neighbors.Add(new VoxelPosition(cell.CellX - 1, cell.CellY, cell.CellZ));

        if (r.LocalX() == RenderSettings.ChunkSize - 1)
            neighbors.Add(new VoxelPosition(cell.CellX + 1, cell.CellY, cell.CellZ));

        if (r.LocalZ() == 0)
            neighbors.Add(new VoxelPosition(cell.CellX, cell.CellY, cell.CellZ - 1));

        if (r.LocalZ() == RenderSettings.ChunkSize - 1)
            neighbors.Add(new VoxelPosition(cell.CellX, cell.CellY, cell.CellZ + 1));

        if (r.LocalY() == 0)
            neighbors.Add(new VoxelPosition(cell.CellX, cell.CellY - 1, cell.CellZ));

        if (r.LocalY() == RenderSettings.ChunkSize - 1)
            neighbors.Add(new VoxelPosition(cell.CellX, cell.CellY + 1, cell.CellZ));

        return neighbors;
    }

    /// <summary>
    /// Re-triangulates the current chunk.
    /// </summary>
    public void RebuildMesh()
    {
        // Old buffers are released before rebuilding. Only exposed blocks are meshed, and the
        // running short counter is threaded through each BlockMeshBuilder call so appended faces
        // index into the shared vertex list. Indices are 16-bit.
        ReleaseBuffers();
        List<VertexColorTexture> vertices = new List<VertexColorTexture>();
        List<short> indices = new List<short>();
        short shortHelper = 0;

        foreach (Block blk in _activeBlocks)
        {
            if (blk.Type != BlockType.Empty)
            {
                shortHelper = BlockMeshBuilder.AddVoxelFacesColored(this, blk, vertices, indices, shortHelper);
            }
        }
        // With no vertices no buffers are created, and the counts stay zero from ReleaseBuffers,
        // so Draw skips the chunk.
        if (vertices.Count > 0)
        {
            this._vertexBuffer = new DynamicVertexBuffer(Renderer.Device, typeof(VertexColorTexture),
                vertices.Count, BufferUsage.WriteOnly);
            this._vertexBuffer.SetData<VertexColorTexture>(vertices.ToArray());
            this._indexBuffer = new DynamicIndexBuffer(Renderer.Device, IndexElementSize.SixteenBits,
                indices.Count, BufferUsage.WriteOnly);
            this._indexBuffer.SetData<short>(indices.ToArray());
            this._vertexCount = vertices.Count;
            this._indexCount = indices.Count;
        }
    }

    /// <summary>
    /// Disposes of the voxel chunk and its resources.
    /// </summary>
    public void Dispose()
    {
        // Remove the vertex and index buffers.
        ReleaseBuffers();
    }

    /// <summary>
    /// Returns the voxel blocks in the chunk.
    /// </summary>
    /// <returns>The voxel blocks in the chunk.</returns>
    public Block[, ,] GetCells()
    {
        return this._blocks;
    }

    /// <summary>
    /// Returns the bounding box of the voxel chunk.
    /// </summary>
    /// <returns>The bounding box of the voxel chunk.</returns>
    public BoundingBox GetBounds()
    {
        return _region.GetBoundingBox();
    }

    public ChunkCoordinate GetKey()
    {
        return this._region;
    }

    /// <summary>
    /// Returns the type of the voxel block at the specified index location.
    /// </summary>
    /// <param name="cell">The index of the voxel block.</param>
    /// <returns>The type of the voxel block located at the specified index location.</returns>
    public BlockType GetBlockType(GridCell cell)
    {
        // Takes a global cell. If it lies in this region it is read from the local array;
        // otherwise the world answers, returning Empty when that chunk does not exist.
        VoxelPosition position = new VoxelPosition(cell.CellX, cell.CellY, cell.CellZ);
        if (position.Chunk == _region)
        {
            return this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type;
        }
        return _world.GetBlockAt(position);
    }

    /// <summary>
    /// Returns the type of the voxel block at the specified index location.
    /// </summary>
    /// <param name="x">The block's X index location.</param>
    /// <param name="y">The block's Y index location.</param>
    /// <param name="z">The block's Z index location.</param>
    /// <returns>The type of the voxel block located at the specified index location.</returns>
    public BlockType GetBlockTypeAtCoords(int x, int y, int z)
    {
        VoxelPosition position = new VoxelPosition(x, y, z);
        if (position.Chunk == _region)
        {
            return this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type;
        }
        return _world.GetBlockAt(position);
    }

    /// <summary>
    /// Assumes the position lies in this chunk, since its local indices are used directly. It only
    /// fills empty cells and returns false otherwise. On success it increments the CurrentBytes
    /// statistic.
    /// </summary>
    public bool TrySetBlock(VoxelPosition position, BlockType type)
    {
        if (this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type != BlockType.Empty) return false;

        SessionManager.Current.GetStats().CurrentBytes++;

        this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type = type;
        // The block's own exposure is recomputed before its neighbours', so the new block joins
        // _activeBlocks if it touches empty space. Neighbours that it now covers may leave that
        // list.
        UpdateExposure(position.LocalX(), position.LocalY(), position.LocalZ());
        MarkNeighborsDirty(position);

        // Reproducing and Armored blocks join the reproduction list. A Bonus block becomes a world
        // fire position, and a Weapon block registers a turret at its position.
        if (type == BlockType.Reproducing)
            this._reproducingBlocks.Add(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);
        else if (type == BlockType.Bonus)
        {
            this._bonusBlocks.Add(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);
            this._world.AddFirePosition(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Position);
        }
        else if (type == BlockType.Armored)
            this._reproducingBlocks.Add(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);
        else if (type == BlockType.Weapon)
            this._world.AddShooter(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Position);

        _visibility.Add(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);

        return true;
    }

    public void ClearBlock(VoxelPosition position)
    {
        // Only remove block if the block exists and is not empty.
        if (this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type == BlockType.Empty)
            return;

        SessionManager.Current.GetStats().CurrentBytes--;

        BlockType oldType = this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type;
        // Type is set to Empty before exposure updates. This takes the cell out of _activeBlocks
        // and lets its neighbours see the gap and become exposed.
        this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Type = BlockType.Empty;
        UpdateExposure(position.LocalX(), position.LocalY(), position.LocalZ());
        MarkNeighborsDirty(position);

        // Removal covers the same three types that UpdateReproduction lets spread.
        if (oldType == BlockType.Reproducing || oldType == BlockType.Armored || oldType == BlockType.Damaged)
            this._reproducingBlocks.Remove(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);

        if (oldType == BlockType.Bonus)
        {
            this._bonusBlocks.Remove(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);
            this._world.RemoveFirePosition(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Position);
        }

        // The turret is not removed here. The world schedules its removal and blasts the area
        // around the cell.
        if (oldType == BlockType.Weapon)
            this._world.ScheduleShooterRemoval(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()].Position);

        _visibility.Remove(this._blocks[position.LocalX(), position.LocalY(), position.LocalZ()]);
    }

    /// <summary>
    /// Picks a random exposed block and promotes it: Static becomes Reproducing and Reproducing
    /// becomes Armored. Other types leave the chunk unchanged. Clearing first is needed because
    /// TrySetBlock refuses non-empty cells, and the pair also moves the block between the type
    /// lists. Finally the chunk is queued for a mesh rebuild.
    /// </summary>
    public void Mutate()
    {
        if (_activeBlocks.Count == 0) return;
        Block blk = _activeBlocks[Renderer.Rng.Next(0, _activeBlocks.Count)];
        if (blk.Type != BlockType.Static && blk.Type != BlockType.Reproducing) return;
        BlockType next = blk.Type == BlockType.Static ? BlockType.Reproducing : BlockType.Armored;
        ClearBlock(blk.Position);
        TrySetBlock(blk.Position, next);
        _world.MarkChunkDirty(blk);
    }

    /// <summary>
    /// Recomputes the exposure of all six face neighbours, locally or through the world for cells
    /// in other chunks. It does not itself queue a mesh rebuild.
    /// </summary>
    public void MarkNeighborsDirty(VoxelPosition position)
    {
        GridCell cell = position.ToBlockIndex();
        MarkDirtyAt(new VoxelPosition(cell.CellX, cell.CellY - 1, cell.CellZ));
        MarkDirtyAt(new VoxelPosition(cell.CellX, cell.CellY + 1, cell.CellZ));
        MarkDirtyAt(new VoxelPosition(cell.CellX - 1, cell.CellY, cell.CellZ));
        MarkDirtyAt(new VoxelPosition(cell.CellX + 1, cell.CellY, cell.CellZ));
        MarkDirtyAt(new VoxelPosition(cell.CellX, cell.CellY, cell.CellZ - 1));
        MarkDirtyAt(new VoxelPosition(cell.CellX, cell.CellY, cell.CellZ + 1));
    }

    /// <summary>
    /// Releases the vertex and index buffers.
    /// </summary>
    public void ReleaseBuffers()
    {
        if (_vertexBuffer != null)
        {
            this._vertexBuffer.Dispose();
            this._indexBuffer.Dispose();
        }
        this._indexCount = 0;
        this._vertexCount = 0;
    }

    /// <summary>
    /// Cells in other chunks go to the world, which does nothing if that chunk is not in its loaded
    /// set.
    /// </summary>
    public void MarkDirtyAt(VoxelPosition position)
    {
        if (position.Chunk == _region)
        {
            UpdateExposure(position.LocalX(), position.LocalY(), position.LocalZ());
            return;
        }
        _world.RefreshVisibility(position);
    }

    /// <summary>
    /// A non-empty block is exposed when any of its six face neighbours is Empty. Cells in missing
    /// chunks read as Empty, so blocks on the world's edge count as exposed. _activeBlocks changes
    /// only on a transition, so a block is never listed twice and an unchanged block is left alone.
    /// </summary>
    public void UpdateExposure(int x, int y, int z)
    {
        bool wasExposed = this._blocks[x, y, z].IsExposed();
        this._blocks[x, y, z].SetExposed(false);

        if (this._blocks[x, y, z].Type == BlockType.Empty)
        {
            this._blocks[x, y, z].SetExposed(false);
        }
        else
        {
            GridCell cell = this._blocks[x, y, z].Position.ToBlockIndex();
            if (GetBlockTypeAtCoords(cell.CellX - 1, cell.CellY, cell.CellZ) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
            else if (GetBlockTypeAtCoords(cell.CellX + 1, cell.CellY, cell.CellZ) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
            else if (GetBlockTypeAtCoords(cell.CellX, cell.CellY - 1, cell.CellZ) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
            else if (GetBlockTypeAtCoords(cell.CellX, cell.CellY + 1, cell.CellZ) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
            else if (GetBlockTypeAtCoords(cell.CellX, cell.CellY, cell.CellZ + 1) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
            else if (GetBlockTypeAtCoords(cell.CellX, cell.CellY, cell.CellZ - 1) == BlockType.Empty)
                this._blocks[x, y, z].SetExposed(true);
        }

        if (wasExposed && !this._blocks[x, y, z].IsExposed())
        {
            this._activeBlocks.Remove(this._blocks[x, y, z]);
            return;
        }
        if (!wasExposed && this._blocks[x, y, z].IsExposed())
            this._activeBlocks.Add(this._blocks[x, y, z]);
    }

    /// <summary>
    /// Renders the voxel chunk.
    /// </summary>
    public void Draw()
    {
        // Nothing is drawn until RebuildMesh has produced buffers with vertices. The three matrix
        // parameters receive the identity world matrix and the camera's view and projection.
        if (this._vertexCount == 0) return;
        Effect voxelEffect = Renderer.Effects[EffectId.Terrain];

        voxelEffect.Parameters[StringTable.Get(1909440711)].SetValue(Matrix.Identity);
        voxelEffect.Parameters[StringTable.Get(1909440827)].SetValue(Renderer.Camera.GetViewMatrix());
        voxelEffect.Parameters[StringTable.Get(1909440814)].SetValue(Renderer.Camera.GetProjectionMatrix());

        ChunkCoordinate key = GetKey();
        // The technique depends on the distance from the region centre to the camera: under 120,
        // under 175, or beyond. For example, a distance of 150 selects the second technique.
        if (Vector3.Distance(key.GetCenter(), Renderer.Camera.GetPosition()) < 120)
            voxelEffect.CurrentTechnique = voxelEffect.Techniques[StringTable.Get(1909440799)];
        else if (Vector3.Distance(GetKey().GetCenter(), Renderer.Camera.GetPosition()) < 175)
            voxelEffect.CurrentTechnique = voxelEffect.Techniques[StringTable.Get(1909440776)];
        else
            voxelEffect.CurrentTechnique = voxelEffect.Techniques[StringTable.Get(1909440890)];

        Renderer.Device.SetVertexBuffer(this._vertexBuffer);
        Renderer.Device.Indices = this._indexBuffer;

        foreach (EffectPass pass in voxelEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
            // The draw uses a triangle list, so the primitive count is the index count divided by
            // three.
            Renderer.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, this._vertexCount,
                0, this._indexCount / 3);
        }
    }
}
