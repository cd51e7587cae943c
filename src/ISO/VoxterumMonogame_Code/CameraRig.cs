/*
 * Runs a screen flash: ReactToPowerUp sets a power-up colour at strength 0.5, each Update lowers
 * it by 0.02, and Draw tints the viewport with NoiseFrame while it stays above zero.
 */
using System;

using Microsoft.Xna.Framework;

using Voxterium.Entity.FriendlyWeapons;

public static class CameraRig
{
    private static Color flashColor;
    private static float flash;

    public static void ReactToPowerUp( PowerUpType type )
    {
        flashColor = Renderer.GetPowerUpColor( type );
        flash = 0.5f;
    }

    public static void Update()
    {
        // Starting from 0.5, the flash runs out after about 25 updates.
        flash = Math.Max( 0f, flash - 0.02f );
    }

    public static void Draw()
    {
        if ( flash > 0f )
        {
            Renderer.MainSpriteBatch.Draw( Renderer.NoiseFrame, Renderer.Device.Viewport.Bounds, flashColor * flash );
        }
    }
}
