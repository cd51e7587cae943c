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

    private List<Ring> CircleInfoList;
    private int Width;
    private int Height;

    private Vector2 NW = new Vector2(0.0f, 0.0f);
    private Vector2 NE = new Vector2(1.0f, 0.0f);
    private Vector2 SE = new Vector2(1.0f, 1.0f);
    private Vector2 SW = new Vector2(0.0f, 1.0f);

    private int BlendLineNumber = 5;
    private int BlendLineNumber2 = 2;

    public RingMesh(int width, int height, float minScale, float maxScale)
    {
        this.Width = width;
        this.Height = height;
        this.CircleInfoList = new List<Ring>();
        float middle = Width / 2;
        int i = -Width / 2;
        while (i <= 0)
        {
            Vector3 position = new Vector3(i, 0, 0);
            float absI = Math.Abs(i);
            float absIProp = Math.Abs(absI / middle);
            float scale = MathHelper.Lerp(minScale, maxScale, absIProp);
            CircleInfoList.Add(new Ring(position, scale, 10));
            i += Height;
        }

        int j = Height;
        while (j <= Width / 2)
        {
            float absJ = j;
            float absJProp = Math.Abs(absJ / middle);
            float scale = MathHelper.Lerp(minScale, maxScale, absJProp);
            CircleInfoList.Add(new Ring(new Vector3(j, 0, 0), scale, 10));
            j += Height;
        }

        List<VertexPositionTexture> vertexBuffer = new List<VertexPositionTexture>();
        List<short> triangleBuffer = new List<short>();
        short indexCounter = 0;
        for (i = BlendLineNumber; i < CircleInfoList.Count - BlendLineNumber; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(CircleInfoList[i].vertVectors[j], CircleInfoList[i - 1].vertVectors[j], CircleInfoList[i - 1].vertVectors[circleSegment], CircleInfoList[i].vertVectors[circleSegment], vertexBuffer, triangleBuffer, indexCounter);
            }
        }
        BodyVertexCount = vertexBuffer.Count;
        BodyIndexCount = triangleBuffer.Count;
        BodyVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), BodyVertexCount, BufferUsage.WriteOnly);
        BodyVertices.SetData<VertexPositionTexture>(vertexBuffer.ToArray());
        BodyIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, BodyIndexCount, BufferUsage.WriteOnly);
        BodyIndices.SetData(triangleBuffer.ToArray());

        vertexBuffer.Clear();
        triangleBuffer.Clear();

        indexCounter = 0;
        for (i = BlendLineNumber2; i < BlendLineNumber; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(CircleInfoList[i].vertVectors[j], CircleInfoList[i - 1].vertVectors[j], CircleInfoList[i - 1].vertVectors[circleSegment], CircleInfoList[i].vertVectors[circleSegment], vertexBuffer, triangleBuffer, indexCounter);
            }
        }
        
        for (i = CircleInfoList.Count - BlendLineNumber; i < CircleInfoList.Count - BlendLineNumber2; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(CircleInfoList[i].vertVectors[j], CircleInfoList[i - 1].vertVectors[j], CircleInfoList[i - 1].vertVectors[circleSegment], CircleInfoList[i].vertVectors[circleSegment], vertexBuffer, triangleBuffer, indexCounter);
            }
        }
        CapVertexCount = vertexBuffer.Count;
        CapIndexCount = triangleBuffer.Count;
        CapVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), CapVertexCount, BufferUsage.WriteOnly);
        CapVertices.SetData<VertexPositionTexture>(vertexBuffer.ToArray());
        CapIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, CapIndexCount, BufferUsage.WriteOnly);
        CapIndices.SetData(triangleBuffer.ToArray());

        vertexBuffer.Clear();
        triangleBuffer.Clear();

        indexCounter = 0;
        for (i = 1; i < BlendLineNumber2; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(CircleInfoList[i].vertVectors[j], CircleInfoList[i - 1].vertVectors[j], CircleInfoList[i - 1].vertVectors[circleSegment], CircleInfoList[i].vertVectors[circleSegment], vertexBuffer, triangleBuffer, indexCounter);
            }
        }

        for (i = CircleInfoList.Count - BlendLineNumber2; i < CircleInfoList.Count; i++)
        {
            for (j = 0; j < 360; j += 10)
            {
                int circleSegment = j + 10;
                if (circleSegment == 360)
                {
                    circleSegment = 0;
                }
                indexCounter = AddQuad(CircleInfoList[i].vertVectors[j], CircleInfoList[i - 1].vertVectors[j], CircleInfoList[i - 1].vertVectors[circleSegment], CircleInfoList[i].vertVectors[circleSegment], vertexBuffer, triangleBuffer, indexCounter);
            }
        }
        RimVertexCount = vertexBuffer.Count;
        RimIndexCount = triangleBuffer.Count;
        RimVertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionTexture), RimVertexCount, BufferUsage.WriteOnly);
        RimVertices.SetData<VertexPositionTexture>(vertexBuffer.ToArray());
        RimIndices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, RimIndexCount, BufferUsage.WriteOnly);
        RimIndices.SetData(triangleBuffer.ToArray());
    }

    public short AddQuad(Vector3 pointOne, Vector3 pointTwo, Vector3 pointThree, Vector3 pointFour, List<VertexPositionTexture> vertexList, List<short> vertexIndex, short iterator)
    {
        vertexList.Add(new VertexPositionTexture(pointOne, NW));
        vertexList.Add(new VertexPositionTexture(pointTwo, NE));
        vertexList.Add(new VertexPositionTexture(pointThree, SE));
        vertexList.Add(new VertexPositionTexture(pointFour, SW));

        vertexIndex.Add(iterator);
        vertexIndex.Add((short)(iterator + 1));
        vertexIndex.Add((short)(iterator + 3));
        vertexIndex.Add((short)(iterator + 3));
        vertexIndex.Add((short)(iterator + 1));
        vertexIndex.Add((short)(iterator + 2));

        iterator += 4;
        return iterator;
    }
}
