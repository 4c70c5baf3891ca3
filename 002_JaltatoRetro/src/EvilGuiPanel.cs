/*
 * Draws a nine-slice panel: the corners show the skin texture's border, while the edges and centre
 * repeat the texture's middle section as tiles, the last tile cut short to fit. onSkinChange reads
 * texture, material, colour and border size from the skin and refreshes, and onComponentChange
 * rebuilds the whole mesh through drawPlane from the current w and h. drawPlane lays out a 4x4
 * grid of corner vertices, then edge tiles along top and bottom, edge tiles down left and right,
 * and a grid of centre tiles, each group at a fixed offset in shared vertex, UV and index arrays.
 * After every rebuild the material is reassigned and tinted with the stored colour.
 */
using UnityEngine;

public class EvilGuiPanel:EvilGuiComponent
{
	public Texture2D guiSkin;
	public Material guiMaterial;
	/// <summary>
	/// Border width in texture pixels; replaced by the skin's panelBorderSize on each skin change.
	/// </summary>
	public int borderSize = 64;
	/// <summary>
	/// Texture dimensions cached from guiSkin, used for the UV ratios and the tile size.
	/// </summary>
	protected int texture_size_x;
	protected int texture_size_y;

	/// <summary>
	/// Tint applied to "_Color" after every rebuild, so a colour from setColor survives redraws
	/// until the next skin change.
	/// </summary>
	private Color newColor;
	/// <summary>
	/// Per-renderer material copy from the last rebuild, kept so it can be destroyed before the
	/// next one.
	/// </summary>
	private Material materialInstance;
	
	public static EvilGuiPanel create(string name, int x, int y, int w, int h)
	{
		return create(name, x, y, w, h, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}

	public static EvilGuiPanel create(string name, int x, int y, int w, int h, EvilGuiComponent parentComponent)
	{
		return create(name, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
	public static EvilGuiPanel create(string name, int x, int y, int w, int h, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		EvilGui evilgui = EvilGui.instance();
		GameObject temp = new GameObject();
		
		temp.AddComponent("MeshFilter");
		temp.AddComponent("MeshRenderer");
		
		EvilGuiPanel script = temp.AddComponent("EvilGuiPanel") as EvilGuiPanel;
		script.setName(name);
		script.setSkin("Panel");
		script.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		
		script.evilgui = evilgui;
		script.attachTransform = script.transform;
		script.register(parentComponent);
		return script;
	}
	
	public override void onSkinChange (string skinName)
	{
		guiSkin = this.skin.panelTexture;
		guiMaterial = this.skin.panelMaterial;
		newColor = this.skin.panelColor;
		borderSize = this.skin.panelBorderSize;
		
		texture_size_x = guiSkin.width;
		texture_size_y = guiSkin.height;
		
		this.refresh();
	}
	void Start () {}
	
	/// <summary>
	/// _x and _y are not read; the mesh is built from the local origin and only _w and _h shape it.
	/// </summary>
	public void drawPlane(int _x, int _y, int _w, int _h)
	{
		
		// The orthographic size stays at 100.1 for every Map2D call below and is set back to 100.0
		// as the last step.
		guiCamera.orthographicSize = 100.1f;
		
		
		// Markup Grid
		//   0   1    2   3
		//   4   5    6   7
		//   8   9    10  11
		//   12  13   14  15
		
		Vector3[] newVertices;
		Vector2[] newUV;
		Color32[] c;
		int[] newTriangles;
		
		// Map2D results are used as differences from Map2D(0,0), giving sizes in mesh space; x and
		// z carry the two screen axes and y stays 0.
		Vector3 start  = Map2D(0, 0);
		Vector3 stop = Map2D(_w, _h);
		// Middle spans: panel minus two borders and texture minus two borders, both in mapped
		// units.
		Vector3 modStop = Map2D(_w - borderSize * 2, _h - borderSize * 2);
		Vector3 textureStop = Map2D(texture_size_x - borderSize * 2, texture_size_y - borderSize * 2);
		Vector3 size = stop - start;
		Vector3 modSize = modStop - start;
		Vector3 textureSize = textureStop - start;
		
		// The border's thickness on the mesh is its share of _w applied to size.x, so it scales
		// with the panel; the UV ratio is its share of the texture, e.g. 64 / 256 = 0.25.
		float xWidthBorder = size.x * borderSize / _w;
		float xWidthToTextureRatio = (float)borderSize / (float)texture_size_x;
		
		float yWidthBorder = size.z * borderSize / _h;
		float yWidthToTextureRatio = (float)borderSize / (float)texture_size_y;



		// Counts tiles per axis: if the panel middle maps to 172 units and the texture middle to
		// 128, xDiv is 1.34375, giving 2 tiles with the second covering 0.34375 of a tile.
		float xDiv = modSize.x / textureSize.x;
		int xIterations = (int)Mathf.Ceil(xDiv);
		float xiffyX = Mathf.Floor(xDiv);
		float residualX = xDiv - xiffyX;
		
		float yDiv = modSize.z / textureSize.z;
		int yIterations = (int)Mathf.Ceil(yDiv);
		float niffyY = Mathf.Floor(yDiv);
		float residualY = yDiv - niffyY; 
		
		// 16 grid vertices, 8 per column of top and bottom tiles, 8 per row of left and right
		// tiles and 4 per centre tile; the index array below follows the same layout with 24, 12,
		// 12 and 6.
		newVertices = new Vector3[16 + 8 * xIterations + 8 * yIterations + 4 * xIterations * yIterations];
		c = new Color32[16 + 8 * xIterations + 8 * yIterations + 4 * xIterations * yIterations];
		newUV = new Vector2[16 + 8 * xIterations + 8 * yIterations + 4 * xIterations * yIterations];
		
		// Vertex colours are white; the tint comes from the material's "_Color".
		for(int i = 0; i < c.Length; i++)
		{
			c[i] = Color.white;
		}
		
		// Define Corner Vertexes
		newVertices[0] = new Vector3(0.0f,      0.0f, 0.0f);
		newVertices[1] = new Vector3(0.0f + xWidthBorder,  0.0f, 0.0f);
		newVertices[2] = new Vector3(size.x - xWidthBorder,  0.0f, 0.0f);
		newVertices[3] = new Vector3(size.x,    0.0f, 0.0f);
		
		newVertices[4] = new Vector3(0.0f,      0.0f, 0.0f + yWidthBorder);
		newVertices[5] = new Vector3(0.0f + xWidthBorder,  0.0f, 0.0f + yWidthBorder);
		newVertices[6] = new Vector3(size.x - xWidthBorder,  0.0f, 0.0f + yWidthBorder);
		newVertices[7] = new Vector3(size.x,    0.0f, 0.0f + yWidthBorder);
		
		newVertices[8] = new Vector3(0.0f,      0.0f, size.z - yWidthBorder);
		newVertices[9] = new Vector3(0.0f + xWidthBorder,  0.0f, size.z - yWidthBorder);
		newVertices[10] = new Vector3(size.x - xWidthBorder,  0.0f, size.z - yWidthBorder);
		newVertices[11] = new Vector3(size.x,    0.0f, size.z - yWidthBorder);
		
		newVertices[12] = new Vector3(0.0f,      0.0f, size.z);
		newVertices[13] = new Vector3(0.0f + xWidthBorder,  0.0f, size.z);
		newVertices[14] = new Vector3(size.x - xWidthBorder, 0.0f, size.z);
		newVertices[15] = new Vector3(size.x,      0.0f, size.z);
		
		// UVs follow the same 4x4 grid as the vertices, with the border ratios marking the inner
		// lines.
		newUV[0] = new Vector2(0.0f, 0.0f);
		newUV[1] = new Vector2(xWidthToTextureRatio, 0.0f);
		newUV[2] = new Vector2(1.0f - xWidthToTextureRatio, 0.0f);
		newUV[3] = new Vector2(1.0f, 0.0f);
		newUV[4] = new Vector2(0.0f, yWidthToTextureRatio);
		newUV[5] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio);
		newUV[6] = new Vector2(1.0f - xWidthToTextureRatio, yWidthToTextureRatio);
		newUV[7] = new Vector2(1.0f, yWidthToTextureRatio);
		newUV[8] = new Vector2(0.0f, 1.0f - yWidthToTextureRatio);
		newUV[9] = new Vector2(xWidthToTextureRatio, 1.0f - yWidthToTextureRatio);
		newUV[10] = new Vector2(1.0f - xWidthToTextureRatio, 1.0f - yWidthToTextureRatio);
		newUV[11] = new Vector2(1.0f, 1.0f - yWidthToTextureRatio);
		newUV[12] = new Vector2(0.0f, 1.0f);
		newUV[13] = new Vector2(xWidthToTextureRatio, 1.0f);
		newUV[14] = new Vector2(1.0f - xWidthToTextureRatio, 1.0f);
		newUV[15] = new Vector2(1.0f, 1.0f);
		
		newTriangles = new int[24 + 12 * xIterations + 12 * yIterations + 6 * xIterations * yIterations];
		
		// Only the four corner cells get triangles here (0-1-5-4, 2-3-7-6, 8-9-13-12,
		// 10-11-15-14); the edge and centre cells are filled by the tile loops.
		newTriangles[0] = 0;
		newTriangles[1] = 1;
		newTriangles[2] = 5;
		newTriangles[3] = 0;
		newTriangles[4] = 5;
		newTriangles[5] = 4;
		
		newTriangles[6] = 2;
		newTriangles[7] = 3;
		newTriangles[8] = 7;
		newTriangles[9] = 2;
		newTriangles[10] = 7;
		newTriangles[11] = 6;
		
		newTriangles[12] = 8;
		newTriangles[13] = 9;
		newTriangles[14] = 13;
		newTriangles[15] = 8;
		newTriangles[16] = 13;
		newTriangles[17] = 12;
		
		newTriangles[18] = 10;
		newTriangles[19] = 11;
		newTriangles[20] = 15;
		newTriangles[21] = 10;
		newTriangles[22] = 15;
		newTriangles[23] = 14;
		
		// Top and bottom edge tiles, one column per iteration: vertices 0-3 span z from 0 to the
		// border, 4-7 span the far border, and each tile is textureSize.x wide starting at
		// xWidthBorder.
		for(int i = 0; i < xIterations; i++)
		{
			int offset = 16 + i * 8;
			int newTrisOffset = 24 + i * 12;
			
			float tmpResidualX = residualX;
			// Every tile but the last is full; the last uses residualX unless the division came
			// out exact, where residualX is 0 and a full tile is drawn.
			if(i < xIterations - 1 || (i == xIterations-1 && residualX == 0))
			{
				tmpResidualX = 1.0f;
			}
			
			newVertices[offset + 0] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, 0.0f);
			newVertices[offset + 1] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, 0.0f);
			newVertices[offset + 2] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, yWidthBorder);
			newVertices[offset + 3] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, yWidthBorder);
			newVertices[offset + 4] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, size.z - yWidthBorder);
			newVertices[offset + 5] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, size.z - yWidthBorder);
			newVertices[offset + 6] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, size.z);
			newVertices[offset + 7] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, size.z);
			
			// The UV span is the texture's middle, 1 minus both borders, cut by the same fraction
			// as the tile, so a short tile shows the start of the middle section instead of a
			// squeezed copy; with ratio 0.25 and residual 0.34375, U runs from 0.25 to about 0.42.
			float modResidual = 1.0f - xWidthToTextureRatio * 2.0f;
			newUV[offset + 0] = new Vector2(xWidthToTextureRatio, 0.0f);
			newUV[offset + 1] = new Vector2(xWidthToTextureRatio + modResidual * tmpResidualX, 0.0f);
			newUV[offset + 2] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio);
			newUV[offset + 3] = new Vector2(xWidthToTextureRatio + modResidual * tmpResidualX, yWidthToTextureRatio);
			newUV[offset + 4] = new Vector2(xWidthToTextureRatio, 1.0f - yWidthToTextureRatio);
			newUV[offset + 5] = new Vector2(xWidthToTextureRatio + modResidual * tmpResidualX, 1.0f - yWidthToTextureRatio);
			newUV[offset + 6] = new Vector2(xWidthToTextureRatio, 1.0f);
			newUV[offset + 7] = new Vector2(xWidthToTextureRatio + modResidual * tmpResidualX, 1.0f);
			
			newTriangles[newTrisOffset + 0] = offset + 0;
			newTriangles[newTrisOffset + 1] = offset + 1;
			newTriangles[newTrisOffset + 2] = offset + 3;
			newTriangles[newTrisOffset + 3] = offset + 0;
			newTriangles[newTrisOffset + 4] = offset + 3;
			newTriangles[newTrisOffset + 5] = offset + 2;
			
			newTriangles[newTrisOffset + 6] = offset + 4;
			newTriangles[newTrisOffset + 7] = offset + 5;
			newTriangles[newTrisOffset + 8] = offset + 7;
			newTriangles[newTrisOffset + 9] = offset + 4;
			newTriangles[newTrisOffset + 10] = offset + 7;
			newTriangles[newTrisOffset + 11] = offset + 6;
		}
		
		for(int i = 0; i < yIterations; i++)
		{
			// Left and right edge tiles are stored after all top and bottom data, one row per
			// iteration, mirroring the loop above along z.
			int offset = 16 + xIterations * 8 + i * 8;
			int newTrisOffset = 24 + xIterations * 12 + i * 12;
			
			float tmpResidualY = residualY;
			if(offset >= newVertices.Length)
				continue;
			if(i < yIterations - 1 || (i == yIterations-1 && residualY == 0))
			{
				tmpResidualY = 1.0f;
			}
			
			newVertices[offset + 0] = new Vector3(0.0f, 0.0f, yWidthBorder + textureSize.z * i);
			newVertices[offset + 1] = new Vector3(xWidthBorder, 0.0f, yWidthBorder + textureSize.z * (i));
			newVertices[offset + 2] = new Vector3(0.0f, 0.0f, yWidthBorder + textureSize.z * i + textureSize.z * tmpResidualY);
			newVertices[offset + 3] = new Vector3(xWidthBorder, 0.0f, yWidthBorder + textureSize.z * (i) + textureSize.z * tmpResidualY);
			newVertices[offset + 4] = new Vector3(size.x - xWidthBorder, 0.0f, yWidthBorder + textureSize.z * i);
			newVertices[offset + 5] = new Vector3(size.x, 0.0f, yWidthBorder + textureSize.z * i);
			newVertices[offset + 6] = new Vector3(size.x - xWidthBorder, 0.0f, yWidthBorder + textureSize.z * (i) + textureSize.z * tmpResidualY);
			newVertices[offset + 7] = new Vector3(size.x, 0.0f, yWidthBorder + textureSize.z * (i) + textureSize.z * tmpResidualY);
			
			float modResidual = 1.0f - yWidthToTextureRatio * 2.0f;
			newUV[offset + 0] = new Vector2(0.0f, yWidthToTextureRatio);
			newUV[offset + 1] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio);
			newUV[offset + 2] = new Vector2(0.0f, yWidthToTextureRatio + modResidual * tmpResidualY);
			newUV[offset + 3] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio + modResidual * tmpResidualY);
			newUV[offset + 4] = new Vector2(1.0f - xWidthToTextureRatio, yWidthToTextureRatio);
			newUV[offset + 5] = new Vector2(1.0f, yWidthToTextureRatio);
			newUV[offset + 6] = new Vector2(1.0f - xWidthToTextureRatio, yWidthToTextureRatio + modResidual * tmpResidualY);
			newUV[offset + 7] = new Vector2(1.0f, yWidthToTextureRatio + modResidual * tmpResidualY);
			
			newTriangles[newTrisOffset + 0] = offset + 0;
			newTriangles[newTrisOffset + 1] = offset + 1;
			newTriangles[newTrisOffset + 2] = offset + 3;
			newTriangles[newTrisOffset + 3] = offset + 0;
			newTriangles[newTrisOffset + 4] = offset + 3;
			newTriangles[newTrisOffset + 5] = offset + 2;
			
			newTriangles[newTrisOffset + 6] = offset + 4;
			newTriangles[newTrisOffset + 7] = offset + 5;
			newTriangles[newTrisOffset + 8] = offset + 7;
			newTriangles[newTrisOffset + 9] = offset + 4;
			newTriangles[newTrisOffset + 10] = offset + 7;
			newTriangles[newTrisOffset + 11] = offset + 6;
		}
		
		for(int i = 0; i < xIterations; i++)
		{
			for(int j = 0; j < yIterations; j++)
			{
				// Centre tiles are stored column by column: tile (i, j) starts at 16 + 8X + 8Y +
				// 4(i*Y + j), so with X=2 and Y=3, tile (1,2) starts at 16+16+24+20 = 76.
				int offset    = 16 + xIterations * 8 + yIterations * 8 + i * yIterations * 4 + j * 4;
				int newTrisOffset = 24 + xIterations * 12 + yIterations * 12 + i * yIterations * 6 + j * 6;
				
				float tmpResidualY = residualY;
				float tmpResidualX = residualX;
				// Both residuals apply, so the last column and the last row are each cut in their
				// own direction.
				if(j < yIterations - 1 || (j == yIterations-1 && residualY == 0))
				{
					tmpResidualY = 1.0f;
				}
				if(i < xIterations - 1 || (i == xIterations-1 && residualX == 0))
				{
					tmpResidualX = 1.0f;
				}
				
				newVertices[offset + 0] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, yWidthBorder + textureSize.z * j);
				newVertices[offset + 1] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, yWidthBorder + textureSize.z * (j));
				newVertices[offset + 2] = new Vector3(xWidthBorder + textureSize.x * i, 0.0f, yWidthBorder + textureSize.z * j + textureSize.z * tmpResidualY);
				newVertices[offset + 3] = new Vector3(xWidthBorder + textureSize.x * (i) + textureSize.x * tmpResidualX, 0.0f, yWidthBorder + textureSize.z * (j) + textureSize.z * tmpResidualY);
				
				float modResidualX = 1.0f - xWidthToTextureRatio * 2.0f;
				float modResidualY = 1.0f - yWidthToTextureRatio * 2.0f;
				newUV[offset + 0] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio);
				newUV[offset + 1] = new Vector2(xWidthToTextureRatio + modResidualX * tmpResidualX, yWidthToTextureRatio);
				newUV[offset + 2] = new Vector2(xWidthToTextureRatio, yWidthToTextureRatio + modResidualY * tmpResidualY);
				newUV[offset + 3] = new Vector2(xWidthToTextureRatio + modResidualX * tmpResidualX, yWidthToTextureRatio + modResidualY * tmpResidualY);
				
				newTriangles[newTrisOffset + 0] = offset + 0;
				newTriangles[newTrisOffset + 1] = offset + 1;
				newTriangles[newTrisOffset + 2] = offset + 3;
				newTriangles[newTrisOffset + 3] = offset + 0;
				newTriangles[newTrisOffset + 4] = offset + 3;
				newTriangles[newTrisOffset + 5] = offset + 2;
			}
		}

		// Clear comes first so the new vertex array isn't checked against the old triangle
		// indices.
		Mesh newMesh = GetComponent<MeshFilter>().mesh;
		newMesh.Clear();
		newMesh.vertices = newVertices;
		newMesh.colors32 = c;
		newMesh.uv       = newUV;
		newMesh.triangles= newTriangles;
			
		
		// renderer.material returns a per-renderer copy, which is stored in materialInstance; the
		// copy from the previous rebuild is destroyed first so repeated redraws don't pile up
		// material copies.
		if(materialInstance != null && materialInstance != guiMaterial)
			Destroy(materialInstance);
		this.renderer.material = guiMaterial;
		materialInstance = this.renderer.material;
		this.renderer.material.SetTexture("_Diffuse", guiSkin);
		this.renderer.material.SetColor("_Color", newColor);
		
		guiCamera.orthographicSize = 100.0f;
	}
	
	public override void onComponentChange ()
	{
		// The whole mesh is rebuilt on each component change from the current size.
		drawPlane(this.rx, this.ry, this.w, this.h);
	}
	
	public override void setColor(Color _color)
	{
		// Stored as well as applied so that drawPlane reapplies it after a rebuild.
		newColor = _color;
		this.renderer.material.SetColor("_Color", newColor); 
	}
	
	public override Color getColor()
	{
		// Yellow is returned when there is no renderer or material to read from.
		if(this.renderer == null || this.renderer.material == null)
			return Color.yellow;
		return this.renderer.material.GetColor("_Color");
	}
}
