/*
 * Draws a texture on a single quad mesh. Creation adds a MeshFilter and MeshRenderer and applies
 * the "Image" skin, whose material gets the texture as "_Diffuse". It then sets the real position
 * and size. Each layout pass rebuilds the quad from the width and height as projected onto the GUI
 * plane. Tinting and alpha go through the material's color.
 */
using UnityEngine;

public class EvilGuiImage : EvilGuiComponent
{
	public Material guiMaterial;
	public Texture guiImage;
	
	protected Vector3[] vertex;
	protected Color32[] colors;
	protected Vector2[] uv;
	protected Vector3[] normals;
	protected int[] faces;
	protected float sfactor;
	
	static public EvilGuiImage create(string name, Texture image, int x, int y, int w, int h)
	{
		return create(name, image, x, y, w, h, null, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGuiImage create(string name, Texture image, int x, int y, int w, int h, EvilGuiComponent parentComponent)
	{
		return create(name, image, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGuiImage create(string name, Texture image, int x, int y, int w, int h, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		EvilGui evilgui = EvilGui.instance();
		
		GameObject containerGameObject = new GameObject();

		EvilGuiImage me = containerGameObject.AddComponent("EvilGuiImage") as EvilGuiImage;
		me.setName(name);
		me.attachTransform = me.transform;
		me.register(parentComponent);
		me.guiImage = image;
		// Mesh components are added after register. register only marks the component dirty, so
		// the mesh is first built by a later layout pass.
		containerGameObject.AddComponent("MeshFilter");
		containerGameObject.AddComponent("MeshRenderer");
		// This must follow adding the MeshRenderer, because onSkinChange assigns the renderer's
		// material.
		me.setSkin("Image");
		// Size is set after register and setSkin, so the first layout pass uses these values.
		me.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		me.evilgui = evilgui;
		me.gatherClicks = false;
		//gira la imagen por defecto
		me.transform.Rotate(0, 0, 0);

		
		return me;
	}

	override public void onSkinChange(string skinName)
	{
		this.guiMaterial = this.skin.imageMaterial;
		// The skin's material is assigned and the texture is set on the renderer's material.
		this.renderer.material = this.guiMaterial;
		this.renderer.material.SetTexture("_Diffuse", this.guiImage);
		refresh();
	}
	
	// Use this for initialization
	void Start () {
		
	}

	override public void beforeComponentChange(){
		// Runs inside drawComponent before the object is moved, so the quad always matches the
		// current w and h.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		
		mesh.Clear();
		vertex = new Vector3[4];
		colors = new Color32[4];
		faces = new int[6];
		uv = new Vector2[4];
		normals = new Vector3[4];
		
		for(int i=0; i<colors.Length; i++)
		{
			colors[i] = (Color32)Color.white;
		}
		// The difference between the two projected corners gives the world-space size of w by h
		// pixels on the GUI plane.
		Vector3 mapped = this.Map2D(this.x + this.w, this.y + this.h) - this.Map2D(this.x, this.y);
		
		vertex[0] = new Vector3( 0,0, 0);
		// The quad lies in the local XZ plane, facing +Y, and uses the x and z parts of the
		// projected size.
		vertex[1] = new Vector3( 0,0, mapped.z);
		vertex[2] = new Vector3( mapped.x,0, mapped.z);
		vertex[3] = new Vector3( mapped.x,0, 0);
		
		normals[0] = new Vector3(0, 1, 0);
		normals[1] = new Vector3(0, 1, 0);
		normals[2] = new Vector3(0, 1, 0);
		normals[3] = new Vector3(0, 1, 0);
		
		
		// Two triangles, (0,1,2) and (0,2,3), cover the quad. Each UV below matches its vertex
		// corner, so vertex 2 gets (1,1).
		faces[0] = 0;
		faces[1] = 1;
		faces[2] = 2;
		
		faces[3] = 0;
		faces[4] = 2;
		faces[5] = 3;
		
		uv[0] = new Vector2 (0, 0);
		uv[1] = new Vector2 (0, 1);
		uv[2] = new Vector2 (1, 1);
		uv[3] = new Vector2 (1, 0);
		
		mesh.vertices = vertex;
		mesh.colors32 = colors;
		mesh.uv = uv;
		mesh.uv1 = uv;
		mesh.uv2 = uv;
		mesh.triangles = faces;
		mesh.normals = normals;
		
		mesh.RecalculateBounds();
	}
	
	override public void onComponentChange()
	{
	}
	
	public void setImage(Texture2D image)
	{
		this.guiImage = image;
		// The material that already exists is reused, and only its texture is replaced.
		this.renderer.material.SetTexture("_Diffuse", this.guiImage);
		refresh();
	}
	
	override public void setColor(Color _color)
	{
		this.renderer.material.color = _color;
	}
	
	override public Color getColor()
	{
		return this.renderer.material.color;
	}
}
