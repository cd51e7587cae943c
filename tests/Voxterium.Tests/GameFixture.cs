/*
 * Gives every test in the "Game" collection one shared MainGame, with all game code run on one
 * worker thread. Run queues an action and blocks until it ends, then throws any exception again on
 * the calling thread. Tests never run in parallel. Press and Click feed input to the game, each
 * followed by one scene tick per change, and must be called from inside Run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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
		// A new folder per run keeps saves from earlier runs out of the tests; MenuTests checks
		// that the language folder lands under it.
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
		// One background consumer thread; its loop ends once Dispose calls CompleteAdding.
		new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
		// The game is built and stepped one frame on the worker, so later actions reuse that
		// thread.
		Run(() => { Game = new MainGame(); Game.RunOneFrame(); });
	}

	public void Run(Action action)
	{
		Exception error = null;
		using (ManualResetEventSlim done = new ManualResetEventSlim())
		{
			// done is set after the catch, so Wait returns even when the action throws. Run must
			// not be called from inside a Run action, because the single worker would be waiting
			// on itself.
			work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
			done.Wait();
		}
		if (error != null)
		{
			// Throwing through ExceptionDispatchInfo keeps the original stack trace.
			ExceptionDispatchInfo.Throw(error);
		}
	}

	public void Frames(int count)
	{
		Run(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
	}

	// A player's input, each held for one game update: a key through MonoGame's list of held keys
	// (the one SDL's key events fill), the left mouse button through the X server's test extension.
	public static void Press(Keys key)
	{
		List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		keys.Add(key);
		// One tick sees the key held and the next sees it released.
		Tick();
		keys.Remove(key);
		Tick();
	}

	public void Click(Point at)
	{
		IntPtr display = XOpenDisplay(IntPtr.Zero);
		Rectangle window = Game.Window.ClientBounds;
		// The point is relative to the client area, so the window's position is added; screen −1
		// means the current screen.
		XTestFakeMotionEvent(display, -1, window.X + at.X, window.Y + at.Y, 0);
		XTestFakeButtonEvent(display, 1, true, 0);
		XSync(display, false);
		// XSync pushes the fake event to the server, and pumping moves it into SDL before the tick
		// reads it.
		SDL_PumpEvents();
		Tick();
		XTestFakeButtonEvent(display, 1, false, 0);
		XSync(display, false);
		SDL_PumpEvents();
		Tick();
		XCloseDisplay(display);
	}

	private static void Tick()
	{
		// Each tick advances 0.02 s of game time.
		SceneManager.Tick(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.02)));
	}

	[DllImport("libSDL2-2.0.so.0")]
	private static extern void SDL_PumpEvents();

	[DllImport("libX11.so.6")]
	private static extern IntPtr XOpenDisplay(IntPtr name);

	[DllImport("libX11.so.6")]
	private static extern int XSync(IntPtr display, bool discard);

	[DllImport("libX11.so.6")]
	private static extern int XCloseDisplay(IntPtr display);

	[DllImport("libXtst.so.6")]
	private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

	[DllImport("libXtst.so.6")]
	private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

	public void Dispose()
	{
		// The game is disposed on its own thread before the queue is closed.
		Run(() => Game.Dispose());
		work.CompleteAdding();
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
