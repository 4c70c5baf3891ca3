using UnityEngine;

/// <summary>
/// Builds a flat grid of nTileX by nTileY tiles with a wavy height; call Initialize before
/// ApplyToMesh, or the arrays are null.
/// </summary>
public class TerrainMesh{
	
	protected int _nVertexX;	//how many vertex in the X axis
	protected int _nVertexY;	//how many vertex in the Y axis
	protected int _nVertex;		//total number of vertex in the mesh

	protected Vector3[] _vertexPosition;
	protected Vector3[] _vertexNormal;
	protected Vector2[] _vertexUVcoords;

	protected int _nIndices;		//how many indices needed (length of triangles array)
	protected int[]   _indices;		//vertex link to build triangles
	
	public int nTileX=3; //number of tiles in the X axis
	public int nTileY=3; //number of tiles in the Y axis
	
	public Vector2 Center = Vector2.zero;
	public bool Normalized;
	public float SizeMultiplier;

	public TerrainMesh(int nTilex, int nTiley){
		nTileX = nTilex;
		nTileY = nTiley;
	}
	
	public TerrainMesh(int nTilex, int nTiley, Vector2 center){
		nTileX = nTilex;
		nTileY = nTiley;
		Center = center;
	}
	
	public TerrainMesh(int nTilex, int nTiley, Vector2 center, bool normalized){
		nTileX = nTilex;
		nTileY = nTiley;
		Center = center;
		Normalized = normalized;
	}
	public void Initialize(){
		InitializeVertices();
		InitializeIndices();
	}
	
	//calculate the height values for the terrain
	protected float GetHeight(int x, int y){
		//setup heights by the use of math functions
		return Mathf.Sin(x/3f) * Mathf.Cos(y/6f) * 10f; 
	}
	
	//initialize the vertices
	protected void InitializeVertices(){
		// A grid of N tiles needs N+1 vertices per axis; 3x3 tiles give 4x4 = 16 vertices.
		_nVertexX = nTileX+1;
		_nVertexY = nTileY+1;
		_nVertex = _nVertexX * _nVertexY;
		
		_vertexPosition = new Vector3[_nVertex];
		_vertexUVcoords = new Vector2[_nVertex];
		_vertexNormal   = new Vector3[_nVertex];
		
		//this vector will help generate uv for each vertex
		Vector2 h  = new Vector2(1f/nTileX ,1f/nTileY);
		
		float factor = 1f;
		if (Normalized){
			// With Normalized set, the whole grid spans one unit on X whatever the tile count;
			// e.g. 4 tiles step 0.25 each.
			factor = (1f/nTileX);
		}
		
		// This replaces the per-tile UV step set above, so UVs depend only on SizeMultiplier; at 0
		// each vertex steps 1/5000 in UV.
		h = Vector2.one * (Mathf.Pow(3f, SizeMultiplier)/5000f);

		//generate vertice and uv positions
		for (int x=0;x<_nVertexX;++x){	//in the axis x
			for (int y=0;y<_nVertexY;++y){	//int the axis y
				
				// Row-major index: x runs fastest, so the vertex right of i is i+1 and the one
				// below is i+_nVertexX.
				int index = x+ (y*_nVertexX);
				
				//generate the vertex position with x and y values based on tile indices
				//plus the modifiers for a threedimensional space
				_vertexPosition[index] = new Vector3(x*factor+Center.x,-y*factor+Center.y,GetHeight(x,y));
				
				//generate proper uv coords
				_vertexUVcoords[index] = new Vector2(x*h.x,y*h.y);	
				
				// Every normal points up regardless of the height, so lighting ignores the waves.
				_vertexNormal[index] = Vector3.up;
			}
		}
	}

	//initilaize indices
	protected void InitializeIndices(){
		//triangles are visible faces
		//each tile has 2 triangles made up of three vertices
		
		//for a single tile built like a square
		// i = vertex index
		// v1(i)   .__x v2(i+1)     
		// 		   |  /
		// 		   | /
		// 		   |/
		// v3(i+_nVertexX) v4(i+_nVertexX+1))
		
		//thus it requires 6 indices one for each vertex- in this
		//order: v3, v2, v1, v3, v4, v2
		
		//as shown above vi+1 and vi+_nVertexX are needed for later calculation
		 
		_nIndices = nTileX*nTileY*6;
		_indices = new int[_nIndices];
		int t=0;
		
		//triangle indices are directed relatively to vi
		
		for (int y=0;y<nTileY;++y){
			for (int x=0;x<nTileX;++x){
				// i is the tile's top-left vertex; i1 right, i2 below, i3 below-right, matching
				// the diagram above.
				int i = x + y*_nVertexX;
				int i1 = x+1  + y*_nVertexX;
				int i2 = x  + (y+1)*_nVertexX;
				int i3 = x+1+ (y+1)*_nVertexX;
			
				// The winding order v3, v2, v1 decides which side faces the camera; reversing it
				// flips the visible face.
				_indices[t++] = i2;
				_indices[t++] = i1;
				_indices[t++] = i;
					 
				_indices[t++] = i2;
				_indices[t++] = i3;
				_indices[t]   = i1;
				t++;
			}
		}

	}
	//apply the calculations to a mesh
	public void ApplyToMesh(Mesh mesh){
		mesh.vertices = _vertexPosition;
		
		//uv are for textures
		mesh.uv = _vertexUVcoords;
		
		mesh.normals = _vertexNormal;
		
		// Triangles are set last because Unity checks their indices against the vertex array
		// already assigned.
		mesh.triangles = _indices;
	}
}
