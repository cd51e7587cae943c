using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test setup: saved files go to a temporary home folder, and one MainGame,
// started as Program.Main starts it, runs on its own thread (the GL context's).
public static class TestHome
{
	public static string Folder;

	[ModuleInitializer]
	public static void Init()
	{
		Folder = Path.Combine(Path.GetTempPath(), "voxterium-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		Environment.SetEnvironmentVariable("HOME", Folder);
	}
}

public sealed class GameFixture : IDisposable
{
	private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

	public MainGame Game;

	public GameFixture()
	{
		new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
		Run(() => { Game = new MainGame(); Game.RunOneFrame(); });
	}

	public void Run(Action action)
	{
		Exception error = null;
		using (ManualResetEventSlim done = new ManualResetEventSlim())
		{
			work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
			done.Wait();
		}
		if (error != null)
		{
			ExceptionDispatchInfo.Throw(error);
		}
	}

	public void Frames(int count)
	{
		Run(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
	}

	public void Dispose()
	{
		Run(() => Game.Dispose());
		work.CompleteAdding();
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
