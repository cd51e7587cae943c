/*
 * Builds every mesh once, in the static constructor, and keeps them in one dictionary keyed by
 * MeshId. Each mesh comes from a BlockMeshBuilder call that appends to reused vertex and index
 * lists, which are then copied into write-only GPU buffers with 16-bit indices. The coloured
 * meshes are built before the textured ones, and the alias keys are added last because they look
 * up entries the builders created. Since building touches Renderer.Device, the graphics device
 * must exist before MeshCache is first used.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Modeling;

public static class MeshCache
{
	/// <summary>
	/// Alias keys map to the very same MeshBuffers object as their source key, so both names share
	/// one pair of GPU buffers.
	/// </summary>
	public static Dictionary<MeshId, MeshBuffers> MeshesByKind;

	static MeshCache()
	{
		MeshCache.MeshesByKind = new Dictionary<MeshId, MeshBuffers>();
		MeshCache.BuildColorMeshes();
		MeshCache.BuildTexturedMeshes();
		// Indexing a key that the builders did not add throws KeyNotFoundException, so these lines
		// must stay after both build calls.
		MeshCache.MeshesByKind.Add(MeshId.Cube, MeshCache.MeshesByKind[MeshId.ColorCubeUnscaled]);
		MeshCache.MeshesByKind.Add(MeshId.LaserRay, MeshCache.MeshesByKind[MeshId.ColorQuad]);
		MeshCache.MeshesByKind.Add(MeshId.Missile, MeshCache.MeshesByKind[MeshId.TextureCubeAlt]);
		MeshCache.MeshesByKind.Add(MeshId.World, MeshCache.MeshesByKind[MeshId.ColorCube]);
		MeshCache.MeshesByKind.Add(MeshId.SemaphoreDrone, MeshCache.MeshesByKind[MeshId.ColorCubeAlt]);
		MeshCache.MeshesByKind.Add(MeshId.ProtectOrb, MeshCache.MeshesByKind[MeshId.TextureCubeUnscaled]);
		MeshCache.MeshesByKind.Add(MeshId.Player, MeshCache.MeshesByKind[MeshId.TextureCube]);
	}

	/// <summary>
	/// Builds three textured meshes, the unscaled cube, the cube and the octahedron, and stores
	/// them under TextureCubeUnscaled, TextureCube and TextureCubeAlt. Dictionary.Add throws on an
	/// existing key, so calling this again after the static constructor fails on the first Add.
	/// </summary>
	public static void BuildTexturedMeshes()
	{
		List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
		List<short> indices = new List<short>();
		short baseIndex = 0;
		MeshBuffers buffers = new MeshBuffers();
		baseIndex = BlockMeshBuilder.AddCubeTexturedUnscaled(vertices, indices, baseIndex);
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexPositionNormalTexture>(vertices.ToArray());
		// Indices are shorts, so each mesh must stay within the 16-bit index range.
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		// The counts are stored so a draw call can pass them as its vertex and index counts.
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.TextureCubeUnscaled, buffers);
		// The lists are reused; clearing them and restarting baseIndex at 0 keeps the next mesh's
		// indices relative to its own vertex buffer.
		vertices.Clear();
		indices.Clear();
		baseIndex = 0;
		buffers = new MeshBuffers();
		baseIndex = BlockMeshBuilder.AddCubeTextured(vertices, indices, baseIndex);
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexPositionNormalTexture>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.TextureCube, buffers);
		vertices.Clear();
		indices.Clear();
		baseIndex = 0;
		baseIndex = BlockMeshBuilder.AddOctahedronTextured(vertices, indices, baseIndex);
		buffers = new MeshBuffers();
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexPositionNormalTexture>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.TextureCubeAlt, buffers);
	}

	/// <summary>
	/// Builds four coloured meshes from VertexColor lists, a cube, a tetrahedron, a beam and a flat
	/// quad, and stores them under ColorCube, ColorCubeAlt, ColorCubeUnscaled and ColorQuad in that
	/// order; as with the textured builder, a second call throws on the first Add.
	/// </summary>
	public static void BuildColorMeshes()
	{
		List<VertexColor> vertices = new List<VertexColor>();
		List<short> indices = new List<short>();
		short baseIndex = 0;
		baseIndex = BlockMeshBuilder.AddCubeColored(vertices, indices, baseIndex);
		MeshBuffers buffers = new MeshBuffers();
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexColor), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexColor>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.ColorCube, buffers);
		vertices.Clear();
		indices.Clear();
		baseIndex = 0;
		baseIndex = BlockMeshBuilder.AddTetrahedronColored(vertices, indices, baseIndex);
		buffers = new MeshBuffers();
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexColor), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexColor>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.ColorCubeAlt, buffers);
		vertices.Clear();
		indices.Clear();
		baseIndex = 0;
		baseIndex = BlockMeshBuilder.AddBeamColored(vertices, indices, baseIndex);
		buffers = new MeshBuffers();
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexColor), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexColor>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.ColorCubeUnscaled, buffers);
		vertices.Clear();
		indices.Clear();
		baseIndex = 0;
		baseIndex = BlockMeshBuilder.AddFlatQuadColored(vertices, indices, baseIndex);
		buffers = new MeshBuffers();
		buffers.Vertices = new VertexBuffer(Renderer.Device, typeof(VertexColor), vertices.Count, BufferUsage.WriteOnly);
		buffers.Vertices.SetData<VertexColor>(vertices.ToArray());
		buffers.Indices = new IndexBuffer(Renderer.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
		buffers.Indices.SetData<short>(indices.ToArray());
		buffers.VertexCount = vertices.Count;
		buffers.IndexCount = indices.Count;
		MeshCache.MeshesByKind.Add(MeshId.ColorQuad, buffers);
	}
}
