using System;
using Microsoft.Xna.Framework;

public class Ring
{
    public Vector3[] vertVectors = new Vector3[360];

    public Ring(Vector3 position, float scale, int degreeStep)
    {
        for (int degree = 0; degree < 360; degree += degreeStep)
        {
            float angle = MathHelper.ToRadians(degree);
            vertVectors[degree] = position + new Vector3(0, (float)Math.Cos(angle), (float)Math.Sin(angle)) * scale;
        }
    }
}
