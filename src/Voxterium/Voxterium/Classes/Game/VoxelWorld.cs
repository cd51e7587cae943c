using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium.Entity.FriendlyWeapons;

public sealed class VoxelWorld : IDisposable
{
    private Dictionary<ChunkCoordinate, Chunk> _chunks;
    private Dictionary<ChunkCoordinate, Chunk> _chunksAdded;
    private Dictionary<ChunkCoordinate, Chunk> _chunksChanged;
    private List<Chunk> _sortedChunks;

    private List<VoxelPosition> weaponTargets;
    private Dictionary<VoxelPosition, Turret> turrets;
    private List<VoxelPosition> turretsToRemove;

    private List<ChunkCoordinate> _activeRegions;
    private TimeSpan _updateTimer;

    public BoundingBox Bounds;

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

        weaponTargets = new List<VoxelPosition>();
        _weaponController = new WeaponController();
    }

    public WeaponController GetWeaponSystem()
    {
        return _weaponController;
    }

    public void AddTarget(VoxelPosition r)
    {
        weaponTargets.Add(r);
    }

    public void RemoveTarget(VoxelPosition r)
    {
        weaponTargets.Remove(r);
    }

    public void AddShooter(VoxelPosition r)
    {
        turrets.Add(r, new Turret(r));
    }

    public void ScheduleShooterRemoval(VoxelPosition r)
    {
        turretsToRemove.Add(r);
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

    public void SpawnFromSpec(SettingsRecord LevelUnit)
    {
        if (LevelUnit.IsSingleBlock)
        {
            SetBlock(new VoxelPosition(LevelUnit.CenterX, LevelUnit.CenterY, LevelUnit.CenterZ), LevelUnit.Block);
            return;
        }

        for (int X = -LevelUnit.HalfWidth; X < LevelUnit.HalfWidth; X++)
        {
            for (int Y = -LevelUnit.HalfHeight; Y < LevelUnit.HalfHeight; Y++)
            {
                for (int Z = -LevelUnit.HalfDepth; Z < LevelUnit.HalfDepth; Z++)
                {
                    if (Renderer.Rng.Next(0, LevelUnit.BonusOdds) == 1)
                    {
                        SetBlock(new VoxelPosition(LevelUnit.CenterX + X, LevelUnit.CenterY + Y, LevelUnit.CenterZ + Z), BlockType.Bonus);
                    }
                    else
                    {
                        SetBlock(new VoxelPosition(LevelUnit.CenterX + X, LevelUnit.CenterY + Y, LevelUnit.CenterZ + Z), LevelUnit.Block);
                    }
                }
            }
        }
    }

    public Chunk CreateChunk(ChunkCoordinate C)
    {
        Chunk g = new Chunk(this, C);
        _chunks.Add(g.GetKey(), g);
        _activeRegions.Add(g.GetKey());

        return g;
    }

    public void Update(GameTime GameTime)
    {
        CheckPlayerProximity();
        _updateTimer += GameTime.ElapsedGameTime;
        _weaponController.Update(GameTime, Renderer.Camera.IsOutOfPlay());

        if (Renderer.Camera.Difficulty == Difficulty.Normal)
            shootTimer += GameTime.ElapsedGameTime;

        if (Renderer.Camera.IsOutOfPlay())
        {
            if (SessionManager.Current.GetFireMode() != FireMode.Manual && shootTimer > TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]))
                shootTimer -= TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]);

            if (_updateTimer > TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]))
                _updateTimer -= TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]);
        }
        else
        {
            Vector3 Target;
            if (SessionManager.Current.GetFireMode() == FireMode.Auto)
            {
                foreach (KeyValuePair<VoxelPosition, Turret> Kp in turrets)
                    Kp.Value.Update(GameTime);

                if (shootTimer > TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]) && _weaponController.CountActiveKinds() > 0)
                {
                    shootTimer -= TimeSpan.FromSeconds(SessionManager.Current.GetSettings().Values[LevelSetting.AttackTimer]);

                    if (weaponTargets.Count > 0)
                    {
                        VoxelPosition TargetBlock = weaponTargets[RenderSettings.Rng.Next(0, weaponTargets.Count)];

                        Target = TargetBlock.GetCellCenter();
                        _weaponController.Fire(IsMenuLevel, Target);
                    }
                }
            }
            else if (SessionManager.Current.GetFireMode() == FireMode.Manual && weaponTargets.Count > 0)
            {
                Target = weaponTargets[RenderSettings.Rng.Next(0, weaponTargets.Count)].GetCellCenter();
                if (SceneManager.GetInput().WasKeyPressed(Keys.F1))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Beam);
                    _weaponController.Fire(ActionKind.Beam, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F2))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Bomb);
                    _weaponController.Fire(ActionKind.Bomb, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F3))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Burst);
                    _weaponController.Fire(ActionKind.Burst, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F4))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Spread);
                    _weaponController.Fire(ActionKind.Spread, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F5))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Pulse);
                    _weaponController.Fire(ActionKind.Pulse, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F6))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Missile);
                    _weaponController.Fire(ActionKind.Missile, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F7))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Mine);
                    _weaponController.Fire(ActionKind.Mine, IsMenuLevel, Target);
                }
                else if (SceneManager.GetInput().WasKeyPressed(Keys.F8))
                {
                    SessionManager.Current.GetLevel().RecordAttack((int)shootTimer.TotalMilliseconds, ActionKind.Nova);
                    _weaponController.Fire(ActionKind.Nova, IsMenuLevel, Target);
                }
            }

            RemoveScheduledShooters();
            if (_updateTimer > TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]))
            {
                _updateTimer -= TimeSpan.FromMilliseconds(SessionManager.Current.GetSettings().Values[LevelSetting.ReproductionRate]);
                foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunks)
                {
                    // Allow the chunk reproduce and change.
                    kvp.Value.UpdateReproduction(GameTime);
                }
            }
        }

        // Assign added chunks and rebuild changed ones.
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunksAdded)
            this._chunks.Add(kvp.Value.GetKey(), kvp.Value);
        foreach (KeyValuePair<ChunkCoordinate, Chunk> kvp in this._chunksChanged)
            kvp.Value.RebuildMesh();

        _sortedChunks.Clear();
        foreach (KeyValuePair<ChunkCoordinate, Chunk> Kp in _chunks) _sortedChunks.Add(Kp.Value);
        _sortedChunks.Sort();

        this._chunksChanged.Clear();
        this._chunksAdded.Clear();
    }

    public void Draw()
    {
        _weaponController.DrawLasers();
        foreach (Chunk Chnk in _sortedChunks)
        {
            if (Renderer.Camera.GetFrustum().Intersects(Chnk.GetBounds()))
                Chnk.Draw();
        }
        _weaponController.DrawBeams();
    }

    public BlockType GetBlockAt(VoxelPosition Block)
    {
        Chunk chunk = null;
        if (this._chunks.TryGetValue(Block.Chunk, out chunk))
        {
            return chunk.GetBlockType(Block.ToBlockIndex());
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

    public void OnBlockChanged(Block Blk)
    {
        ChunkCoordinate Key = Blk.Position.Chunk;
        _chunks[Key].ClearBlock(Blk.Position);

        // Add the chunk to the "changed chunks" list if necessary.
        if (!this._chunksChanged.ContainsKey(Key))
            this._chunksChanged.Add(Key, this._chunks[Key]);

        List<VoxelPosition> blocksToTest = _chunks[Key].GetNeighbors(Blk.Position);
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

    public void MarkChunkDirty(Block Blk)
    {
        ChunkCoordinate Key = Blk.Position.Chunk;
        if (!this._chunksChanged.ContainsKey(Key))
            this._chunksChanged.Add(Key, this._chunks[Key]);
    }

    public void Mutate(int count)
    {
        List<Chunk> chunks = new List<Chunk>(_chunks.Values);
        for (int i = 0; i < count && chunks.Count > 0; i++)
            chunks[Renderer.Rng.Next(0, chunks.Count)].Mutate();
    }

    public void SpawnRandomBlocks(VoxelPosition r, int Width, int Height, int Depth)
    {
        GridCell Start = r.ToBlockIndex();
        int Total = Depth * Width * Height;

        for (int x = 0; x < Width; x++)
        {
            for (int y = 0; y < Height; y++)
            {
                for (int z = 0; z < Depth; z++)
                {
                    VoxelPosition C = new VoxelPosition(Start.CellX + x, Start.CellY + y, Start.CellZ + z);
                    if (Renderer.Rng.Next(0, Total) == 0)
                        SetBlock(C, BlockType.Bonus);
                    else
                        SetBlock(C, BlockType.Static);
                }
            }
        }
    }

    public void SetBlock(VoxelPosition r, BlockType Type)
    {
        if (!Player.IsInArena(r.Chunk)) return;

        Chunk chunk = null;
        List<VoxelPosition> ToBeAdded = new List<VoxelPosition>();

        if (this._chunks.TryGetValue(r.Chunk, out chunk))
        {
            // Nothing happens if a block has already been placed there.
            if (chunk.GetBlockTypeAtCoords(r.LocalX(), r.LocalY(), r.LocalZ()) == BlockType.Empty)
            {
                bool Added = chunk.TrySetBlock(r, Type);
                if (!Added) return;

                if (!_chunksChanged.ContainsKey(r.Chunk)) _chunksChanged.Add(r.Chunk, _chunks[r.Chunk]);

                ToBeAdded = _chunks[r.Chunk].GetNeighbors(r);
            }
        }
        else if (this._chunksAdded.TryGetValue(r.Chunk, out chunk))
        {
            // Add a voxel block to the chunk at the specified coordinates.
            _chunksAdded[r.Chunk].TrySetBlock(r, Type);
            ToBeAdded = _chunksAdded[r.Chunk].GetNeighbors(r);
        }
        else
        {
            // Create a new chunk at the specified region location.
            this._chunksAdded.Add(r.Chunk, new Chunk(this, r.Chunk));
            _chunksAdded[r.Chunk].TrySetBlock(r, Type);
            this._chunksChanged.Add(r.Chunk, _chunksAdded[r.Chunk]);
            ToBeAdded = _chunksAdded[r.Chunk].GetNeighbors(r);
        }

        // Update any neighboring blocks. If the neighbouring block is
        // on another chunk, then indicate that the chunk has been updated
        foreach (VoxelPosition pair in ToBeAdded)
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

    public bool BlastBlocks(BoundingSphere CenterSphere, BoundingSphere Sphere)
    {
        List<Block> HitBlocks = new List<Block>();
        bool Remove = false;

        List<Block> Blocks, NearbyBlocks;
        PowerUpType PUT;
        Vector3 V;
        PowerUpPickup Stash;

        foreach (KeyValuePair<ChunkCoordinate, Chunk> Kp in _chunks)
        {
            BoundingBox Box = Kp.Value.GetBounds();
            if (Box.Contains(CenterSphere) != ContainmentType.Disjoint)
            {
                Blocks = Kp.Value.GetVisibilityGraph().Intersect(CenterSphere);
                if (Blocks.Count > 0)
                {
                    Remove = true;
                    break;
                }
            }
        }

        if (Remove)
        {
            foreach (KeyValuePair<ChunkCoordinate, Chunk> Kp in _chunks)
            {
                if (Kp.Value.GetBounds().Contains(Sphere) != ContainmentType.Disjoint)
                {
                    NearbyBlocks = Kp.Value.GetVisibilityGraph().Intersect(Sphere);
                    foreach (Block Blk in NearbyBlocks)
                    {
                        if (!HitBlocks.Contains(Blk))
                            HitBlocks.Add(Blk);
                    }
                }
            }
        }

        if (HitBlocks.Count == 0) return false;

        SoundPlayer.Play(Sound.Explosion);

        foreach (Block Blk in HitBlocks)
        {
            if (Blk.TakeHit())
            {
                Renderer.Particles.EmitBlockBurst(Blk.Type, CenterSphere.Center);
                if (Blk.Type == BlockType.Weapon) SoundPlayer.Play(Sound.ExplodeSpacebrick);
                if (Blk.Type == BlockType.Bonus)
                {
                    if (Renderer.Camera.Difficulty == Difficulty.Hard)
                    {
                        RenderSettings.Rng.Next(1, 4);
                        PUT = SessionManager.Current.GetLevel().PowerUps[RenderSettings.Rng.Next(0, SessionManager.Current.GetLevel().PowerUps.Count)];
                        V = Player.StartPosition - Blk.Position.GetCellOrigin();
                        Stash = new PowerUpPickup(Blk.Position.GetCellOrigin(), V, PUT);
                        SessionManager.Current.Entities.QueueAdd(Stash);
                    }
                    else
                    {
                        RenderSettings.Rng.Next(1, 6);
                        PUT = SessionManager.Current.GetLevel().PowerUps[RenderSettings.Rng.Next(0, SessionManager.Current.GetLevel().PowerUps.Count)];
                        V = Blk.Position.GetCellOrigin() - Player.StartPosition;
                        Stash = new PowerUpPickup(Blk.Position.GetCellOrigin(), V, PUT);
                        SessionManager.Current.Entities.QueueAdd(Stash);
                    }
                }

                SessionManager.Current.GetStats().RecordDestroyed(Blk.Type);
                OnBlockChanged(Blk);
            }
            else
            {
                MarkChunkDirty(Blk);
            }
        }

        return true;
    }

    public void CheckPlayerProximity()
    {
        BoundingSphere S = Renderer.Camera.GetBoundingSphere();
        List<Block> Collisions;
        foreach (KeyValuePair<ChunkCoordinate, Chunk> Kp in _chunks)
        {
            if (S.Intersects(Kp.Value.GetBounds()))
            {
                Collisions = Kp.Value.GetVisibilityGraph().Intersect(S);
                if (Collisions.Count > 0)
                {
                    Renderer.Camera.ApplyHit(3, Player.StartPosition);
                    return;
                }
            }
        }
    }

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
