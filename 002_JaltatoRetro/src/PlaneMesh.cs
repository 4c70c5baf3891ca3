/*
 * Builds a flat grid of nTileX by nTileY quads as position, UV, normal and index arrays, then
 * copies them into a Unity Mesh through ApplyToMesh. Each constructor sets the fields and then
 * calls Initialize, which fills vertices before indices because the index math reads _nVertexX.
 * GetHeight is virtual, and an override is called from inside the base constructor.
 */
using UnityEngine;

public class PlaneMesh
{
    public bool Normalized = false;
    public float SizeMultiplier = 0;

    public int nTileX = 3;
    public int nTileY = 3;
	public Vector2 Center = Vector2.zero;
	

    protected int _nVertexX;
    protected int _nVertexY;
    protected int _nVertex;
    protected Vector3[] _vertexPosition;
    protected Vector3[] _vertexNormal;
    protected Vector2[] _vertexUVcoords;
    protected int _nIndices;
    protected int[] _indices;
    public PlaneMesh(int nTilex, int nTiley)
    {
        nTileX = nTilex;
        nTileY = nTiley;
        Initialize();
    }

    public PlaneMesh(int nTilex, int nTiley, Vector2 center)
    {
        nTileX = nTilex;
        nTileY = nTiley;
		Center = center;
        Initialize();
    }

    public PlaneMesh(int nTilex, int nTiley, Vector2 center, bool normalized)
    {
        nTileX = nTilex;
        nTileY = nTiley;
        Center = center;
		Normalized = normalized;
        Initialize();
    }

    /// <summary>
    /// Settings such as Normalized, SizeMultiplier or Center are read only here, so changing them
    /// after construction leaves the arrays as they were.
    /// </summary>
    protected void Initialize()
    {
        InitializeVertices();
        InitializeIndices();
    }
    protected virtual void InitializeVertices()
    {
        //Create Vertex array
        _nVertexX = nTileX + 1;
        _nVertexY = nTileY + 1;
        _nVertex = _nVertexX * _nVertexY;
        _vertexPosition = new Vector3[_nVertex];
        _vertexUVcoords = new Vector2[_nVertex];
        _vertexNormal = new Vector3[_nVertex];

        // positionDelta is the spacing between neighbouring vertices. It is 1 by default, or
        // 1/nTileX when Normalized, which makes the grid one unit wide. A non-zero SizeMultiplier
        // replaces both. Example: nTileX 4 with Normalized gives 0.25.
        Vector2 delta = new Vector2(1.0f / nTileX, 1.0f / nTileY);
        float positionDelta = 1;
		if (Normalized)
		{
	        positionDelta = 1.0f / nTileX;
			
		}
		if (SizeMultiplier != 0f)
		{
			positionDelta = SizeMultiplier;
		}

        for (int i = 0; i < _nVertexX; i++)
        {
            for (int j = 0; j < _nVertexY; j++)
            {
                // The index is row-major with x varying fastest, and y decreases as j grows, so
                // row 0 is the top edge. In a 3x3 grid, i 1 and j 2 give n = 1 + 2*4 = 9.
                int n = i + j * _nVertexX;
				_vertexPosition[n] = new Vector3(i * positionDelta + Center.x, -j * positionDelta + Center.y, GetHeight(i, j)*positionDelta);
                // With the default spacing of 1, u runs 0, 1/3, 2/3 and 1 across three tiles.
                _vertexUVcoords[n] = new Vector2(i * delta.x * positionDelta, j * delta.y * positionDelta);
                _vertexNormal[n] = Vector3.forward; 
            }
        }

    }
    protected virtual float GetHeight(int x, int y) { return 0;}
    protected void InitializeIndices()
    {
        _nIndices = nTileX * nTileY * 6;
        _indices = new int[_nIndices];

        int i = 0;
        for (int TileY = 0; TileY < nTileY; TileY++)
        {
            for (int TileX = 0; TileX < nTileX; TileX++)
            {
                // v0 is the tile's top-left vertex, v1 the one to its right, v2 the one below it
                // and v3 the diagonal. Tile (0,0) of a 3x3 grid uses 0, 1, 4 and 5.
                int v0 = TileX + TileY * _nVertexX;
                int v1 = (TileX + 1) + TileY * _nVertexX;
                int v2 = TileX + (TileY + 1) * _nVertexX;
                int v3 = (TileX + 1) + (TileY + 1) * _nVertexX;
                _indices[i++] = v2;
                _indices[i++] = v1;
                _indices[i++] = v0;
                _indices[i++] = v2;
                _indices[i++] = v3;
                _indices[i++] = v1;
            }
        }
    }

    public void ApplyToMesh(Mesh mesh)
    {
        // Vertices are set before triangles, so every index already falls inside the vertex array
        // when the triangles are assigned.
        mesh.vertices = _vertexPosition;
        mesh.uv = _vertexUVcoords;
        mesh.normals = _vertexNormal;
        mesh.triangles = _indices;
    }


}
