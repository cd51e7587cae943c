/*
 * Owns every chunk keyed by coordinate and drives per-frame world behaviour: player contact
 * damage, weapon fire from bonus-block positions, timed reproduction, and deferred mesh rebuilds.
 * Block edits arrive through SetBlock, BlastBlocks and OnBlockChanged, which record touched chunks
 * in _chunksChanged. Update then merges chunks created this frame from _chunksAdded, rebuilds
 * changed meshes, and re-sorts the chunk list that Draw walks. Chunks call back into the world for
 * cross-chunk lookups and to register fire positions and turrets.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium.Entity.FriendlyWeapons;

public sealed class VoxelWorld : IDisposable
{
    private Dictionary<ChunkCoordinate, Chunk> _chunks;
    /// <summary>
    /// Chunks created by SetBlock during a frame wait here and join _chunks at the end of Update.
    /// </summary>
    private Dictionary<ChunkCoordinate, Chunk> _chunksAdded;
    /// <summary>
    /// Chunks whose meshes Update rebuilds this frame. The dictionary keys prevent duplicate
    /// rebuilds.
    /// </summary>
    private Dictionary<ChunkCoordinate, Chunk> _chunksChanged;
    /// <summary>
    /// Rebuilt each Update and sorted farthest first through Chunk.CompareTo, which is the order
    /// Draw uses.
    /// </summary>
    private List<Chunk> _sortedChunks;

    /// <summary>
    /// Cell positions of bonus blocks, registered and removed by Chunk. Weapon fire originates from
    /// a random one of them.
    /// </summary>
    private List<VoxelPosition> firePositions;
    private Dictionary<VoxelPosition, Turret> turrets;
    /// <summary>
    /// Turrets are collected here and removed in Update by RemoveScheduledShooters rather than at
    /// once.
    /// </summary>
    private List<VoxelPosition> turretsToRemove;

    private List<ChunkCoordinate> _activeRegions;
    private TimeSpan _updateTimer;

    public BoundingBox Bounds;

    /// <summary>
    /// Advances only on Normal difficulty, so on other difficulties timed auto-fire never triggers.
    /// </summary>
    private TimeSpan shootTimer;
    private WeaponController _weaponController;
    public bool IsMenuLevel;

    public VoxelWorld()
    {
        turrets = new Dictionary<VoxelPosition, Turret>();
        turretsToRemove = new List<VoxelPosition>();
        _activeRegions = new List<ChunkCoordinate>();

        _chunks = new Dictionary<ChunkCoordinate, Chunk>();
        _chunksAdded = new Dictionary<ChunkCoordinate, Chunk>();
        _chunksChanged = new Dictionary<ChunkCoordinate, Chunk>();
        _sortedChunks = new List<Chunk>();

        // Set the timers to zero.
        _updateTimer = TimeSpan.Zero;
        shootTimer = TimeSpan.Zero;

        IsMenuLevel = false;

        firePositions = new List<VoxelPosition>();
        _weaponController = new WeaponController();
    }

    public WeaponController GetWeaponSystem()
    {
        return _weaponController;
    }

    public void AddFirePosition(VoxelPosition r)
    {
        firePositions.Add(r);
    }

    public void RemoveFirePosition(VoxelPosition r)
    {
        firePositions.Remove(r);
    }

    public void AddShooter(VoxelPosition r)
    {
        // Each position holds at most one turret, and Dictionary.Add throws if one is already
        // registered there.
        turrets.Add(r, new Turret(r));
    }

    public void ScheduleShooterRemoval(VoxelPosition r)
    {
        turretsToRemove.Add(r);
        // The blast uses a hit sphere of radius 1 and a blast sphere of radius 3 at the cell
        // centre. It can hit other weapon blocks, scheduling those for removal as well.
        BlastBlocks(new BoundingSphere(r.GetCellCenter(), 1), new BoundingSphere(r.GetCellCenter(), 3));
    }

    public void RemoveScheduledShooters()
    {
        foreach (VoxelPosition r in turretsToRemove)
        {
            turrets[r].Destroy();
            turrets.Remove(r);
        }
        turretsToRemove.Clear();
    }

    public void SpawnFromSpec(SettingsRecord spec)
    {
        if (spec.IsSingleBlock)
        {
            SetBlock(new VoxelPosition(spec.CenterX, spec.CenterY, spec.CenterZ), spec.Block);
            return;
        }

        // Loops run from -Half to Half-1, giving a box 2×Half wide. For example, HalfWidth 2
        // covers X offsets -2 to 1.
        for (int x = -spec.HalfWidth; x < spec.HalfWidth; x++)
        {
            for (int y = -spec.HalfHeight; y < spec.HalfHeight; y++)
            {
                for (int z = -spec.HalfDepth; z < spec.HalfDepth; z++)
                {
                    // A cell becomes a bonus block with chance 1 in BonusOdds when BonusOdds
                    // exceeds 1. A value of 1 never gives a bonus, because Next(0, 1) is always 0.
                    if (Renderer.Rng.Next(0, spec.BonusOdds) == 1)
                    {
                        SetBlock(new VoxelPosition(spec.CenterX + x, spec.CenterY + y, spec.CenterZ + z), BlockType.Bonus);
                    }
                    else
                    {
                        SetBlock(new VoxelPosition(spec.CenterX + x, spec.CenterY + y, spec.CenterZ + z), spec.Block);
                    }
                }
            }
        }
    }

    public Chunk CreateChunk(ChunkCoordinate coordinate)
    {
        Chunk chunk = new Chunk(this, coordinate);
        // Dictionary.Add throws if a chunk with this coordinate is already loaded.
        _chunks.Add(chunk.GetKey(), chunk);
        _activeRegions.Add(chunk.GetKey());

        return chunk;
    }

    public void Update(GameTime gameTime)
    {
        // Player contact is checked before any timer or weapon work.
        CheckPlayerProximity();
        _updateTimer += gameTime.ElapsedGameTime;
        _weaponController.Update(gameTime, Renderer.Camera.IsOutOfPlay());

        if (Renderer.Camera.Difficulty == Difficulty.Normal)
            shootTimer += gameTime.ElapsedGameTime;

        // While the camera is out of play, nothing fires or grows. Each timer is drained by at
        // most one period per frame so it does not run far ahead. In Manual fire mode shootTimer
        // is not drained.
        if (Renderer.Camera.IsOutOfPlay())
        {
            if (SessionManager.Current.GetFireMode() != FireMode.Manual && shootTimer > TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]))
                shootTimer -= TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]);

            if (_updateTimer > TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]))
                _updateTimer -= TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]);
        }
        else
        {
            Vector3 origin;
            if (SessionManager.Current.GetFireMode() == FireMode.Auto)
            {
                foreach (KeyValuePair<VoxelPosition, Turret> kvp in turrets)
                    kvp.Value.Update(gameTime);

                // Auto fire triggers once shootTimer passes AttackTimer seconds and at least one
                // weapon kind is active. The timer is reduced only when both hold, so with no
                // active kinds it keeps growing.
                if (shootTimer > TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]) && _weaponController.CountActiveKinds() > 0)
                {
                    shootTimer -= TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]);

                    if (firePositions.Count > 0)
                    {
                        VoxelPosition firePosition = firePositions[RenderSettings.Rng.Next(0, firePositions.Count)];

                        origin = firePosition.GetCellCenter();
                        _weaponController.Fire(IsMenuLevel, origin);
                    }
                }
            }
            else if (SessionManager.Current.GetFireMode() == FireMode.Manual && firePositions.Count > 0)
            {
                // Manual fire picks a random bonus cell as the origin. Keys F1 to F8 map to the
                // eight action kinds, and only the first pressed key in that order is handled per
                // frame. The current shootTimer in milliseconds is recorded with the attack.
                origin = firePositions[RenderSettings.Rng.Next(0, firePositions.Count)].GetCellCenter();
                if (SceneManager.GetInput().WasKeyPressed(Keys.F1))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Beam);
                    _weaponController.Fire(ActionKind.Beam, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F2))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Bomb);
                    _weaponController.Fire(ActionKind.Bomb, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F3))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Burst);
                    _weaponController.Fire(ActionKind.Burst, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F4))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Spread);
                    _weaponController.Fire(ActionKind.Spread, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F5))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Pulse);
                    _weaponController.Fire(ActionKind.Pulse, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F6))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Missile);
                    _weaponController.Fire(ActionKind.Missile, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F7))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Mine);
                    _weaponController.Fire(ActionKind.Mine, IsMenuLevel, origin);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F8))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Nova);
                    _weaponController.Fire(ActionKind.Nova, IsMenuLevel, origin);
                }
            }

            // Scheduled turrets are removed after firing and turret updates, before the
            // reproduction pass.
            RemoveScheduledShooters();
            // Reproduction runs once every ReproductionRate milliseconds, at most one pass per
            // frame, across all loaded chunks.
            if (_updateTimer > TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]))
            {
                _updateTimer -= TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]);
                foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunks)
                {
                    // Allow the chunk reproduce and change.
                    kvp.Value.UpdateReproduction(gameTime);
                }
            }
        }

        // Assign added chunks and rebuild changed ones.
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunksAdded)
            this._chunks.Add(kvp.Value.GetKey(), kvp.Value);
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunksChanged)
            kvp.Value.RebuildMesh();

        // The list is rebuilt and re-sorted every frame, so Draw sees newly merged chunks.
        _sortedChunks.Clear();
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in _chunks) _sortedChunks.Add(kvp.Value);
        _sortedChunks.Sort();

        this._chunksChanged.Clear();
        this._chunksAdded.Clear();
    }

    public void Draw()
    {
        // Lasers are drawn before the chunks and beams after them. Only chunks whose bounds
        // intersect the camera frustum are drawn, farthest first.
        _weaponController.DrawLasers();
        foreach (Chunk chunk in _sortedChunks)
        {
            if (Renderer.Camera.GetFrustum().Intersects(chunk.GetBounds()))
                chunk.Draw();
        }
        _weaponController.DrawBeams();
    }

    /// <summary>
    /// Looks only in loaded chunks, so a cell in a chunk still pending in _chunksAdded reads as
    /// Empty.
    /// </summary>
    public BlockType GetBlockAt(VoxelPosition position)
    {
        Chunk chunk = null;
        if (this._chunks.TryGetValue(position.Chunk, out chunk))
        {
            return chunk.GetBlockType(position.ToBlockIndex());
        }
        return BlockType.Empty;
    }

    public void RefreshVisibility(VoxelPosition r)
    {
        Chunk chunk = null;
        if (this._chunks.TryGetValue(r.Chunk, out chunk))
        {
            chunk.UpdateExposure(r.LocalX(), r.LocalY(), r.LocalZ());
        }
    }

    /// <summary>
    /// The block's chunk must already be in _chunks, since the indexer throws otherwise. After
    /// clearing, the chunk is queued for rebuild. Cross-chunk face neighbours are re-exposed, and
    /// their chunks are queued as well.
    /// </summary>
    public void OnBlockChanged(Block block)
    {
        ChunkCoordinate key = block.Position.Chunk;
        _chunks[key].ClearBlock(block.Position);

        // Add the chunk to the "changed chunks" list if necessary.
        if (!this._chunksChanged.ContainsKey(key))
            this._chunksChanged.Add(key, this._chunks[key]);

        List<VoxelPosition> blocksToTest = _chunks[key].GetNeighbors(block.Position);
        Chunk chunk;

        // Look at each of the neighboring blocks that need testing.
        foreach (VoxelPosition pair in blocksToTest)
        {
            if (this._chunks.TryGetValue(pair.Chunk, out chunk))
            {
                chunk.UpdateExposure(pair.LocalX(), pair.LocalY(), pair.LocalZ());

                // Add the chunk to the "changed chunks" list if necessary.
                if (!this._chunksChanged.ContainsKey(chunk.GetKey()))
                    this._chunksChanged.Add(chunk.GetKey(), chunk);
            }
        }
    }

    /// <summary>
    /// Queues the block's chunk for a mesh rebuild. The chunk must be loaded, since the indexer
    /// throws otherwise.
    /// </summary>
    public void MarkChunkDirty(Block block)
    {
        ChunkCoordinate key = block.Position.Chunk;
        if (!this._chunksChanged.ContainsKey(key))
            this._chunksChanged.Add(key, this._chunks[key]);
    }

    public void Mutate(int count)
    {
        // Chunks are picked with replacement, so one chunk may mutate several times. An empty
        // world does nothing.
        List<Chunk> chunks = new List<Chunk>(_chunks.Values);
        for (int i = 0; i < count && chunks.Count > 0; i++)
            chunks[Renderer.Rng.Next(0, chunks.Count)].Mutate();
    }

    /// <summary>
    /// Fills a box starting at r's cell. Each cell has a 1-in-total chance of being a bonus block;
    /// for example, a 4×4×4 box gives each of its 64 cells a 1-in-64 chance, so about one bonus on
    /// average. The rest become Static.
    /// </summary>
    public void SpawnRandomBlocks(VoxelPosition r, int width, int height, int depth)
    {
        GridCell start = r.ToBlockIndex();
        int total = depth * width * height;

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                for (int z = 0; z < depth; z++)
                {
                    VoxelPosition position = new VoxelPosition(start.CellX + x, start.CellY + y, start.CellZ + z);
                    if (Renderer.Rng.Next(0, total) == 0)
                        SetBlock(position, BlockType.Bonus);
                    else
                        SetBlock(position, BlockType.Static);
                }
            }
        }
    }

    /// <summary>
    /// Positions outside the arena are ignored. A loaded chunk takes the block only if the cell is
    /// empty. A pending chunk takes it directly. Otherwise a new chunk is created in _chunksAdded
    /// and queued for rebuild, so its mesh is built once Update merges it.
    /// </summary>
    public void SetBlock(VoxelPosition r, BlockType type)
    {
        if (!Player.IsInArena(r.Chunk)) return;

        Chunk chunk = null;
        List<VoxelPosition> neighbors = new List<VoxelPosition>();

        if (this._chunks.TryGetValue(r.Chunk, out chunk))
        {
            // Nothing happens if a block has already been placed there.
            if (chunk.GetBlockTypeAtCoords(r.LocalX(), r.LocalY(), r.LocalZ()) == BlockType.Empty)
            {
                bool added = chunk.TrySetBlock(r, type);
                if (!added) return;

                if (!_chunksChanged.ContainsKey(r.Chunk)) _chunksChanged.Add(r.Chunk, _chunks[r.Chunk]);

                // GetNeighbors returns only cross-chunk cells. Same-chunk neighbours were already
                // refreshed inside TrySetBlock.
                neighbors = _chunks[r.Chunk].GetNeighbors(r);
            }
        }
        else if (this._chunksAdded.TryGetValue(r.Chunk, out chunk))
        {
            // Add a voxel block to the chunk at the specified coordinates.
            _chunksAdded[r.Chunk].TrySetBlock(r, type);
            neighbors = _chunksAdded[r.Chunk].GetNeighbors(r);
        }
        else
        {
            // Create a new chunk at the specified region location.
            this._chunksAdded.Add(r.Chunk, new Chunk(this, r.Chunk));
            _chunksAdded[r.Chunk].TrySetBlock(r, type);
            this._chunksChanged.Add(r.Chunk, _chunksAdded[r.Chunk]);
            neighbors = _chunksAdded[r.Chunk].GetNeighbors(r);
        }

        // Update any neighboring blocks. If the neighbouring block is
        // on another chunk, then indicate that the chunk has been updated
        foreach (VoxelPosition pair in neighbors)
        {
            if (this._chunks.TryGetValue(pair.Chunk, out chunk))
            {
                chunk.UpdateExposure(pair.LocalX(), pair.LocalY(), pair.LocalZ());

                // Add the chunk to the "changed chunks" list if necessary.
                if (!this._chunksChanged.ContainsKey(chunk.GetKey()))
                    this._chunksChanged.Add(chunk.GetKey(), chunk);
            }
        }
    }

    /// <summary>
    /// Works in two phases. The hit sphere only decides whether any visible block is touched. If
    /// one is, every visible block inside the blast sphere is collected across chunks without
    /// duplicates. Returns false when nothing was collected.
    /// </summary>
    public bool BlastBlocks(BoundingSphere hitSphere, BoundingSphere blastSphere)
    {
        List<Block> hitBlocks = new List<Block>();
        bool remove = false;

        List<Block> blocks, nearbyBlocks;
        PowerUpType powerUpType;
        Vector3 direction;
        PowerUpPickup pickup;

        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in _chunks)
        {
            BoundingBox bounds = kvp.Value.GetBounds();
            if (bounds.Contains(hitSphere) != ContainmentType.Disjoint)
            {
                blocks = kvp.Value.GetVisibilityGraph().Intersect(hitSphere);
                if (blocks.Count > 0)
                {
                    remove = true;
                    break;
                }
            }
        }

        if (remove)
        {
            foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in _chunks)
            {
                if (kvp.Value.GetBounds().Contains(blastSphere) != ContainmentType.Disjoint)
                {
                    nearbyBlocks = kvp.Value.GetVisibilityGraph().Intersect(blastSphere);
                    foreach (Block block in nearbyBlocks)
                    {
                        if (!hitBlocks.Contains(block))
                            hitBlocks.Add(block);
                    }
                }
            }
        }

        if (hitBlocks.Count == 0) return false;

        SoundPlayer.Play(Sound.Explosion);

        foreach (Block block in hitBlocks)
        {
            // A block whose TakeHit returns true is destroyed: it emits particles, may drop a
            // power-up, is counted in the statistics, and is cleared through OnBlockChanged.
            // Otherwise its chunk is only queued for a mesh rebuild.
            if (block.TakeHit())
            {
                Renderer.Particles.EmitBlockBurst(block.Type, hitSphere.Center);
                if (block.Type == BlockType.Weapon) SoundPlayer.Play(Sound.ExplodeSpacebrick);
                if (block.Type == BlockType.Bonus)
                {
                    // On Hard the pickup moves from the block toward Player.StartPosition. On
                    // other difficulties it moves away from it.
                    if (Renderer.Camera.Difficulty == Difficulty.Hard)
                    {
                        RenderSettings.Rng.Next(1, 4);
                        powerUpType = SessionManager.Current.GetLevel().PowerUps[RenderSettings.Rng.Next(0, SessionManager.Current.GetLevel().PowerUps.Count)];
                        direction = Player.StartPosition - block.Position.GetCellOrigin();
                        pickup = new PowerUpPickup(block.Position.GetCellOrigin(), direction, powerUpType);
                        SessionManager.Current.Entities.QueueAdd(pickup);
                    }
                    else
                    {
                        RenderSettings.Rng.Next(1, 6);
                        powerUpType = SessionManager.Current.GetLevel().PowerUps[RenderSettings.Rng.Next(0, SessionManager.Current.GetLevel().PowerUps.Count)];
                        direction = block.Position.GetCellOrigin() - Player.StartPosition;
                        pickup = new PowerUpPickup(block.Position.GetCellOrigin(), direction, powerUpType);
                        SessionManager.Current.Entities.QueueAdd(pickup);
                    }
                }

                SessionManager.Current.GetStats().RecordDestroyed(block.Type);
                OnBlockChanged(block);
            }
            else
            {
                MarkChunkDirty(block);
            }
        }

        return true;
    }

    /// <summary>
    /// The first chunk with a visible block touching the camera's bounding sphere applies a hit of
    /// 3 from Player.StartPosition and ends the check, so there is at most one hit per call.
    /// </summary>
    public void CheckPlayerProximity()
    {
        BoundingSphere playerSphere = Renderer.Camera.GetBoundingSphere();
        List<Block> collisions;
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in _chunks)
        {
            if (playerSphere.Intersects(kvp.Value.GetBounds()))
            {
                collisions = kvp.Value.GetVisibilityGraph().Intersect(playerSphere);
                if (collisions.Count > 0)
                {
                    Renderer.Camera.ApplyHit(3, Player.StartPosition);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Both loaded and pending chunks own GPU buffers, so both sets are disposed before the
    /// dictionaries are cleared.
    /// </summary>
    public void Dispose()
    {
        // Dispose of each chunk.
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunks)
            kvp.Value.Dispose();
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunksAdded)
            kvp.Value.Dispose();

        // Clear the dictionaries.
        this._chunks.Clear();
        this._chunksAdded.Clear();
        this._chunksChanged.Clear();
    }
}
