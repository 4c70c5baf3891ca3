/*
 * Builds a window from a frame panel with a title label centred at its top, optionally over a
 * full-screen modal background panel. create gives the background z-order 400 and the window 500,
 * makes the frame the attach transform and master component, and applies the "Window" skin.
 * onSkinChange passes the skin on to frame and title and repositions the title by the skin's
 * padding.
 */
using UnityEngine;

public class EvilGuiWindow:EvilGuiComponent
{
	public EvilGuiPanel panelScript;
	public EvilGuiPanel panelModalScript;
	public EvilGuiLabel titleScript;

	public static EvilGuiWindow create(string name, string title, int x, int y, int w, int h, bool modal)
	{
		return create(name, title, x, y, w, h, modal, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}

	public static EvilGuiWindow create(string name, string title, int x, int y, int w, int h, bool modal, EvilGuiComponent parentComponent)
	{
		return create(name, title, x, y, w, h, modal, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
	public static EvilGuiWindow create(string name, string title, int x, int y, int w, int h, bool modal, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		GameObject temp = new GameObject();
		EvilGui evilgui = EvilGui.instance();
		
		EvilGuiWindow script = temp.AddComponent("EvilGuiWindow") as EvilGuiWindow;
		script.setName(name);
		
		EvilGuiSkin skin = evilgui.getSkin("Window");
		
		if(modal)
		{
			// The modal background is created with no parent and sized to the screen at creation
			// time; it gathers clicks while the frame does not.
			script.panelModalScript = EvilGuiPanel.create(name + "_windowmodalframe", 0, 0, Screen.width, Screen.height, null, Align.Top, Align.Left);
			script.panelModalScript.zorder = 400;
			script.panelModalScript.gatherClicks = true;
			script.panelModalScript.setSkin("Window-Modal-BG");
			script.panelModalScript.refresh();
		}
		
		script.zorder = 500;
		script.panelScript = EvilGuiPanel.create(name + "_windowframe", 0, 0, w, h, script, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		script.attachTransform = script.panelScript.transform;
		script.register(parentComponent);
		
		script.titleScript = EvilGuiLabel.create(name + "_title", title, skin.textHorizontalPadding, skin.textVerticalPadding, script.panelScript, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		
		script.w = w;
		script.h = h;
		script.x = x;
		script.y = y;
		script.verticalAlign = verticalAlign;
		script.horizontalAlign = horizontalAlign;
		
		script.setSkin("Window");
		script.panelScript.gatherClicks = false;
		script.masterComponent = script.panelScript;
		
		script.evilgui = evilgui;
		return script;
	}

	public void setTitle(string _title)
	{
		titleScript.setText(_title);
	}

	public override void onSkinChange (string skinName)
	{
		panelScript.setSkin(skinName);
		// The title position is reset from the new skin's padding before the title itself is
		// reskinned.
		titleScript.x = this.skin.textHorizontalPadding;
		titleScript.y = this.skin.textVerticalPadding;
		titleScript.setSkin(skinName);
	}
}
