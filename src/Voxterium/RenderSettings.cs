/*
 * Holds shared static rendering values; GetChunkWorldSize multiplies ChunkSize by Scale, giving 16
 * with the defaults.
 */
using System;
using Microsoft.Xna.Framework;

public static class RenderSettings
{
    public static float Scale = 1.0f;
    public static int ChunkSize = 16;
    public static int SegmentCount = 16;
    public static System.Random Rng = new System.Random();

    public static float GetChunkWorldSize()
    {
        return ChunkSize * Scale;
    }
}
