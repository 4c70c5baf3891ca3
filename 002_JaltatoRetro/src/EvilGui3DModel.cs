/*
 * Wraps an existing GameObject as a GUI component. create builds an empty container, registers it
 * under the parent or the GUI root, records position and alignment with zero size, turns click
 * gathering off and then adopts the model. setModel destroys any model held before, reparents the
 * new one under the container at a local Y offset of zdisplacement, and marks the component and
 * its children for redraw.
 */
using UnityEngine;

public class EvilGui3DModel : EvilGuiComponent
{
	public GameObject gmo;
	protected float zdisplacement;
	public GameObject objectModel;
	
	static public EvilGui3DModel create(string name, GameObject obj, int x, int y, float zdisplacement)
	{
		return create(name, obj, x, y, zdisplacement, null, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGui3DModel create(string name, GameObject obj, int x, int y, float zdisplacement, EvilGuiComponent parentComponent)
	{
		return create(name, obj, x, y, zdisplacement, parentComponent, Align.Top, Align.Left);
	}
	
	static public EvilGui3DModel create(string name, GameObject obj, int x, int y, float _zdisplacement, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		EvilGui evilgui = EvilGui.instance();
		
		GameObject containerGameObject = new GameObject();

		EvilGui3DModel me = containerGameObject.AddComponent("EvilGui3DModel") as EvilGui3DModel;
		// This is set before setModel is called, because setModel reads it for the model's local
		// position.
		me.zdisplacement = _zdisplacement;
		me.setName(name);
		me.attachTransform = me.transform;
		me.register(parentComponent);
		me.InitGui(x, y, 0, 0, verticalAlign, horizontalAlign);
		me.evilgui = evilgui;
		me.gatherClicks = false;
		me.setModel(obj);
		me.attachTransform.Rotate(0, 0, 0);

		
		return me;
	}

	public void setModel(GameObject model)
	{
		if(gmo != null)
		{
			// The previous model is destroyed, so any object passed in becomes owned by this
			// component.
			Destroy(gmo);
		}
		
		gmo = model;
		gmo.transform.parent = this.transform;
		gmo.transform.localPosition = new Vector3(0, zdisplacement, 0);
		
		objectModel = gmo;
		
		refresh();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	override public void onUpdate () {

	}

	override public void onComponentChange()
	{
	}
}
