/*
 * Base class for every GUI element. Each frame it turns the requested position, size and alignment
 * into screen pixels relative to its parent, places itself on the GUI camera's plane, and gives
 * its material a render order and a clip rectangle. A component is marked dirty when a tracked
 * value differs from the last frame's copy, or when refresh is called, which also marks all
 * descendants. Input reaches it through EvilGui's scannable list as mouse and focus callbacks.
 * These swap skins, play skin sounds and call named delegates. Subclasses hook in through
 * onSkinChange, beforeComponentChange, onComponentChange and onUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvilGuiComponent : MonoBehaviour
{
	//absolute position
	public int x, y;
	//relative position
	public int rx, ry;
	//width and height
	public int w = 100, h = 100;
	
	/// <summary>
	/// Children that register with this as parent attach to this transform. If it is null, they
	/// attach to the plain transform.
	/// </summary>
	protected Transform attachTransform;
	//previous values, used to recalculate
	protected int ox, oy, ow, oh, ozorder;
	private Align ova, oha;
	
	/// <summary>
	/// refresh sets this flag, and drawComponent clears it at the end of every pass.
	/// </summary>
	protected bool changed;
	
	//z width
	public int zorder = 1;
	
	public Align verticalAlign;
	public Align horizontalAlign = Align.Left;
	
	protected EvilGuiComponent parentComponent;
	public List<EvilGuiComponent> childs;
	public EvilGui evilgui;
	
	public EvilGuiSkin skin;
	public EvilGuiSkin normalSkin;
	public EvilGuiSkin hoverSkin;
	public EvilGuiSkin clickedSkin;

	public string guiID;
	public bool hasfocus;
	protected Dictionary<string, EvilGuiEvent> delegates;

	public delegate void EvilGuiEvent(Vector3 coords, EvilGuiComponent cmp);
	
	protected EvilGuiComponent masterComponent;
	
	public Camera guiCamera;
	
	public int axisOffsetX = 0, axisOffsetY = 0;
	/// <summary>
	/// An xclip of -1 means no clip rectangle of its own; only xclip is checked.
	/// </summary>
	public int xclip = -1, yclip = -1, wclip = -1, hclip = -1;
	
	public bool ready;
	
	public bool _gatherClicks = true;

	public string tagString;
	public object tagObject;
	
	/// <summary>
	/// Normalized screen rectangle (x1, y1, x2, y2): the intersection of every ancestor's clip
	/// area.
	/// </summary>
	public Vector4 componentClipArea;
	
	public bool gatherClicks
	{
		set
		{
			_gatherClicks = value;
			// The setter also adds or removes this component in EvilGui's scannable list.
			if(value == true)
			{
				EvilGui.instance().addScannable(this);
			}
			else
			{
				EvilGui.instance().removeScannable(this);
			}
		}
		get
		{
			return _gatherClicks;
		}
	}
	
	public bool clip;
	
	public enum Align
	{
		Top,
		Bottom,
		Left, 
		Right,
		Middle
	};

	// Use this for initialization
	void Awake () {
		// AddComponent runs Awake immediately, so the delegate map and child list exist before the
		// create methods call register or addChild.
		this.delegates = new Dictionary<string, EvilGuiComponent.EvilGuiEvent>();
		this.childs = new List<EvilGuiComponent>();
		if(!evilgui)
			evilgui = EvilGui.instance();
	}

	public void registerDelegate(string eventName, EvilGuiEvent handler)
	{
		// Only the mouse button events switch click gathering on. Every other event only adds the
		// component as scannable.
		if(eventName == "onMouseUp" || eventName == "onMouseDown")
		{
			this.gatherClicks = true;
		}
		this.delegates[eventName] = handler;
		this.evilgui.addScannable(this);
	}
	
	public void removeDelegate(string eventName)
	{		
		if(eventName == "onMouseUp" || eventName == "onMouseDown")
		{
			this.gatherClicks = false;
		}
		// The key stays in the map with a null handler, and dispatchEvent checks for that.
		this.delegates[eventName] = null;
		this.evilgui.removeScannable(this);
	}
	
	public void dispatchEvent(string eventName, Vector3 coords, EvilGuiComponent cmp)
	{
		if(this.delegates.ContainsKey(eventName))
		{
			if(this.delegates[eventName] != null)
			{
				EvilGuiEvent handler = this.delegates[eventName];
				handler(coords, cmp);
			}
		}
	}

	
	public void setSkin(string skinName)
	{
		this.normalSkin = EvilGui.instance().getSkin(skinName);
		// Hover and clicked variants are looked up by suffix. setHoverSkin and setClickedSkin
		// switch to them only when they are non-null.
		this.hoverSkin = EvilGui.instance().getSkin(skinName + "_hover");
		this.clickedSkin = EvilGui.instance().getSkin(skinName + "_clicked");
		this.setDefaultSkin();
		
		this.onSkinChange(skinName);
		this.refresh();
	}
	
	public void setDefaultSkin()
	{
		this.skin = this.normalSkin;
		this.onSkinChange(this.skin.skinName);
		this.refresh();
	}
	
	public void setClickedSkin()
	{
		if(this.clickedSkin != null)
		{
			this.skin = this.clickedSkin;
			this.onSkinChange(this.skin.skinName);
			this.refresh();
		}
	}
	
	public void setHoverSkin()
	{
		if(this.hoverSkin != null)
		{
			this.skin = this.hoverSkin;
			this.onSkinChange(this.skin.skinName);
			this.refresh();
		}
	}
	
	virtual public void onSkinChange(string skinName)
	{
	}
	
	public Vector3 Map2D(int x, int y)
	{
		// Converts pixel coordinates to a world point evilgui.guiPlaneDistance in front of
		// guiCamera; guiCamera must be assigned first.
		return guiCamera.ScreenToWorldPoint(new Vector3(x, y, evilgui.guiPlaneDistance));
	}

	public Vector3 Map3D(Vector3 pos)
	{
		return guiCamera.WorldToScreenPoint(pos);
	}
	
	public void setName(string _name)
	{
		// For example, "menu.start" gives guiID "menu" and name "start", while "start" gives guiID
		// "Default". With more than one dot, only the first two parts are used.
		string[] namecomponents = _name.Split(new char[] {'.'});
		if(namecomponents.Length == 1)
		{
			this.name = namecomponents[0];
			this.guiID = "Default";
		}
		else
		{
			this.name = namecomponents[1];
			this.guiID = namecomponents[0];
		}
		this.gameObject.name = this.name;
	}
	
	public void InitGui (int _x, int _y, int _w, int _h, Align _vAlign, Align	_hAlign)
	{
		this.x = _x;
		this.y = _y;
		this.w = _w;
		this.h = _h;
		this.verticalAlign = _vAlign;
		this.horizontalAlign = _hAlign;
	}
	
	
	public void addChild(EvilGuiComponent cmp)
	{
		childs.Add(cmp);
	}
	
	public void register(EvilGuiComponent _parentComponent)
	{
		// Unity's bool test makes a null or destroyed parent fall back to attaching to the GUI
		// root.
		if(_parentComponent)
		{
			if(_parentComponent.attachTransform != null)
			{
				this.setParent(_parentComponent.attachTransform);
			}
			else
			{
				this.setParent(_parentComponent.transform);
			}
		}
		else 
		{
			this.attachToGui();
		}
		
		EvilGui evilgui = EvilGui.instance();
		// GetComponent returns the first EvilGuiComponent on the object, which is this one.
		evilgui.addComponent(this.gameObject.GetComponent<EvilGuiComponent>());
		
		// Until ready is true, drawComponent skips layout and onUpdate.
		ready = true;
		refresh();
	}
	
	public void attachToGui()
	{
		EvilGui evilgui = EvilGui.instance();
		transform.parent = evilgui.gameObject.transform;
	}
	
	public void setParent (Transform _parent)
	{
		
		transform.parent = _parent;
		// The parent transform must carry an EvilGuiComponent, because it is dereferenced right
		// away.
		this.parentComponent = _parent.gameObject.GetComponent<EvilGuiComponent>();
		this.parentComponent.addChild(this.gameObject.GetComponent<EvilGuiComponent>());
		// Each nesting level draws one step later, because renderQueue is 4000 + zorder.
		this.zorder = this.parentComponent.zorder + 1;
	}
	
	public void Update () {
		this.drawComponent(false);
	}
	
	public void drawComponent(bool forceRedraw)
	{
		// Input and pre-update hooks run every frame, even before the component is ready.
		onInputUpdate();
		
		beforeUpdate();
		
		if(!ready)
			return;
		
		// Compares against the snapshot taken at the end of the last pass, so a direct field edit
		// still triggers a layout pass.
		if(this.ox != this.x || this.oy != this.y || this.ow != this.w || this.oh != this.h || this.ozorder != this.zorder || this.ova != this.verticalAlign || this.oha != this.horizontalAlign)
		{
			refresh();
		}
		
		if(changed || forceRedraw)
		{
			// With no parent, the reference area is the whole screen.
			int resp_x = 0;
			int resp_y = 0;
			int resp_w = Screen.width;
			int resp_h = Screen.height;
			
			//recalculate real position & size
			if(parentComponent) {
				resp_x = parentComponent.rx;
				resp_y = parentComponent.ry;
				resp_w = parentComponent.w;
				resp_h = parentComponent.h;
			}
			
			beforeComponentChange();
			
			if(verticalAlign == Align.Top)
			{
				// Pixel y grows upward, so for Top the offset is measured down from the parent's
				// top edge. For example, a screen 600 high, h=100 and y=20 gives ry=480, which
				// puts the top edge at 580.
				this.ry = resp_h - this.h - y + resp_y;
			}
			
			if(verticalAlign == Align.Bottom)
			{
				this.ry = y + resp_y;
			}
			
			if(verticalAlign == Align.Middle)
			{
				// Middle centres the component, and y shifts it downward.
				this.ry = resp_h / 2 - this.h / 2 - y + resp_y;
			}
			
			if(horizontalAlign == Align.Right)
			{
				// For example, an 800-wide screen with w=100 and x=10 gives rx=690. A vertical
				// value in horizontalAlign, or a horizontal one in verticalAlign, leaves rx or ry
				// at its last value.
				this.rx = resp_w - this.w - x + resp_x;
			}
			
			if(horizontalAlign == Align.Left)
			{
				this.rx = x + resp_x;
			}
			
			if(horizontalAlign == Align.Middle)
			{
				this.rx = resp_w / 2 - this.w / 2 - x + resp_x;
			}
			
			// The axis offsets are added after alignment, so they shift the final position without
			// changing the alignment rules.
			rx += axisOffsetX;
			ry += axisOffsetY;
			
			Vector3 position = this.Map2D(this.rx, this.ry);
			
			transform.position = position;
			
			onComponentChange();
			// Only components that have a renderer get a render order and clipping.
			if(this.renderer != null)
			{
				this.renderer.material.renderQueue = 4000+zorder;
				updateClipArea();
				clipComponent();
				
			}
		}
		// Takes a snapshot of the tracked values for the next frame's comparison.
		ox = x;
		oy = y;
		oh = h;
		ow = w;
		ova = verticalAlign;
		oha = horizontalAlign;
		ozorder = zorder;
		changed = false;
		
		onUpdate();
	}
	
	public void set3DPosition(Vector3 _pos)
	{
		Vector3 sreenPos = this.Map3D(_pos);
		// The world point is projected to screen pixels and floored into x and y.
		this.x = Mathf.FloorToInt(sreenPos.x);
		this.y = Mathf.FloorToInt(sreenPos.y);
		this.refresh();
	}
	
	public void setClipArea(int _xclip, int _yclip, int _wclip, int _hclip)
	{
		xclip = _xclip;
		yclip = _yclip;
		wclip = _wclip;
		hclip = _hclip;
		refresh();
	}
	
	public Vector4 getClipAreaScreenSpace()
	{
		if(xclip == -1)
			return new Vector4(0f, 0f, 1f, 1f);
		
		// The clip rectangle is relative to this component's rx and ry. For example, on an 800x600
		// screen with rx=100, ry=200 and a clip of (0,0,400,300), the result is (0.125, 0.333,
		// 0.625, 0.833).
		float x1 = (float)(xclip + rx) / (float)Screen.width;
		float y1 = (float)(yclip + ry) / (float)Screen.height;
		float wnormed = (float)wclip / (float)Screen.width;
		float hnormed = (float)hclip / (float)Screen.height;
		
		
		return new Vector4(x1, y1, x1+wnormed, y1+ hnormed);
	}
	
	public void updateClipArea()
	{
		Vector4 clipArea = new Vector4(0f, 0f, 1f, 1.01f);
		// The loop walks the ancestors only, not this component, and narrows the area to the
		// overlap at each step.
		for(EvilGuiComponent parentCmp = parentComponent; parentCmp != null; parentCmp = parentCmp.parentComponent)
		{
			Vector4 clip = parentCmp.getClipAreaScreenSpace();
			clipArea = new Vector4(Mathf.Max(clipArea.x, clip.x), Mathf.Max(clipArea.y, clip.y), Mathf.Min(clipArea.z, clip.z), Mathf.Min(clipArea.w, clip.w));
		}
		componentClipArea = clipArea;
	}
	
	protected void clipComponent()
	{
		if(this.renderer == null)
		{
			return;
		}
		
		if(this.renderer.material == null)
		{
			return;
		}
		
		// The shader reads these four floats as the visible rectangle in normalized screen
		// coordinates.
		this.renderer.material.SetFloat("_x1", componentClipArea.x);
		this.renderer.material.SetFloat("_y1", componentClipArea.y);
		this.renderer.material.SetFloat("_x2", componentClipArea.z);
		this.renderer.material.SetFloat("_y2", componentClipArea.w);
	}
	

	virtual public void onInputUpdate()
	{
	}
	
	virtual public void beforeUpdate()
	{
		
	}
	
	public void refresh()
	{
		// The flag is only set here; the layout itself happens on the next drawComponent.
		this.changed = true;
		foreach(EvilGuiComponent childCmp in this.childs){
			childCmp.refresh();
		}
	}
	
	virtual public void unfocus(EvilGuiComponent cmp)
	{
		this._onLostFocus();
		this.dispatchEvent("onLostFocus", Vector3.zero, cmp);
		this.hasfocus = false;
	}
	
	virtual public void focus(EvilGuiComponent cmp)
	{
		this._onFocus ();
		this.dispatchEvent("onFocus", Vector3.zero, cmp);
		this.hasfocus = true;
	}
	
	public bool focused()
	{
		return this.hasfocus;
	}
	
	virtual public void onMouseDown(Vector3 coords, EvilGuiComponent cmp)
	{
		// The skin is switched first, so the sound comes from the clicked skin when it exists.
		// skin must not be null.
		setClickedSkin();
		
		if(this.skin.clickedSoundDown != null)
		{
			this.skin.clickedSoundDown.GetComponent<AudioSource>().Play();
		}
		
		this.dispatchEvent("onMouseDown", coords, cmp);
	}
	
	virtual public void onMouseUp(Vector3 coords, EvilGuiComponent cmp)
	{
		if(this.skin.clickedSoundUp != null)
		{
			this.skin.clickedSoundUp.GetComponent<AudioSource>().Play();
		}
		this.dispatchEvent("onMouseUp", coords, cmp);
	}
	
	virtual public void onMouseEnter(Vector3 coords, EvilGuiComponent cmp)
	{
		setHoverSkin();
		
		if(this.skin.hoverSound != null)
		{
			this.skin.hoverSound.GetComponent<AudioSource>().Play();
		}
		
		this.dispatchEvent("onMouseEnter", coords, cmp);
	}
	
	virtual public void onMouseExit(Vector3 coords, EvilGuiComponent cmp)
	{
		// Leaving the component restores the normal skin, even if it was showing the clicked skin.
		setDefaultSkin();
		this.dispatchEvent("onMouseExit", coords, cmp);
	}
	
	virtual protected void _onFocus()
	{
	}
	
	virtual protected void _onLostFocus()
	{
	}
	
	virtual public void onComponentChange() {}
	
	virtual public void beforeComponentChange() {}
	
	virtual public void onUpdate() {}
	
	public bool inside(Vector3 coords)
	{
		// Compound components test against their master component instead of their own rectangle.
		if(this.masterComponent != null)
		{
			return this.masterComponent.inside(coords);
		}

		// The rectangle is shrunk by the skin offsets on each side. For example, rx=100, ry=50,
		// w=200, h=40 with offsets 5 and 2 gives Rect(105, 52, 190, 36).
		return new Rect(rx + this.skin.rectXoffset, ry + this.skin.rectYOffset, w - this.skin.rectXoffset * 2, h - this.skin.rectYOffset * 2).Contains(coords);
	}
	
	virtual public void setColor(Color _color)
	{
	}
	
	virtual public Color getColor()
	{
		return Color.white;
	}
	
	virtual public void setAlpha(float alpha)
	{
		// This uses Unity's overloaded equality, so a destroyed component returns early.
		if(this == null)
		{
			return;
		}
		
		Color itsColor = getColor();
		// The RGB values are kept and only alpha is replaced. The same alpha is then applied to
		// every non-null child.
		setColor(new Color(itsColor.r, itsColor.g, itsColor.b, alpha));
		
		foreach(EvilGuiComponent child in this.childs)
		{
			if(child != null)
			{
				child.setAlpha(alpha);
			}			
		}
	}
	
	virtual public void setMaterialPropertyFloat(string property, float val, bool recursive)
	{
		// A renderer is required on this component, and on each child when recursive is true.
		this.renderer.material.SetFloat(property, val);
		if(recursive)
		{
			foreach(EvilGuiComponent child in this.childs)
			{
				child.setMaterialPropertyFloat(property, val, recursive);
			}
		}
	}
}
