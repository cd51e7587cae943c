/*
 * Runs survival levels on the shared game and checks voxel growth, blasts, chain explosions,
 * damage to the player, burst fire and power-ups. Most counts are taken around the start voxel at
 * (1600, 1600, −1600), where each level begins with eight blocks.
 */
using System;
using Microsoft.Xna.Framework;
using Voxterium.Entity.FriendlyWeapons;
using Xunit;

[Collection("Game")]
public class WorldTests
{
	private readonly GameFixture fixture;

	public WorldTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	private static GameSession StartLevel(int growth)
	{
		SessionManager.Begin(GameMode2.SurvivalNoob, Guid.Empty, false);
		// The state is set directly, skipping the level's entrance, and growth is set before the
		// first update reads it.
		Renderer.Camera.SetState(GameMode.NormalGame);
		SessionManager.Current.GetSettings().Values[LevelSetting.Growth] = growth;
		SessionManager.Current.Update(Frame());
		return SessionManager.Current;
	}

	private static GameTime Frame(double milliseconds = 16)
	{
		return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
	}

	private static int CountBlocks(VoxelWorld world, BlockType type)
	{
		int count = 0;
		// An 8×8×8 box around the start voxel: x and y from 1596 to 1603, z from −1604 to −1597.
		for (int x = 1596; x < 1604; x++)
			for (int y = 1596; y < 1604; y++)
				for (int z = -1604; z < -1596; z++)
					if (world.GetBlockAt(new VoxelPosition(x, y, z)) == type) count++;
		return count;
	}

	[Fact]
	public void WorldGrowsFromItsSpawnBoxByItsRules()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			VoxelWorld world = session.GetWorld();
			// Each frame lasts one millisecond longer than the ReproductionRate setting.
			int tick = session.GetSettings().Values[LevelSetting.ReproductionRate] + 1;
			Assert.Equal(8, CountBlocks(world, BlockType.Reproducing));
			for (int i = 0; i < 20; i++) world.Update(Frame(tick));
			// With growth at 0, the eight starting blocks stay the only ones.
			Assert.Equal(8, session.GetStats().CurrentBytes);
			session.GetSettings().Values[LevelSetting.Growth] = 100;
			session.GetSettings().Values[LevelSetting.Bonus] = 1;
			for (int i = 0; i < 20; i++) world.Update(Frame(tick));
			int grown = session.GetStats().CurrentBytes - 8;
			Assert.True(grown > 0);
			Assert.Equal(8, CountBlocks(world, BlockType.Reproducing));
			// Every new block must be a bonus block inside the box, while the eight reproducing
			// ones stay.
			Assert.Equal(grown, CountBlocks(world, BlockType.Bonus));
			Chunk chunk = new Chunk(world, new ChunkCoordinate(0, 0, 0));
			Assert.Equal(0, chunk.CompareTo(chunk));
		});
	}

	[Fact]
	public void BlastRemovesBlocksAndAddsTheirScore()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			Vector3 centre = new VoxelPosition(1600, 1600, -1600).GetCellOrigin();
			// The shot starts 8 units along +Z from the start cell's origin and flies along −Z
			// into the blocks.
			session.Entities.QueueAdd(new Projectile(EntityKind.KilobyteShot, centre + new Vector3(0, 0, 8), -Vector3.UnitZ, Quaternion.Identity, true));
			for (int i = 0; i < 30; i++) session.Update(Frame());
			Assert.Equal(0, session.GetStats().CurrentBytes);
			// Eight blocks at 5 points each give 40, from a single hit.
			Assert.Equal(8 * 5, session.GetStats().TotalScore);
			Assert.Equal(1, session.GetStats().ShotsHit);
		});
	}

	[Fact]
	public void WeaponBlocksChainExplodeAndCountEachBlockOnce()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			VoxelWorld world = session.GetWorld();
			// Ten blocks from x = 1581 to 1590; those at 1581, 1584, 1587 and 1590 are weapon
			// blocks and the rest static.
			for (int x = 1581; x <= 1590; x++) world.SetBlock(new VoxelPosition(x, 1600, -1600), x % 3 == 0 ? BlockType.Weapon : BlockType.Static);
			world.Update(Frame());
			BoundingSphere hit = new BoundingSphere(new VoxelPosition(1581, 1600, -1600).GetCellCenter(), 1);
			world.BlastBlocks(hit, hit);
			Assert.Equal(8, session.GetStats().CurrentBytes);
			// A radius-1 blast at the end of the row must set off all ten, each counted once, and
			// leave the eight starting blocks alone.
			Assert.Equal(10, session.GetStats().CellsDestroyed);
		});
	}

	[Fact]
	public void EnemyShotReachingThePlayerCostsHealth()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			int health = session.GetPlayer().CurrentHealth;
			// The bullet starts 3 units along +X from the camera and flies back toward it.
			session.Entities.QueueAdd(new EnemyBullet(Renderer.Camera.GetPosition() + Vector3.UnitX * 3, -Vector3.UnitX, false));
			for (int i = 0; i < 30; i++) session.Update(Frame());
			Assert.Equal(health - 1, session.GetPlayer().CurrentHealth);
			for (int i = 0; i < 2; i++)
				new PlayerAim(i, Renderer.Camera.GetPosition() - Vector3.UnitZ * 10, new Vector2(0, 90), Quaternion.Identity).UpdateAim(new LaserField(Vector3.Zero), false);
			// The two aim updates must take two more health, and losing health 3 in total brings
			// the defeat state.
			Assert.Equal(health - 3, session.GetPlayer().CurrentHealth);
			Assert.Equal(AtmosphereState.Defeat, MenuManager.CurrentState);
		});
	}

	[Fact]
	public void BurstFiresTheSetNumberOfShots()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			session.GetSettings().Values[LevelSetting.DirectShots] = 2;
			WeaponController weapons = new WeaponController();
			weapons.Fire(ActionKind.Burst, false, Vector3.Zero);
			int queued = session.Entities.PendingAdds.Count;
			// Ten updates of 250 ms each (2.5 s) must queue exactly the two shots that were set.
			for (int i = 0; i < 10; i++) weapons.Update(Frame(250), false);
			Assert.Equal(queued + 2, session.Entities.PendingAdds.Count);
		});
	}

	[Fact]
	public void PickedUpPowerUpChangesTheProjectileFired()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			session.GetPlayer().FireProjectile(Matrix.Identity);
			Assert.Equal(EntityKind.Plasma, session.Entities.PendingAdds[session.Entities.PendingAdds.Count - 1].type);
			session.Entities.QueueAdd(new PowerUpPickup(Renderer.Camera.GetPosition(), Vector3.Zero, PowerUpType.Kilobyte));
			session.Update(Frame());
			// Two updates pass before firing again, and the next projectile must be the
			// power-up's.
			session.Update(Frame());
			session.GetPlayer().FireProjectile(Matrix.Identity);
			Assert.Equal(EntityKind.KilobyteShot, session.Entities.PendingAdds[session.Entities.PendingAdds.Count - 1].type);
		});
	}

	[Fact]
	public void FastFireLeavesNoBacklogOnceItsSlotIsGone()
	{
		fixture.Run(() =>
		{
			GameSession session = StartLevel(0);
			PowerUpStackManager player = session.GetPlayer();
			player.ActivatePowerUp(PowerUpType.Throughput);
			player.Update(Frame(), SceneManager.GetInput());
			for (int i = 0; i < 50; i++) player.UpdateFiring(Matrix.Identity, Frame());
			player.ActiveStack.RemoveAt(0);
			player.Update(Frame(), SceneManager.GetInput());
			int queued = session.Entities.PendingAdds.Count;
			for (int i = 0; i < 5; i++) player.UpdateFiring(Matrix.Identity, Frame());
			// Once the Throughput slot is removed, five more firing updates must queue nothing, so
			// no shots are left over from the 50 earlier ones.
			Assert.Equal(queued, session.Entities.PendingAdds.Count);
		});
	}
}
