/*
 * Renders a string as a mesh with one textured quad per visible character, using glyph metrics and
 * UVs from an EvilGuiFont. create builds the GameObject with mesh components, applies the "Label"
 * skin and registers it, and onSkinChange takes material, font and size from the skin. On a
 * component change, beforeComponentChange strips inline colour tags via processText, lays
 * characters out line by line in font base units, and writes scaled vertices, UVs, triangles and
 * colours into the MeshFilter's mesh. It also sets w and h to the scaled text extent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class EvilGuiLabel:EvilGuiComponent
{
	public Material guiMaterial;

	public string text;

	public int fontSize;

	/// <summary>
	/// oldFontSize and oldText record the last rebuild; beforeComponentChange returns early while
	/// both still match and changed is false.
	/// </summary>
	protected int oldFontSize;
	public EvilGuiFont font;
	protected Vector3[] vertex;
	protected Color32[] colors;
	protected Vector2[] uv;
	protected int[] faces;
	/// <summary>
	/// fontSize over the font's base size, e.g. 16 over 32 gives 0.5; every quad is scaled by it.
	/// </summary>
	protected float sfactor;
	Mesh mesh;
	string oldText;
	int tripos;
	int facpos;
	
	
	private Vector3 posZero;
	private Vector3 startPos;
	private Vector3 size;

	public float _fontScale = 1.0f;

	public float fontScale
	{
		get
		{
			return _fontScale;
		}
		set
		{
			setFontScale(value);
		}
	}

	/// <summary>
	/// Index in the tag-free text mapped to the colour that starts there; cleared at each
	/// processText call.
	/// </summary>
	private Dictionary<int, Color32> stringColors = new Dictionary<int,Color32>();
	
	public static EvilGuiLabel create(string name, string text, int x, int y)
	{
		return create(name, text, x, y, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}

	public static EvilGuiLabel create(string name, string text, int x, int y, EvilGuiComponent parentComponent)
	{
		return create(name, text, x, y, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}

	public static EvilGuiLabel create(string name, string text, int x, int y, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		EvilGui evilgui = EvilGui.instance();
		GameObject temp = new GameObject();

		EvilGuiLabel script = temp.AddComponent("EvilGuiLabel") as EvilGuiLabel;
		script.setName(name);
		temp.AddComponent("MeshFilter");
		temp.AddComponent("MeshRenderer");

		script.setSkin("Label");
		script.setText(text);
		script.InitGui(x, y, 0, 0, verticalAlign, horizontalAlign);
		
		script.evilgui = evilgui;
		script.gatherClicks = false;
		
		script.attachTransform = script.transform;
		script.register(parentComponent);

		script.attachTransform.Rotate(new Vector3(0.0f, 0.0f, 0.0f));
		return script;
	}
	
	public override void onSkinChange (string skinName)
	{
		guiMaterial = this.skin.textMaterial;
		fontSize = Mathf.FloorToInt(this.skin.textFontSize * _fontScale);
		font = EvilGui.instance().getFont(this.skin.textFont);
		
		this.renderer.material = guiMaterial;
		this.renderer.material.SetTexture("_Diffuse", font.fontTexture);
		this.renderer.material.SetColor("_Color", this.skin.textColor);
		
		this.verticalAlign = this.skin.textVerticalAlign;
		this.horizontalAlign = this.skin.textHorizontalAlign;
		
		this.refresh();
	}

	public void setAlignment(Align _valign, Align _halign)
	{
		this.verticalAlign = _valign;
		this.horizontalAlign = _halign;
		this.refresh();
	}

	void Start () {}

	public void setFontScale(float scale)
	{
		this._fontScale = scale;
		fontSize = Mathf.FloorToInt(this.skin.textFontSize * _fontScale);
		this.refresh();
	}
	
	/// <summary>
	/// Removes every "&lt;...&gt;" tag ending in "/&gt;". Content that splits into exactly three
	/// comma parts becomes an opaque colour, each part parsed by Convert.ToByte, which throws
	/// unless it is a number from 0 to 255; other tags are dropped without a colour.
	/// </summary>
	public string processText(string text)
	{
		this.stringColors.Clear();
		MatchCollection mc = Regex.Matches(text, "<[^>]*\\/>", RegexOptions.Multiline);
		int origPos = 0;
		foreach(Match v in mc)
		{
			string value = v.Captures[0].Value;
			value = value.Substring(1,value.Length-3);
			string[] vals = value.Split(new char[]{','});
			if(vals.Length != 3)
			{
				origPos += v.Length;
				continue;
			}
			Color32 newColor = new Color32
			(
				Convert.ToByte(vals[0]),
				Convert.ToByte(vals[1]),
				Convert.ToByte(vals[2]),
				255
			);
			// origPos sums the lengths of all earlier tags, valid or not, since Replace strips
			// them all; in "ab<255,0,0/>cd" the tag is at 2, so 'c', index 2 of "abcd", turns red.
			stringColors[v.Index - origPos] = newColor;
			origPos += v.Length;
		}
		return Regex.Replace(text, "<[^>]*\\/>", string.Empty, RegexOptions.Multiline);
	}
	
	public override void beforeComponentChange()
	{
		if(text == oldText && fontSize == oldFontSize && !changed)
            return;

		oldFontSize = fontSize;
		oldText = text;
		int len = 0;
		
		// A null text keeps the previous mesh, after oldText has already been set to null.
		if(text == null)
			return;

		string ptxt = processText(text);
		if(ptxt != null)
		    len = ptxt.Length;
		
		// Four vertices and six indices per character, indexed by position; slots of spaces and
		// newlines stay zero, so their triangles collapse to one point and draw nothing.
		vertex = new Vector3[len * 4];
		colors = new Color32[len * 4];
		faces = new int[len * 6];
		uv = new Vector2[len * 4];
		
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();



		int initx = 0;
		int inity = 0;
		
		int xmax = 0;
		this.w = 0;
		
		sfactor = (float)fontSize / (float)font.getBaseSize();
		
		int lines = ptxt.Split(new char[]{'\n'}).Length;
		// Lines are laid out top-down: with 3 lines, base size 32 and spacing 4, inity starts at
		// 96 + 12 = 108 and drops by 36 per newline.
		inity = Mathf.RoundToInt(font.getBaseSize() * lines) + this.skin.textLineSpacing * lines;
		// A tag's colour lasts until the next tag; text before the first tag is white.
		Color32 color = Color.white;
		for(int i = 0; i < ptxt.Length; i++)
		{
			if(stringColors.ContainsKey(i))
			{
				color = stringColors[i];
			}
			EvilGuiChar ch = font.getChar(ptxt[i].ToString());
			if(ptxt[i] == '\n')
			{
				initx = 0;
				inity -= Mathf.RoundToInt(font.getBaseSize()) + this.skin.textLineSpacing;
				
				xmax = 0;
			}
			else if(ptxt[i] == ' ')
			{
				initx += Mathf.RoundToInt(font.getBaseSize() * 0.3f) + this.skin.textKerning;
			}
			else
			{
				buildCharQuad(initx, inity, ch, i, color);
				initx += Mathf.RoundToInt((float)ch.width) + this.skin.textKerning;
			}
			
			xmax = Mathf.Max(new int[]{xmax, Mathf.RoundToInt((float)ch.height) + Mathf.RoundToInt((float)ch.yoffset), fontSize});
			// Width is tracked unscaled, as the furthest pen position or widest glyph, then scaled
			// below together with h, which depends only on the line count.
			this.w = Mathf.Max(new int[]{this.w, initx, Mathf.RoundToInt((float)ch.width)});
		}
		this.h = Mathf.RoundToInt(font.getBaseSize() * lines) + this.skin.textLineSpacing * lines;
		this.w = Mathf.RoundToInt(this.w * this.sfactor);
		this.h = Mathf.RoundToInt(this.h * this.sfactor);
		mesh.vertices = vertex;		
		mesh.uv = uv;
		mesh.triangles = faces;
		mesh.colors32 = colors;
		
		mesh.name = this.name;
	}
	
	/// <summary>
	/// Converts the pixel offsets through Map2D, keeping only the difference from Map2D(0,0), and
	/// scales by sfactor; the quad lies in the local XZ plane with vertices start, +x, +z, +x+z and
	/// triangles (0,1,3) and (0,3,2).
	/// </summary>
	void buildCharQuad(int x, int y, EvilGuiChar ch, int pos, Color32 color)
	{
		tripos = 4 * pos;
		facpos = 6 * pos;
		
		posZero = Map2D(0,0);
		
		startPos = Map2D(x, y - ch.height - ch.yoffset) - posZero;
		size = Map2D(ch.width, ch.height) - posZero;
		startPos = startPos * sfactor;
		size = size * sfactor;
		
		vertex[tripos] = new Vector3(startPos.x, 0, startPos.z);
		vertex[tripos+1] = new Vector3(startPos.x + size.x, 0, startPos.z);
		vertex[tripos+2] = new Vector3(startPos.x, 0, startPos.z + size.z);
		vertex[tripos+3] = new Vector3(startPos.x + size.x, 0, startPos.z + size.z);		

		colors[tripos] = color;
		colors[tripos+1] = color;
		colors[tripos+2] = color;
		colors[tripos+3] = color;
		
		faces[facpos]   = tripos+0;
		faces[facpos+1] = tripos+1;
		faces[facpos+2] = tripos+3;
		faces[facpos+3] = tripos+0;		
		faces[facpos+4] = tripos+3;
		faces[facpos+5] = tripos+2;
		
		uv[tripos]   = ch.uv3;
		uv[tripos+1] = ch.uv4;
		uv[tripos+2] = ch.uv1;
		uv[tripos+3] = ch.uv2;
	}
	
	/// <summary>
	/// Only marks the label changed; the mesh is rebuilt on the next component change.
	/// </summary>
	public void setText(string _text)
	{
		text = _text;
		changed = true;
	}
	
	/// <summary>
	/// Rounds instead of flooring: 13 at scale 1.5 gives 20 here but 19 via setFontScale, and a
	/// later setFontScale or skin change replaces it with the skin-based size.
	/// </summary>
	public void setFontSize(int size)
	{
		fontSize =  Mathf.RoundToInt(size * this._fontScale);
		this.refresh();
	}

	public override void setColor(Color _color)
	{
		this.renderer.material.color = _color;
	}
	
	public override Color getColor()
	{
		return this.renderer.material.color;
	}
}
