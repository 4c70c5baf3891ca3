/*
 * Builds a text button from two nested components: a panel frame the size of the button and a
 * label inside it. The label is placed by the "Button" skin's text padding and alignment. Hit
 * testing goes to the panel through masterComponent, and the panel's own click gathering is turned
 * off. Skin changes go to both children, and a layout pass resizes the panel to the button's
 * current width and height.
 */
using UnityEngine;

public class EvilGuiButton : EvilGuiComponent
{
	public EvilGuiPanel panelScript;
	public EvilGuiLabel labelScript;
	
	static public EvilGuiButton create(string name, string btntext, int x, int y, int w, int h)
	{
		return create(name, btntext, x, y, w, h, null, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGuiButton create(string name, string btntext, int x, int y, int w, int h, EvilGuiComponent parentComponent)
	{
		return create(name, btntext, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGuiButton create(string name, string btntext, int x, int y, int w, int h, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		GameObject containerGameObject = new GameObject();
		EvilGui evilgui = EvilGui.instance();
		
		EvilGuiButton me = containerGameObject.AddComponent("EvilGuiButton") as EvilGuiButton;
		me.setName(name);
		me.attachTransform = me.transform;
		me.register(parentComponent);

		EvilGuiSkin buttonSkin = evilgui.getSkin("Button");
		
		//frame
		me.panelScript = EvilGuiPanel.create(name + "_frame", 0, 0, w, h, me, Align.Top, EvilGuiComponent.Align.Left);
		// The label's x and y come from the skin's padding, relative to the panel, and its
		// alignment also comes from the skin.
		me.labelScript = EvilGuiLabel.create(name + "_label", btntext, buttonSkin.textHorizontalPadding, buttonSkin.textVerticalPadding, me.panelScript, buttonSkin.textVerticalAlign, buttonSkin.textHorizontalAlign);
	
		me.w = w;
		me.h = h;
		me.x = x;
		me.y = y;
		me.verticalAlign = verticalAlign;
		me.horizontalAlign = horizontalAlign;
		
		// The frame and label are fetched again from the GUI registry by the component's name plus
		// the same suffixes used at creation.
		me.panelScript = EvilGui.instance().getComponent(me.name + "_frame") as EvilGuiPanel;
		me.labelScript = EvilGui.instance().getComponent(me.name + "_label") as EvilGuiLabel;
		
		// This must come after both children are assigned, since setSkin calls onSkinChange, which
		// uses panelScript and labelScript.
		me.setSkin("Button");
		
		me.panelScript.gatherClicks = false;
		// With masterComponent set, inside() tests clicks against the panel's rectangle.
		me.masterComponent = me.panelScript;
		me.evilgui = evilgui;
		return me;
	}
	
	override public void onSkinChange(string skinName)
	{
		// The label offset is taken from whichever skin is current, so normal, hover and clicked
		// skins can each move the text.
		this.labelScript.x = this.skin.textHorizontalPadding;
		this.labelScript.y = this.skin.textVerticalPadding;
		this.labelScript.setSkin(skinName);
		this.panelScript.setSkin(skinName);
	}
	
	override public void onComponentChange()
	{
		// This guards layout passes that run while no panel is assigned; Unity's bool test is also
		// false for a destroyed panel.
		if(this.panelScript)
		{
			//fit the gameobject to the container's size
			panelScript.w = this.w;
			panelScript.h = this.h;
			labelScript.refresh();
		}
	}
}
