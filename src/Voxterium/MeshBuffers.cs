/*
 * Holds one mesh's GPU vertex and index buffers together with their element counts.
 */
using Microsoft.Xna.Framework.Graphics;

public sealed class MeshBuffers
{
	public int VertexCount;

	public int IndexCount;

	public VertexBuffer Vertices;

	public IndexBuffer Indices;
}
