/*
 * Builds an image button from two nested components: a panel frame the size of the button and an
 * EvilGuiImage inside it. The image is imgw by imgh pixels, placed by the "ImageButton" skin's
 * image padding and alignment. Hit testing goes to the panel through masterComponent, and the
 * panel's own click gathering is off. Skin changes are passed to both children.
 */
using UnityEngine;

public class EvilGuiImageButton : EvilGuiComponent
{
	public EvilGuiPanel panelScript;
	public EvilGuiImage imageScript;
	
	
	static public EvilGuiImageButton create(string name, Texture2D image, int x, int y, int w, int h, int imgw, int imgh)
	{
		return create(name, image, x, y, w, h, imgw, imgh, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
	static public EvilGuiImageButton create(string name, Texture2D image, int x, int y, int w, int h, int imgw, int imgh, EvilGuiComponent parentComponent)
	{
		return create(name, image, x, y, w, h, imgw, imgh, parentComponent, EvilGuiComponent.Align.Top, Align.Left);
	}
	
	static public EvilGuiImageButton create(string name, Texture2D image, int x, int y, int w, int h, int imgw, int imgh, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		GameObject containerGameObject = new GameObject();
		EvilGui evilgui = EvilGui.instance();
		
		EvilGuiImageButton me = containerGameObject.AddComponent("EvilGuiImageButton") as EvilGuiImageButton;
		me.setName(name);
		me.attachTransform = me.transform;
		me.register(parentComponent);

		EvilGuiSkin buttonSkin = evilgui.getSkin("ImageButton");
		
		//frame
		me.panelScript = EvilGuiPanel.create(name + "_frame", 0, 0, w, h, me, Align.Top, EvilGuiComponent.Align.Left);
		// The image size comes from imgw and imgh and does not depend on the button's w and h.
		me.imageScript = EvilGuiImage.create(name + "_label", image, buttonSkin.imageHorizontalPadding, buttonSkin.imageVerticalPadding, imgw, imgh, me.panelScript, buttonSkin.imageVerticalAlign, buttonSkin.imageHorizontalAlign);
		
		me.w = w;
		me.h = h;
		me.x = x;
		me.y = y;
		me.verticalAlign = verticalAlign;
		me.horizontalAlign = horizontalAlign;
		
		// This must come after both children exist, since setSkin calls onSkinChange, which uses
		// imageScript and panelScript.
		me.setSkin("ImageButton");
		
		me.panelScript.gatherClicks = false;
		me.masterComponent = me.panelScript;
		me.evilgui = evilgui;
		return me;
	}
	
	override public void onSkinChange(string skinName)
	{
		this.imageScript.setSkin(skinName);
		this.panelScript.setSkin(skinName);
	}
}
