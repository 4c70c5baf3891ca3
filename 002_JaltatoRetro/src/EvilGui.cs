/*
 * Central GUI manager. Components register here by name and are grouped by their guiID, so a whole
 * screen can be destroyed at once; components with events also go into a scannable table. Each
 * frame, Update samples the left mouse button and hit-tests the scannable components, picking the
 * highest zorder under the cursor. It then raises enter, exit, down and up events and moves focus
 * to a clicked component. Skins and fonts are found by name from inspector lists, skins through a
 * dictionary built on first request.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvilGui : MonoBehaviour
{
	public float guiPlaneDistance = 5f;
	public bool  EnableMouse   = true;
	public Dictionary< string, EvilGuiComponent > components;
	public Dictionary< string, EvilGuiComponent > scannable;  // table contenant les composant avec des events
	public Dictionary< string, List < EvilGuiComponent > > root;       // table contenant des liste de components

	public bool           ___Generic;
	public bool           ___Skins;
	public Skins[]        guiSkins;
	protected Dictionary< string, EvilGuiSkin > _skins;               // table contenant les skins graphiques
	public List< EvilGuiFont > fonts;
	public bool           ___Miscellaneous;

	// containing layerID used by EvilGui (tipycally only one)
	public int guiLayerID      = 0;

	// reference to a camera named GUICamera - configure it to "draw" on EvilGui layer only
	public Camera guiCamera;
	protected EvilGuiComponent hoverComponent;
									
	protected bool mouse0Down  = false;
	protected bool mouse0Up    = false;
	
	private static EvilGui class_instance;

	/// <summary>
	/// The first call searches the scene for the EvilGui, and later calls reuse the cached result.
	/// </summary>
	public static EvilGui instance()
	{
		if (class_instance == null)
		{
			class_instance = (EvilGui)FindObjectOfType(typeof(EvilGui));
		}
		return class_instance; 
	}	
	
	public EvilGuiSkin getSkin(string name)
	{
		// The table is built on first request; prepareSkins must run again to pick up skins added
		// to guiSkins later.
		if(_skins == null)
			prepareSkins();
		if(_skins.ContainsKey(name))
			return _skins[name];
        else
            Console.debug("Skin not found: " + name);
        return null;
	}
    public EvilGuiFont getFont(string name)
    {
        // Searches fonts in order by fontName and returns null when none matches.
        foreach(EvilGuiFont _fnt in fonts)
        {
            if(_fnt.fontName == name) return _fnt;
        }
        return null;
    }
	public void addScannable( EvilGuiComponent _cmp)
	{
		if(scannable == null)
			scannable = new Dictionary< string, EvilGuiComponent >();
		// Keyed by component name, so a later component with the same name replaces the earlier
		// one here.
		scannable[_cmp.name] = _cmp;
	}
	public void removeScannable(EvilGuiComponent _cmp)
	{
		if(scannable == null) return;
		if(scannable.ContainsKey(_cmp.name))
		{
			scannable.Remove(_cmp.name);
		}
	}
	public void addComponent( EvilGuiComponent comp)
	{
		if(components == null)
			components = new Dictionary< string, EvilGuiComponent >();

		// Moves the component onto the EvilGui layer, the layer the GUI camera is meant to draw.
		guiLayerID = LayerMask.NameToLayer("EvilGui");
		comp.gameObject.layer = guiLayerID;
		comp.guiCamera = guiCamera;
		attach( comp );
		// Add throws on a duplicate name, and the clash is only logged. The component stays in its
		// root group but is not reachable through components.
		try
		{
			components.Add( comp.name, comp );
		}
		catch
		{
			Console.debug( comp.name + " already exists" );
		}
	}
	public void attach(EvilGuiComponent comp)
	{
		if(root == null)
			root = new Dictionary< string, List< EvilGuiComponent >>();
		List < EvilGuiComponent > cmps;
		if( ! root.ContainsKey(comp.guiID))
		{
			cmps = new List<EvilGuiComponent>();
			root[comp.guiID] = cmps;
		}
		else
			cmps= root[comp.guiID];
		cmps.Add(comp);
	}
	public void destroyGui(string guiID)
	{
		if(root.ContainsKey(guiID))
		{
			List< EvilGuiComponent > _compList = root[guiID];
			// Removes every component in the group, skipping entries already destroyed, and then
			// drops the group itself.
			while(_compList.Count != 0)
			{
				EvilGuiComponent _cmp = _compList[0];
				_compList.RemoveAt(0);
				if(_cmp != null)
				{
					components.Remove(_cmp.name);
					if(scannable != null && scannable.ContainsKey(_cmp.name))
					{
						scannable.Remove(_cmp.name);
					}
					Destroy(_cmp.gameObject);
				}
			}
			root.Remove(guiID);
		}
	}

	public void destroyGuiComponent(string guiID, string name)
	{
		EvilGuiComponent parent = null;
		if(root.ContainsKey(guiID))
		{
			List< EvilGuiComponent > lst = root[guiID];
			// When several components share the name, the last match in the list is chosen.
			foreach(EvilGuiComponent cmp in lst)
			{
				if(cmp!=null)
					if(cmp.name == name)
					{
						parent = cmp as EvilGuiComponent;
					}
			}
			if(parent != null)
			{
				freeComponent(parent, lst);
			}
		}
	}

	protected void freeComponent(EvilGuiComponent _cmp, List<EvilGuiComponent> cmplist)
	{
		// Frees children first, depth first, before the component itself.
		foreach(EvilGuiComponent child in _cmp.childs) 
		{
			freeComponent(child, cmplist);
		}
		cmplist.Remove(_cmp);
		if(_cmp != null)
		{
			Destroy(_cmp.gameObject);
			components.Remove(_cmp.name);
			if(scannable != null && scannable.ContainsKey(_cmp.name))
			{
				scannable.Remove(_cmp.name);
			}
		}	
	}
	
	public T getComponent<T>(string name) where T : EvilGuiComponent
	{
		return getComponent(name) as T;
	}
	public EvilGuiComponent getComponent(string name)
	{
		// A missing name is logged at debug level and returns null instead of throwing to the
		// caller.
		try
		{
			return components[name];
		}
		catch
		{
            Console.debug("EvilGuiComponent(EvilGui.getComponent) " + name + " not found");
			return null;
		}
	}

	public void prepareSkins()
	{
		_skins = new Dictionary<string, EvilGuiSkin>();

		foreach(Skins sk in guiSkins)
		{
			foreach( EvilGuiSkin skin in sk.skins)
			{
				// A later skin with the same skinName replaces an earlier one.
				_skins[skin.skinName] = skin;
			}		
		}
	}


	// Use this for initialization
	void Awake ()
	{
		// Clearing only depth lets the GUI camera draw over the image the scene camera already
		// rendered.
		guiCamera.clearFlags = CameraClearFlags.Depth;

		
		guiLayerID = LayerMask.NameToLayer("EvilGui");

		if (guiLayerID < 0)
		{
			Console.error("Error! EvilGui needs a layer named EvilGui to work proerly!");
		}
	}

	// Update is called once per frame
	void Update()
	{
        if(!EnableMouse) return;
        Vector3 mousePos = Vector3.one;
		// These button flags last for this frame only and are cleared after testMouseCoords.
		if (Input.GetMouseButtonDown(0)) { mouse0Down = true; }
		if (Input.GetMouseButtonUp(0)) { mouse0Up = true; }
			
		mousePos = Input.mousePosition;
		testMouseCoords(mousePos);

		mouse0Down = false;
		mouse0Up = false;
		
    }



	
	public void testMouseCoords(Vector3 mouseCoords)
	{	      
			EvilGuiComponent nextComponent = clickScan(mouseCoords);
			// Enter and exit fire only when the hovered component changes, with exit before enter.
			if(hoverComponent != nextComponent )
			{
				if( hoverComponent != null )  hoverComponent.onMouseExit (mouseCoords, hoverComponent);

				if(nextComponent != null)   nextComponent.onMouseEnter(mouseCoords, nextComponent);

				hoverComponent  = nextComponent as EvilGuiComponent;
			}


			if(mouse0Down && hoverComponent && hoverComponent.gatherClicks)
			{
				hoverComponent.onMouseDown(mouseCoords, hoverComponent);
				// Clicking an unfocused component focuses it and unfocuses every other registered
				// component that reports focus, compared by name.
				if(!hoverComponent.focused())
				{
					hoverComponent.focus(hoverComponent);
					foreach(KeyValuePair < string, EvilGuiComponent > _pair in components)
					{
						if(_pair.Key == null || _pair.Value == null) continue;

						if(hoverComponent == null) continue;
						if((_pair.Value.name != hoverComponent.name) && _pair.Value.focused())
						{
							_pair.Value.unfocus(_pair.Value);
						}
					}
				}
			}
			if(mouse0Up && hoverComponent && hoverComponent.gatherClicks)
			{
				hoverComponent.onMouseUp(mouseCoords, hoverComponent);
			}
		
	}
	
	
	private EvilGuiComponent clickScan(Vector3 _mouseCoords)
	{ 
		if(components == null || scannable == null) return null;

		EvilGuiComponent cmp;
		EvilGuiComponent result = null;
		
		// A component with zorder at or below -1000 can never be hit. On equal zorder the first
		// one enumerated wins, because the test is strictly greater.
		int toplayer = -1000;

		foreach(KeyValuePair< string, EvilGuiComponent > data in scannable)
		{
			// Components that are not yet ready are skipped.
			if(data.Value.ready)
			{
				cmp = data.Value;
				if(cmp.inside(_mouseCoords) && cmp.zorder > toplayer)
				{
					toplayer = cmp.zorder;
					result = cmp;
				}
			}
		}
		return result;
	}
}
