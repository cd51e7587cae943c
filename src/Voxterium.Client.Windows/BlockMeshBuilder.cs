/*
 * Appends the vertices and triangle-list indices of fixed meshes (boxes, a tall column, a
 * tetrahedron, octahedra, a ground quad) and of per-block voxel faces to lists the caller owns.
 * Every method takes the running vertex offset and writes each index as that offset plus the new
 * vertex's position within the shape. It returns the offset advanced by the number of vertices it
 * appended, so calls can be chained to pack several shapes into one pair of lists. The caller must
 * pass the offset matching where the new vertices land in its vertex list, since no method reads
 * the list counts itself. The voxel methods consult the chunk for the six neighbouring cells and
 * emit only faces that border a cell of the default block type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Modeling;

/// <summary>
/// Stateless, with no fields, so calls share nothing except the lists and the offset the caller
/// threads through them.
/// </summary>
public static class BlockMeshBuilder {
	/// <summary>
	/// Builds a box 2 units wide and tall (x and y from -1 to 1) but 8 units deep (z from -4 to 4).
	/// It is made of six faces of four vertices each, so every face gets its own flat normal and
	/// the full 0..1 texture square; corners are duplicated rather than shared. Adds 24 vertices
	/// and 36 indices and returns vertexOffset + 24, e.g. 0 in gives 24 out.
	/// </summary>
	public static short AddCubeTextured( List<VertexPositionNormalTexture> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		// Unit axis vectors taken from the identity matrix: Backward is +Z, Forward is -Z, Left is
		// -X, Right is +X, Up is +Y and Down is -Y, matching the side of the box each face lies
		// on.
		Vector3 backward = Matrix.Identity.Backward;
		Vector3 forward = Matrix.Identity.Forward;
		Vector3 up = Matrix.Identity.Up;
		Vector3 down = Matrix.Identity.Down;
		Vector3 left = Matrix.Identity.Left;
		Vector3 right = Matrix.Identity.Right;
		// The z values are size * 4, which stretches the box along z: the back corners sit at +4
		// and the front corners at -4.
		Vector3 backTopLeft = new Vector3( -size, +size, +size * 4 );
		Vector3 backTopRight = new Vector3( +size, +size, +size * 4 );
		Vector3 backBottomRight = new Vector3( +size, -size, +size * 4 );
		Vector3 backBottomLeft = new Vector3( -size, -size, +size * 4 );
		Vector3 frontTopLeft = new Vector3( -size, +size, -size * 4 );
		Vector3 frontTopRight = new Vector3( +size, +size, -size * 4 );
		Vector3 frontBottomRight = new Vector3( +size, -size, -size * 4 );
		Vector3 frontBottomLeft = new Vector3( -size, -size, -size * 4 );
		// Texture corners with v growing downward; each face assigns them to its four vertices in
		// list order as top-left, top-right, bottom-right, bottom-left, so the third vertex of
		// every face always holds (1,1).
		Vector2 uvTopLeft = new Vector2( 0, 0 );
		Vector2 uvTopRight = new Vector2( 1, 0 );
		Vector2 uvBottomLeft = new Vector2( 0, 1 );
		Vector2 uvBottomRight = new Vector2( 1, 1 );
		// The -X face is built from the four corners with x = -size, all carrying the Left normal.
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, left, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, left, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, left, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, left, uvBottomLeft ) );
		// Quad indices 0,1,3 and 1,2,3 relative to the offset split the face along its 1-3
		// diagonal; with vertexOffset 10 this adds 10,11,13 and 11,12,13. Every four-vertex face
		// in this class that uses this pattern relies on its vertices being listed around the
		// quad's edge, never across it.
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		// Advancing by 4 after each face keeps the next face's indices pointing at its own
		// vertices. In an unchecked context, this compound assignment on a short, like the
		// explicit casts, wraps silently if the total passes 32767.
		vertexOffset += 4;
		// The +X face lists its corners back to front. Seen from outside, this gives the same
		// top-left, top-right, bottom-right, bottom-left order as the -X face, so the shared index
		// pattern still walks the rim.
		vertices.Add( new VertexPositionNormalTexture( backTopRight, right, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, right, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, right, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, right, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		// The -Y face is built from the four bottom corners.
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, down, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, down, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, down, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, down, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		// The +Y face is built from the four top corners.
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, up, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, up, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backTopRight, up, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, up, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		// The +Z face uses the back corners at z = +4 with the Backward (+Z) normal.
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, backward, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backTopRight, backward, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, backward, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, backward, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		// The -Z face is listed from +x to -x because, seen from -Z looking inward, +x lies on the
		// viewer's left; this keeps the same outside-view corner order as the other side faces.
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, forward, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, forward, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, forward, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, forward, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		return vertexOffset;
	}
	/// <summary>
	/// Same six faces, vertex order, normals and texture corners as AddCubeTextured, but every
	/// corner is at ±1 on all three axes, giving a 2-unit cube centred on the origin. It also adds
	/// 24 vertices and 36 indices.
	/// </summary>
	public static short AddCubeTexturedUnscaled( List<VertexPositionNormalTexture> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		Vector3 backward = Matrix.Identity.Backward;
		Vector3 forward = Matrix.Identity.Forward;
		Vector3 up = Matrix.Identity.Up;
		Vector3 down = Matrix.Identity.Down;
		Vector3 left = Matrix.Identity.Left;
		Vector3 right = Matrix.Identity.Right;
		// Unlike AddCubeTextured, z uses plain ±size, so the depth equals the width and height.
		Vector3 backTopLeft = new Vector3( -size, +size, +size );
		Vector3 backTopRight = new Vector3( +size, +size, +size );
		Vector3 backBottomRight = new Vector3( +size, -size, +size );
		Vector3 backBottomLeft = new Vector3( -size, -size, +size );
		Vector3 frontTopLeft = new Vector3( -size, +size, -size );
		Vector3 frontTopRight = new Vector3( +size, +size, -size );
		Vector3 frontBottomRight = new Vector3( +size, -size, -size );
		Vector3 frontBottomLeft = new Vector3( -size, -size, -size );
		Vector2 uvTopLeft = new Vector2( 0, 0 );
		Vector2 uvTopRight = new Vector2( 1, 0 );
		Vector2 uvBottomLeft = new Vector2( 0, 1 );
		Vector2 uvBottomRight = new Vector2( 1, 1 );
		// Face order and index pattern are unchanged from AddCubeTextured, so for the same
		// starting offset both produce identical index lists and differ only in positions.
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, left, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, left, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, left, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, left, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexPositionNormalTexture( backTopRight, right, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, right, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, right, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, right, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, down, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, down, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, down, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, down, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, up, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, up, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backTopRight, up, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, up, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexPositionNormalTexture( backTopLeft, backward, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backTopRight, backward, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomRight, backward, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( backBottomLeft, backward, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexPositionNormalTexture( frontTopRight, forward, uvTopLeft ) );
		vertices.Add( new VertexPositionNormalTexture( frontTopLeft, forward, uvTopRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomLeft, forward, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontBottomRight, forward, uvBottomLeft ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		return vertexOffset;
	}
	/// <summary>
	/// Builds a four-vertex tetrahedron whose corners are shared by its faces: an apex at (0,1,0)
	/// over a base triangle at y = -1. Adds 4 vertices and 12 indices (four triangles) and returns
	/// vertexOffset + 4; with offset 24, the apex is index 24 and the base corners are 25, 26 and
	/// 27.
	/// </summary>
	public static short AddTetrahedronColored( List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		Color color = Color.White;
		// Each corner's normal equals its position vector, pointing away from the origin; these
		// are not unit length (√2 for the back corner, √3 for the other two base corners). One
		// normal per corner serves every face meeting there.
		Vector3 apexNormal = new Vector3( 0f, 1f, 0f );
		Vector3 baseBackNormal = new Vector3( 0f, -1f, -1f );
		Vector3 baseRightNormal = new Vector3( 1f, -1f, 1f );
		Vector3 baseLeftNormal = new Vector3( -1f, -1f, 1f );
		Vector3 apex = new Vector3( 0f, +size, 0f );
		Vector3 baseBack = new Vector3( 0f, -size, -size );
		Vector3 baseRight = new Vector3( +size, -size, +size );
		Vector3 baseLeft = new Vector3( -size, -size, +size );
		// List order fixes the relative indices: 0 apex, 1 back, 2 right, 3 left.
		vertices.Add( new VertexColor( apex, apexNormal, color ) );
		vertices.Add( new VertexColor( baseBack, baseBackNormal, color ) );
		vertices.Add( new VertexColor( baseRight, baseRightNormal, color ) );
		vertices.Add( new VertexColor( baseLeft, baseLeftNormal, color ) );
		// Three side triangles fan around the apex as (0,3,1), (0,1,2) and (0,2,3), each pairing
		// the apex with two neighbouring base corners.
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		// The base triangle 1,3,2 traverses each base edge opposite to the side triangle that
		// shares it (3→1 against 1→3, and so on). Every shared edge of the four triangles is
		// therefore walked in opposite directions, giving all faces one consistent winding.
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 2) );
		vertexOffset += 4;
		return vertexOffset;
	}
	/// <summary>
	/// Builds a tall square column as a six-face box, each face with its own four vertices,
	/// following the cubes' face layout and quad index pattern. It spans x and z from -0.25 to 0.25
	/// and y from 0 up to 300, so its base sits on the y = 0 plane instead of being centred. Every
	/// vertex is white; 24 vertices and 36 indices are added, and the returned offset is 24 higher.
	/// </summary>
	public static short AddBeamColored( List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		// size is a half-width, so the cross-section is 0.5 by 0.5 units.
		float size = 0.25f;
		float height = 300f;
		Color color = Color.White;
		Vector3 backward = Matrix.Identity.Backward;
		Vector3 forward = Matrix.Identity.Forward;
		Vector3 up = Matrix.Identity.Up;
		Vector3 down = Matrix.Identity.Down;
		Vector3 left = Matrix.Identity.Left;
		Vector3 right = Matrix.Identity.Right;
		Vector3 backTopLeft = new Vector3( -size, height, +size );
		Vector3 backTopRight = new Vector3( +size, height, +size );
		Vector3 backBottomRight = new Vector3( +size, +0f, +size );
		Vector3 backBottomLeft = new Vector3( -size, +0f, +size );
		Vector3 frontTopLeft = new Vector3( -size, height, -size );
		Vector3 frontTopRight = new Vector3( +size, height, -size );
		Vector3 frontBottomRight = new Vector3( +size, +0f, -size );
		Vector3 frontBottomLeft = new Vector3( -size, +0f, -size );
		// Faces follow the same order as the cubes: -X, +X, -Y (at y = 0), +Y (at y = 300), +Z,
		// -Z.
		vertices.Add( new VertexColor( frontTopLeft, left, color ) );
		vertices.Add( new VertexColor( backTopLeft, left, color ) );
		vertices.Add( new VertexColor( backBottomLeft, left, color ) );
		vertices.Add( new VertexColor( frontBottomLeft, left, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexColor( backTopRight, right, color ) );
		vertices.Add( new VertexColor( frontTopRight, right, color ) );
		vertices.Add( new VertexColor( frontBottomRight, right, color ) );
		vertices.Add( new VertexColor( backBottomRight, right, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexColor( backBottomLeft, down, color ) );
		vertices.Add( new VertexColor( backBottomRight, down, color ) );
		vertices.Add( new VertexColor( frontBottomRight, down, color ) );
		vertices.Add( new VertexColor( frontBottomLeft, down, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexColor( frontTopLeft, up, color ) );
		vertices.Add( new VertexColor( frontTopRight, up, color ) );
		vertices.Add( new VertexColor( backTopRight, up, color ) );
		vertices.Add( new VertexColor( backTopLeft, up, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexColor( backTopLeft, backward, color ) );
		vertices.Add( new VertexColor( backTopRight, backward, color ) );
		vertices.Add( new VertexColor( backBottomRight, backward, color ) );
		vertices.Add( new VertexColor( backBottomLeft, backward, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		vertices.Add( new VertexColor( frontTopRight, forward, color ) );
		vertices.Add( new VertexColor( frontTopLeft, forward, color ) );
		vertices.Add( new VertexColor( frontBottomLeft, forward, color ) );
		vertices.Add( new VertexColor( frontBottomRight, forward, color ) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset += 4;
		return vertexOffset;
	}
	/// <summary>
	/// Builds a double pyramid with apexes at y = +2 and y = -2 around a square of four corners at
	/// (±1, 0, ±1). Its 6 vertices are shared by all 8 triangles, so it adds 6 vertices and 24
	/// indices and returns vertexOffset + 6.
	/// </summary>
	public static short AddOctahedronTextured( List<VertexPositionNormalTexture> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		Vector3 topNormal = new Vector3( 0, +size, 0 );
		Vector3 frontLeftNormal = new Vector3( 0, -size, -size );
		Vector3 frontRightNormal = new Vector3( 0, -size, -size );
		Vector3 backRightNormal = new Vector3( +size, -size, +size );
		Vector3 backLeftNormal = new Vector3( -size, -size, +size );
		Vector3 bottomNormal = new Vector3( 0, -size, 0 );
		// Both apexes take (0.5, 0), while the equator corners alternate u going around the
		// square: front-right 1, back-right 0, back-left 1, front-left 0. Every triangle thus gets
		// one apex and two corners with different u, mapping the texture's top centre and bottom
		// edge onto it.
		Vector2 uvTop = new Vector2( 0.5f, 0f );
		Vector2 uvBottomLeft = new Vector2( 0f, +size );
		Vector2 uvBottomRight = new Vector2( +size, +size );
		// The apexes sit twice as far out along y as the equator corners do along x and z.
		Vector3 top = new Vector3( 0f, size * 2f, 0f );
		Vector3 frontRight = new Vector3( +size, 0, -size );
		Vector3 frontLeft = new Vector3( -size, 0, -size );
		Vector3 backRight = new Vector3( +size, 0, +size );
		Vector3 backLeft = new Vector3( -size, 0, +size );
		Vector3 bottom = new Vector3( 0, -size * 2f, 0 );
		// Relative indices are 0 top, 1 front-right, 2 front-left, 3 back-right, 4 back-left, 5
		// bottom. Going around the square the neighbours are 1-3, 3-4, 4-2 and 2-1, which is why
		// the triangles below pair them that way.
		vertices.Add( new VertexPositionNormalTexture( top, topNormal, uvTop ) );
		vertices.Add( new VertexPositionNormalTexture( frontRight, frontRightNormal, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( frontLeft, frontLeftNormal, uvBottomLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backRight, backRightNormal, uvBottomLeft ) );
		vertices.Add( new VertexPositionNormalTexture( backLeft, backLeftNormal, uvBottomRight ) );
		vertices.Add( new VertexPositionNormalTexture( bottom, bottomNormal, uvTop ) );
		// The upper four triangles fan from the top apex over each equator edge: front (2,1),
		// right (1,3), left (4,2) and back (3,4).
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 4) );
		// The lower four triangles put the bottom apex first and take each edge's corners in the
		// opposite order from the upper fan, e.g. (5,1,2) against (0,2,1). This keeps the two
		// halves' windings consistent across the equator.
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 3) );
		// The explicit cast is needed because short plus int yields int; the += form used in the
		// box methods casts implicitly.
		vertexOffset = (short)(vertexOffset + 6);
		return vertexOffset;
	}
	/// <summary>
	/// Emits the exposed faces of one block in a chunk as coloured, textured quads. A block whose
	/// Type is the default value produces nothing, and the offset comes back unchanged. Otherwise
	/// each of the six neighbouring cells is looked up, and a face is added only where that
	/// neighbour's type is also the default, so no face is built between two non-default blocks.
	/// Each emitted face adds 4 vertices and 6 indices: a block with blocks above and below but
	/// open sides yields 4 faces, 16 vertices, 24 indices and an offset 16 higher.
	/// </summary>
	public static short AddVoxelFacesColored( Chunk chunk, Block block, List<VertexColorTexture> vertices, List<short> indices, short vertexOffset ) {
		if( block.Type != default( BlockType ) ) {
			// From the cell origin, the block's box spans x to x + Scale, y to y + Scale, and z -
			// Scale to z, which is why the far corners subtract Scale from z.
			float x = block.Position.GetCellOrigin().X;
			float y = block.Position.GetCellOrigin().Y;
			float z = block.Position.GetCellOrigin().Z;
			// Each neighbour cell differs from the block's own cell index by one step on a single
			// axis. Whatever GetBlockType returns for cells beyond the chunk decides whether faces
			// on the chunk's border are drawn.
			BlockType above = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY + 1, block.Position.ToBlockIndex().CellZ ) );
			BlockType below = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY - 1, block.Position.ToBlockIndex().CellZ ) );
			BlockType negativeX = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX - 1, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ ) );
			BlockType positiveX = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX + 1, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ ) );
			BlockType negativeZ = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ - 1 ) );
			BlockType positiveZ = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ + 1 ) );
			Vector3 backward = Matrix.Identity.Backward;
			Vector3 forward = Matrix.Identity.Forward;
			Vector3 up = Matrix.Identity.Up;
			Vector3 down = Matrix.Identity.Down;
			Vector3 left = Matrix.Identity.Left;
			Vector3 right = Matrix.Identity.Right;
			Vector3 nearTopLeft = new Vector3( x, +y + RenderSettings.Scale, z );
			Vector3 nearTopRight = new Vector3( +x + RenderSettings.Scale, +y + RenderSettings.Scale, z );
			Vector3 nearBottomRight = new Vector3( +x + RenderSettings.Scale, +y + 0, z );
			Vector3 nearBottomLeft = new Vector3( x, +y + 0, z );
			Vector3 farTopLeft = new Vector3( x, +y + RenderSettings.Scale, -RenderSettings.Scale + z );
			Vector3 farTopRight = new Vector3( +x + RenderSettings.Scale, +y + RenderSettings.Scale, -RenderSettings.Scale + z );
			Vector3 farBottomRight = new Vector3( +x + RenderSettings.Scale, +y + 0, -RenderSettings.Scale + z );
			Vector3 farBottomLeft = new Vector3( x, +y + 0, -RenderSettings.Scale + z );
			// Every face maps its whole quad onto the full 0..1 texture square, so each block face
			// shows one copy of the texture regardless of Scale.
			Vector2 uvTopLeft = new Vector2( 0f, 0f );
			Vector2 uvTopRight = new Vector2( 1f, 0f );
			Vector2 uvBottomLeft = new Vector2( 0f, 1f );
			Vector2 uvBottomRight = new Vector2( 1f, 1f );
			// Black stays as the colour for any type the switch does not list.
			Color color = Color.Black;
			// Colours for the listed types come from Renderer's static members and are read on
			// each call, so a changed value appears in meshes built afterwards.
			switch( block.Type ) {
				case BlockType.Static: {
					color = Renderer.StaticBlockColor;
					break;
				}
				case BlockType.Bonus: {
					color = Renderer.BonusBlockColor;
					break;
				}
				case BlockType.Reproducing: {
					color = Renderer.ReproducingBlockColor;
					break;
				}
				case BlockType.Weapon: {
					color = Renderer.WeaponBlockColor;
					break;
				}
				case BlockType.Friendly: {
					color = Renderer.FriendlyBlockColor;
					break;
				}
				case BlockType.Armored: {
					color = Renderer.ArmoredBlockColor;
					break;
				}
				case BlockType.Damaged: {
					color = Renderer.DamagedBlockColor;
					break;
				}
			}
			// The face toward CellX - 1 is drawn in the plane x with the Left normal.
			if( negativeX == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( farTopLeft, left, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( nearTopLeft, left, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( nearBottomLeft, left, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomLeft, left, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The face toward CellX + 1 is drawn in the plane x + Scale with the Right normal.
			if( positiveX == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( nearTopRight, right, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( farTopRight, right, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomRight, right, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( nearBottomRight, right, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The bottom face lies in the plane y and is emitted when CellY - 1 holds the default
			// type.
			if( below == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( nearBottomLeft, down, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( nearBottomRight, down, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomRight, down, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomLeft, down, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The top face lies in the plane y + Scale and is emitted when CellY + 1 holds the
			// default type.
			if( above == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( farTopLeft, up, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( farTopRight, up, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( nearTopRight, up, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( nearTopLeft, up, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The face checked against CellZ - 1 is built from the near corners in the plane z and
			// carries the Backward (+Z) normal.
			if( negativeZ == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( nearTopLeft, backward, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( nearTopRight, backward, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( nearBottomRight, backward, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( nearBottomLeft, backward, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The face checked against CellZ + 1 uses the far corners in the plane z - Scale with
			// the Forward (-Z) normal.
			if( positiveZ == default( BlockType ) ) {
				vertices.Add( new VertexColorTexture( farTopRight, forward, uvTopLeft, color ) );
				vertices.Add( new VertexColorTexture( farTopLeft, forward, uvTopRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomLeft, forward, uvBottomRight, color ) );
				vertices.Add( new VertexColorTexture( farBottomRight, forward, uvBottomLeft, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
		}
		// The offset has grown by 4 per emitted face, between 0 and 24 in total.
		return vertexOffset;
	}
	/// <summary>
	/// Builds a 2-unit cube centred on the origin from only 8 shared corner vertices instead of 24,
	/// adding 8 vertices and 36 indices and returning vertexOffset + 8. Because corners are shared,
	/// each corner carries one normal for all three faces meeting there.
	/// </summary>
	public static short AddCubeColored( List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		Color color = Color.White;
		Vector3 backTopLeft = new Vector3( -size, +size, +size );
		Vector3 backTopRight = new Vector3( +size, +size, +size );
		Vector3 backBottomRight = new Vector3( +size, -size, +size );
		Vector3 backBottomLeft = new Vector3( -size, -size, +size );
		Vector3 frontTopLeft = new Vector3( -size, +size, -size );
		Vector3 frontTopRight = new Vector3( +size, +size, -size );
		Vector3 frontBottomRight = new Vector3( +size, -size, -size );
		Vector3 frontBottomLeft = new Vector3( -size, -size, -size );
		// Maps each named corner to its absolute index so the triangle list below can be written
		// by corner name; the map is local and discarded on return. Each key is added once, which
		// matters because Dictionary.Add throws on a duplicate key.
		Dictionary<CornerIndex, short> cornerIndices = new Dictionary<CornerIndex, short>();
		// The normals are the corner positions themselves, diagonals (±1, ±1, ±1) of length √3
		// pointing straight out from the centre.
		vertices.Add( new VertexColor( frontTopLeft, frontTopLeft, color ) );
		vertices.Add( new VertexColor( frontTopRight, frontTopRight, color ) );
		vertices.Add( new VertexColor( frontBottomRight, frontBottomRight, color ) );
		vertices.Add( new VertexColor( frontBottomLeft, frontBottomLeft, color ) );
		vertices.Add( new VertexColor( backTopLeft, backTopLeft, color ) );
		vertices.Add( new VertexColor( backTopRight, backTopRight, color ) );
		vertices.Add( new VertexColor( backBottomRight, backBottomRight, color ) );
		vertices.Add( new VertexColor( backBottomLeft, backBottomLeft, color ) );
		// The recorded indices follow the vertex list order above, front corners at 0-3 and back
		// corners at 4-7; with offset 100, BackBottomLeft becomes 107.
		cornerIndices.Add( CornerIndex.FrontTopLeft, vertexOffset );
		cornerIndices.Add( CornerIndex.FrontTopRight, (short)(vertexOffset + 1) );
		cornerIndices.Add( CornerIndex.FrontBottomRight, (short)(vertexOffset + 2) );
		cornerIndices.Add( CornerIndex.FrontBottomLeft, (short)(vertexOffset + 3) );
		cornerIndices.Add( CornerIndex.BackTopLeft, (short)(vertexOffset + 4) );
		cornerIndices.Add( CornerIndex.BackTopRight, (short)(vertexOffset + 5) );
		cornerIndices.Add( CornerIndex.BackBottomRight, (short)(vertexOffset + 6) );
		cornerIndices.Add( CornerIndex.BackBottomLeft, (short)(vertexOffset + 7) );
		// This runs after the dictionary is filled so the recorded indices use the starting
		// offset; moving it earlier would shift every index by 8.
		vertexOffset += 8;
		// The bottom face (y = -1) is two triangles sharing the BackBottomLeft to FrontBottomRight
		// diagonal.
		indices.Add( cornerIndices[ CornerIndex.BackBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomRight ] );
		// Top face at y = +1.
		indices.Add( cornerIndices[ CornerIndex.FrontTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopRight ] );
		// Face at x = +1.
		indices.Add( cornerIndices[ CornerIndex.BackTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomRight ] );
		// Face at x = -1.
		indices.Add( cornerIndices[ CornerIndex.FrontTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomLeft ] );
		// Front face at z = -1.
		indices.Add( cornerIndices[ CornerIndex.FrontTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.FrontTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.FrontBottomLeft ] );
		// Back face at z = +1.
		indices.Add( cornerIndices[ CornerIndex.BackTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopLeft ] );
		indices.Add( cornerIndices[ CornerIndex.BackTopRight ] );
		indices.Add( cornerIndices[ CornerIndex.BackBottomRight ] );
		return vertexOffset;
	}
	/// <summary>
	/// Builds a 1000 by 1000 square in the plane y = 0, centred on the origin, twice. One copy has
	/// upward normals and the other downward normals with reversed winding, so one copy winds the
	/// usual way from above and the other from below. Adds 8 vertices and 12 indices and returns
	/// vertexOffset + 8.
	/// </summary>
	public static short AddFlatQuadColored( List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		// Half the side length, so corners sit at ±500 on x and z.
		float size = 500f;
		Color color = Color.White;
		Vector3 backLeft = new Vector3( -size, +0f, +size );
		Vector3 backRight = new Vector3( +size, +0f, +size );
		Vector3 frontRight = new Vector3( +size, +0f, -size );
		Vector3 frontLeft = new Vector3( -size, +0f, -size );
		vertices.Add( new VertexColor( backLeft, Vector3.Up, color ) );
		vertices.Add( new VertexColor( backRight, Vector3.Up, color ) );
		vertices.Add( new VertexColor( frontRight, Vector3.Up, color ) );
		vertices.Add( new VertexColor( frontLeft, Vector3.Up, color ) );
		// The upper copy fans 0,1,2 and 0,2,3 across the 0-2 diagonal, unlike the 1-3 split used
		// by the box faces.
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 3) );
		// The same four corners are added again because a vertex holds only one normal.
		vertices.Add( new VertexColor( backLeft, Vector3.Down, color ) );
		vertices.Add( new VertexColor( backRight, Vector3.Down, color ) );
		vertices.Add( new VertexColor( frontRight, Vector3.Down, color ) );
		vertices.Add( new VertexColor( frontLeft, Vector3.Down, color ) );
		// The lower copy indexes vertices 4-7 in reverse order (4,7,6 then 4,6,5), mirroring the
		// upper fan and giving the opposite winding.
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 7) );
		indices.Add( (short)(vertexOffset + 6) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 6) );
		indices.Add( (short)(vertexOffset + 5) );
		vertexOffset = (short)(vertexOffset + 8);
		return vertexOffset;
	}
	/// <summary>
	/// Colour-only twin of AddOctahedronTextured: same six shared corners, normals and 24 indices,
	/// with every vertex white and no texture coordinates. Returns vertexOffset + 6.
	/// </summary>
	public static short AddOctahedronColored( List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		float size = 1f;
		Color color = Color.White;
		Vector3 topNormal = new Vector3( 0, +size, 0 );
		Vector3 frontLeftNormal = new Vector3( 0, -size, -size );
		Vector3 frontRightNormal = new Vector3( 0, -size, -size );
		Vector3 backRightNormal = new Vector3( +size, -size, +size );
		Vector3 backLeftNormal = new Vector3( -size, -size, +size );
		Vector3 bottomNormal = new Vector3( 0, -size, 0 );
		Vector3 top = new Vector3( 0f, size * 2f, 0 );
		Vector3 frontRight = new Vector3( +size, 0f, -size );
		Vector3 frontLeft = new Vector3( -size, 0f, -size );
		Vector3 backRight = new Vector3( +size, 0f, +size );
		Vector3 backLeft = new Vector3( -size, 0f, +size );
		Vector3 bottom = new Vector3( 0f, -size * 2f, 0 );
		// Relative indices match the textured version: 0 top, 1 front-right, 2 front-left, 3
		// back-right, 4 back-left, 5 bottom.
		vertices.Add( new VertexColor( top, topNormal, color ) );
		vertices.Add( new VertexColor( frontRight, frontRightNormal, color ) );
		vertices.Add( new VertexColor( frontLeft, frontLeftNormal, color ) );
		vertices.Add( new VertexColor( backRight, backRightNormal, color ) );
		vertices.Add( new VertexColor( backLeft, backLeftNormal, color ) );
		vertices.Add( new VertexColor( bottom, bottomNormal, color ) );
		// The upper fan and then the lower fan are identical to the textured octahedron, so for
		// the same offset both produce the same index list.
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( vertexOffset );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 3) );
		indices.Add( (short)(vertexOffset + 1) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 2) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 5) );
		indices.Add( (short)(vertexOffset + 4) );
		indices.Add( (short)(vertexOffset + 3) );
		vertexOffset = (short)(vertexOffset + 6);
		return vertexOffset;
	}
	/// <summary>
	/// Overload for plain coloured vertices, with the same neighbour test, corner layout, face
	/// order and per-face index pattern as the textured overload. It has no texture coordinates,
	/// and its colours are fixed in code instead of read from Renderer. Returns the offset
	/// unchanged for a default-type block, and otherwise 4 higher per emitted face.
	/// </summary>
	public static short AddVoxelFacesColored( Chunk chunk, Block block, List<VertexColor> vertices, List<short> indices, short vertexOffset ) {
		if( block.Type != default( BlockType ) ) {
			float x = block.Position.GetCellOrigin().X;
			float y = block.Position.GetCellOrigin().Y;
			float z = block.Position.GetCellOrigin().Z;
			// The neighbour lookups match the textured overload; each rebuilds the block's cell
			// index from its position.
			BlockType above = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY + 1, block.Position.ToBlockIndex().CellZ ) );
			BlockType below = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY - 1, block.Position.ToBlockIndex().CellZ ) );
			BlockType negativeX = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX - 1, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ ) );
			BlockType positiveX = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX + 1, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ ) );
			BlockType negativeZ = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ - 1 ) );
			BlockType positiveZ = chunk.GetBlockType( new GridCell( block.Position.ToBlockIndex().CellX, block.Position.ToBlockIndex().CellY, block.Position.ToBlockIndex().CellZ + 1 ) );
			Vector3 backward = Matrix.Identity.Backward;
			Vector3 forward = Matrix.Identity.Forward;
			Vector3 up = Matrix.Identity.Up;
			Vector3 down = Matrix.Identity.Down;
			Vector3 left = Matrix.Identity.Left;
			Vector3 right = Matrix.Identity.Right;
			// The corner positions equal the textured overload's, so both overloads produce the
			// same geometry for the same block and neighbours.
			Vector3 nearTopLeft = new Vector3( x, +y + RenderSettings.Scale, z );
			Vector3 nearTopRight = new Vector3( +x + RenderSettings.Scale, +y + RenderSettings.Scale, z );
			Vector3 nearBottomRight = new Vector3( +x + RenderSettings.Scale, +y + 0, z );
			Vector3 nearBottomLeft = new Vector3( x, +y + 0, z );
			Vector3 farTopLeft = new Vector3( x, +y + RenderSettings.Scale, -RenderSettings.Scale + z );
			Vector3 farTopRight = new Vector3( +x + RenderSettings.Scale, +y + RenderSettings.Scale, -RenderSettings.Scale + z );
			Vector3 farBottomRight = new Vector3( +x + RenderSettings.Scale, +y + 0, -RenderSettings.Scale + z );
			Vector3 farBottomLeft = new Vector3( x, +y + 0, -RenderSettings.Scale + z );
			// Only Static (yellow), Bonus (orange-red), Weapon (fuchsia) and Reproducing (green)
			// get a colour here; every other non-default type, including Friendly, Armored and
			// Damaged, is built black.
			Color color = Color.Black;
			switch( block.Type ) {
				case BlockType.Static: {
					color = Color.Yellow;
					break;
				}
				case BlockType.Bonus: {
					color = Color.OrangeRed;
					break;
				}
				case BlockType.Weapon: {
					color = Color.Fuchsia;
					break;
				}
				case BlockType.Reproducing: {
					color = Color.Green;
					break;
				}
			}
			// Exposed faces are added in the same order as the textured overload: -X, +X, bottom,
			// top, then the two z faces.
			if( negativeX == default( BlockType ) ) {
				vertices.Add( new VertexColor( farTopLeft, left, color ) );
				vertices.Add( new VertexColor( nearTopLeft, left, color ) );
				vertices.Add( new VertexColor( nearBottomLeft, left, color ) );
				vertices.Add( new VertexColor( farBottomLeft, left, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			if( positiveX == default( BlockType ) ) {
				vertices.Add( new VertexColor( nearTopRight, right, color ) );
				vertices.Add( new VertexColor( farTopRight, right, color ) );
				vertices.Add( new VertexColor( farBottomRight, right, color ) );
				vertices.Add( new VertexColor( nearBottomRight, right, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			if( below == default( BlockType ) ) {
				vertices.Add( new VertexColor( nearBottomLeft, down, color ) );
				vertices.Add( new VertexColor( nearBottomRight, down, color ) );
				vertices.Add( new VertexColor( farBottomRight, down, color ) );
				vertices.Add( new VertexColor( farBottomLeft, down, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			if( above == default( BlockType ) ) {
				vertices.Add( new VertexColor( farTopLeft, up, color ) );
				vertices.Add( new VertexColor( farTopRight, up, color ) );
				vertices.Add( new VertexColor( nearTopRight, up, color ) );
				vertices.Add( new VertexColor( nearTopLeft, up, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// As in the textured overload, the CellZ - 1 neighbour gates the near face at z with
			// the +Z normal.
			if( negativeZ == default( BlockType ) ) {
				vertices.Add( new VertexColor( nearTopLeft, backward, color ) );
				vertices.Add( new VertexColor( nearTopRight, backward, color ) );
				vertices.Add( new VertexColor( nearBottomRight, backward, color ) );
				vertices.Add( new VertexColor( nearBottomLeft, backward, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
			// The CellZ + 1 neighbour gates the far face at z - Scale with the -Z normal.
			if( positiveZ == default( BlockType ) ) {
				vertices.Add( new VertexColor( farTopRight, forward, color ) );
				vertices.Add( new VertexColor( farTopLeft, forward, color ) );
				vertices.Add( new VertexColor( farBottomLeft, forward, color ) );
				vertices.Add( new VertexColor( farBottomRight, forward, color ) );
				indices.Add( vertexOffset );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 3) );
				indices.Add( (short)(vertexOffset + 1) );
				indices.Add( (short)(vertexOffset + 2) );
				indices.Add( (short)(vertexOffset + 3) );
				vertexOffset = (short)(vertexOffset + 4);
			}
		}
		return vertexOffset;
	}
}
