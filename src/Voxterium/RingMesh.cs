/*
 * Builds three sets of GPU buffers (body, cap and rim) for a tube of rings spaced along the X
 * axis. Ring scale grows from minScale at the centre to maxScale at both ends. Neighbouring rings
 * are joined by quads at 10-degree steps, and the gap between each pair of neighbours is assigned
 * to exactly one of the three buffers. AddQuad appends four vertices and two triangles per quad
 * and returns the next base index for the following call. Which gaps land in which buffer depends
 * on BodyStart and CapStart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class RingMesh
{
    public int BodyVertexCount;
    public int BodyIndexCount;
    public VertexBuffer BodyVertices;
    public IndexBuffer BodyIndices;

    public int CapVertexCount;
    public int CapIndexCount;
    public VertexBuffer CapVertices;
    public IndexBuffer CapIndices;

    public int RimVertexCount;
    public int RimIndexCount;
    public VertexBuffer RimVertices;
    public IndexBuffer RimIndices;

    private List<Ring> Rings;
    private int Width;
    private int Step;

    /// <summary>
    /// Texture corners given to the four vertices of every quad, so the texture spans each quad on
    /// its own.
    /// </summary>
    private Vector2 NW = new Vector2(0.0f, 0.0f);
    private Vector2 NE = new Vector2(1.0f, 0.0f);
    private Vector2 SE = new Vector2(1.0f, 1.0f);
    private Vector2 SW = new Vector2(0.0f, 1.0f);

    /// <summary>
    /// Gaps whose ring index i is in [BodyStart, Count - BodyStart) form the body. [CapStart,
    /// BodyStart) and its mirror at the far end form the caps. The remaining gaps at both ends form
    /// the rims.
    /// </summary>
    private int BodyStart = 5;
    private int CapStart = 2;

    public RingMesh(int width, int step, float minScale, float maxScale)
    {
        this.Width = width;
        this.Step = step;
        this.Rings = new List<Ring>();
        // Width / 2 is integer division, so for an odd Width such as 7 the half-width used is 3.
        float middle = Width / 2;
        int i = -Width / 2;
        // A ring lands on x = 0 only when Width / 2 is a multiple of Step. The second loop starts
        // at Step so that ring is not added twice.
        while (i <= 0)
        {
            Vector3 position = new Vector3(i, 0, 0);
            float absI = Math.Abs(i);
            float absIProp = Math.Abs(absI / middle);
            // The fraction |x| / middle runs from 0 at the centre to 1 at the ends. For Width 20,
            // the ring at x = -5 gets a scale halfway between minScale and maxScale.
            float scale = MathHelper.Lerp(minScale, maxScale, absIProp);
            Rings.Add(new Ring(position, scale, 10));
            i += Step;
        }

        int j = Step;
        while (j <= Width / 2)
        {
            float absJ = j;
            float absJProp = Math.Abs(absJ / middle);
            float scale = MathHelper.Lerp(minScale, maxScale, absJProp);
            Rings.Add(new Ring(new Vector3(j, 0, 0), scale, 10));
            j += Step;
        }

        List<VertexPositionTexture> vertices = new List<VertexPositionTexture>();
        List<short> indices = new List<short>();
        short indexCounter = 0;
        // Each quad joins ring i-1 to ring i. With Width 20 and Step 2 there are 11 rings (x = -10
        // to 10). Gap 5 is body, gaps 2–4 and 6–8 are caps, and gaps 1, 9 and 10 are rims, so all
        // ten gaps are covered once. With 10 or fewer rings, this body loop adds nothing.
        for (i = BodyStart; i < Rings.Count - BodyStart; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                // Wrapping 360 back to 0 closes the last quad of each band onto the first angle.
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                // Each band of 36 quads adds 144 vertices. Indices are 16-bit shorts, so a single
                // buffer must stay within 32767 vertices (about 227 bands) for indexCounter to
                // stay valid.
                indexCounter = AddQuad(Rings[i].Points[j], Rings[i - 1].Points[j], Rings[i - 1].Points[circleSegment], Rings[i].Points[circleSegment], vertices, indices, indexCounter);
            }
        }
        BodyVertexCount = vertices.Count;
        BodyIndexCount = indices.Count;
        BodyVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), BodyVertexCount, BufferUsage.WriteOnly);
        BodyVertices.SetData<VertexPositionTexture>(vertices.ToArray());
        BodyIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, BodyIndexCount, BufferUsage.WriteOnly);
        BodyIndices.SetData(indices.ToArray());

        vertices.Clear();
        indices.Clear();

        // Each buffer is drawn on its own, so its indices restart from zero.
        indexCounter = 0;
        for (i = CapStart; i < BodyStart; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(Rings[i].Points[j], Rings[i - 1].Points[j], Rings[i - 1].Points[circleSegment], Rings[i].Points[circleSegment], vertices, indices, indexCounter);
            }
        }
        
        // This far-end range mirrors the near-end cap range, so the cap buffer holds both ends.
        for (i = Rings.Count - BodyStart; i < Rings.Count - CapStart; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(Rings[i].Points[j], Rings[i - 1].Points[j], Rings[i - 1].Points[circleSegment], Rings[i].Points[circleSegment], vertices, indices, indexCounter);
            }
        }
        CapVertexCount = vertices.Count;
        CapIndexCount = indices.Count;
        CapVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), CapVertexCount, BufferUsage.WriteOnly);
        CapVertices.SetData<VertexPositionTexture>(vertices.ToArray());
        CapIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, CapIndexCount, BufferUsage.WriteOnly);
        CapIndices.SetData(indices.ToArray());

        vertices.Clear();
        indices.Clear();

        indexCounter = 0;
        for (i = 1; i < CapStart; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(Rings[i].Points[j], Rings[i - 1].Points[j], Rings[i - 1].Points[circleSegment], Rings[i].Points[circleSegment], vertices, indices, indexCounter);
            }
        }

        // The rim ends at the last ring, covering the outermost gaps that no other range includes.
        for (i = Rings.Count - CapStart; i < Rings.Count; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(Rings[i].Points[j], Rings[i - 1].Points[j], Rings[i - 1].Points[circleSegment], Rings[i].Points[circleSegment], vertices, indices, indexCounter);
            }
        }
        RimVertexCount = vertices.Count;
        RimIndexCount = indices.Count;
        RimVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), RimVertexCount, BufferUsage.WriteOnly);
        RimVertices.SetData<VertexPositionTexture>(vertices.ToArray());
        RimIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, RimIndexCount, BufferUsage.WriteOnly);
        RimIndices.SetData(indices.ToArray());
    }

    /// <summary>
    /// Returns baseIndex + 4 so callers can chain calls through one counter. Vertices are not
    /// shared between quads.
    /// </summary>
    public short AddQuad(Vector3 pointOne, Vector3 pointTwo, Vector3 pointThree, Vector3 pointFour, List<VertexPositionTexture> vertexList, List<short> indexList, short baseIndex)
    {
        vertexList.Add(new VertexPositionTexture(pointOne, NW));
        vertexList.Add(new VertexPositionTexture(pointTwo, NE));
        vertexList.Add(new VertexPositionTexture(pointThree, SE));
        vertexList.Add(new VertexPositionTexture(pointFour, SW));

        // Triangles (0, 1, 3) and (3, 1, 2) split the quad along the diagonal from pointTwo to
        // pointFour.
        indexList.Add(baseIndex);
        indexList.Add((short)(baseIndex + 1));
        indexList.Add((short)(baseIndex + 3));
        indexList.Add((short)(baseIndex + 3));
        indexList.Add((short)(baseIndex + 1));
        indexList.Add((short)(baseIndex + 2));

        baseIndex += 4;
        return baseIndex;
    }
}
