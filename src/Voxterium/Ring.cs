/*
 * Places points on a circle of radius scale in the Y-Z plane around a position, each stored at its
 * degree index, so degrees between steps stay zero.
 */
using System;
using Microsoft.Xna.Framework;

public class Ring
{
    public Vector3[] Points = new Vector3[360];

    public Ring(Vector3 position, float scale, int degreeStep)
    {
        for (int degree = 0; degree < 360; degree += degreeStep)
        {
            float angle = MathHelper.ToRadians(degree);
            Points[degree] = position + new Vector3(0, (float)Math.Cos(angle), (float)Math.Sin(angle)) * scale;
        }
    }
}
