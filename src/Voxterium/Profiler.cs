/*
 * Counts frames and, once a second of game time has built up, publishes that count as the FPS. The
 * FPS is shown together with managed memory in KB, green at 30 or more and red below.
 */
using System;
using Microsoft.Xna.Framework;

public static class Profiler
{
    private static int frames;
    private static int framesPerSecond;
    private static TimeSpan elapsed;
    private static TimeSpan lastSample;

    public static void Sample(GameTime gameTime)
    {
        frames++;
        // The first call adds all of TotalGameTime, because lastSample starts at zero.
        elapsed += gameTime.TotalGameTime - lastSample;
        lastSample = gameTime.TotalGameTime;
        if (elapsed >= TimeSpan.FromSeconds(1.0))
        {
            elapsed = TimeSpan.Zero;
            framesPerSecond = frames;
            frames = 0;
        }
    }

    public static string GetSummary()
    {
        return "FPS: " + framesPerSecond + Environment.NewLine + "Memory: " + (GC.GetTotalMemory(false) / 1024) + " KB";
    }

    public static Color GetColor()
    {
        return framesPerSecond >= 30 ? Color.LimeGreen : Color.Red;
    }
}
