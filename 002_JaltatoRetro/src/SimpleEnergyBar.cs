/*
 * Builds a single health bar from a background panel, a fill panel anchored middle-left inside it
 * and a frame five zorder steps above. Only setHealth changes it after creation, and it does so by
 * narrowing the fill.
 */
using UnityEngine;

public class SimpleEnergyBar: EvilGuiComponent
{
	public static int barSize = 166;

	public EvilGuiPanel	energyBar;
	public EvilGuiPanel	energyBarBG;
	
	public static SimpleEnergyBar	create(string name, int x, int y)
	{
		return create(name, x, y, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static SimpleEnergyBar	create(string name, int x, int y, EvilGuiComponent parentComponent)
	{
		return create(name, x, y, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static SimpleEnergyBar	create(string name, int x, int y, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject go		= new GameObject();
		EvilGui	evilgui		= EvilGui.instance();
		SimpleEnergyBar guipanel	= go.AddComponent("SimpleEnergyBar") as SimpleEnergyBar;
		
		guipanel.attachTransform = guipanel.transform;

		guipanel.setName(name);
		
		//register component with GUI and parent
		guipanel.register(parentComponent);

		// The panel widths come from EvilGuiPlayerStatus.barSize, while setHealth scales by this
		// class's barSize. Both are 166, so a full fill matches its background only while the two
		// stay equal.
		guipanel.energyBarBG = EvilGuiPanel.create(name + "_energyBarBG", barSize + 16, 19, EvilGuiPlayerStatus.barSize, 32, guipanel);
		// Anchoring the fill middle-left keeps its left edge fixed as setHealth narrows it.
		guipanel.energyBar = EvilGuiPanel.create(name + "_energyBar", 0, 0, EvilGuiPlayerStatus.barSize, 32, guipanel.energyBarBG, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);

		EvilGuiPanel frame = EvilGuiPanel.create(name + "_energyBar_Frame", 0, 0, EvilGuiPlayerStatus.barSize + 32, 64, guipanel.energyBarBG, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		frame.setSkin("BarFrameSimple");
		frame.zorder = frame.zorder + 5;
		
		guipanel.energyBarBG.setSkin("HealthBar_BG_enemy");
		guipanel.energyBar.setSkin("HealthBar_enemy");

		guipanel.w = 256;
		guipanel.h = 128;
		
		// set coords to relative position of parent
		guipanel.x = x;
		guipanel.y = y;
		
		guipanel.verticalAlign = verticalAlign;
		guipanel.horizontalAlign = horizontalAlign;
		
		guipanel.masterComponent = guipanel;
		guipanel.evilgui = evilgui;
		
		return guipanel;
	}
	
	/// <summary>
	/// A value of 0.25 gives ceil(41.5) = 42 pixels. The width is clamped to 1..166, so zero or a
	/// negative value still shows one pixel.
	/// </summary>
	public void setHealth(float _health)
	{
		int width = Mathf.CeilToInt(_health * barSize);
		width = Mathf.Clamp(width, 1, barSize);
		energyBar.w = width;
	}

	public override void onSkinChange(string skinName)
	{
	}
}
