/*
 * Builds a player HUD with a health bar and an energy bar. Each bar is a background panel with a
 * fill panel inside it, a frame five zorder steps above it, a name label and an "xN" counter
 * label. create wires up the tree once. After that, the setters only change label text or a fill
 * panel's width, and the width is how each bar shows a fraction of its full length.
 */
using UnityEngine;

public class EvilGuiPlayerStatus: EvilGuiComponent
{
	/// <summary>
	/// This is the full bar width in pixels. The backgrounds and fills are created at this width,
	/// and setPower and setHealth scale against it.
	/// </summary>
	public static int barSize = 166;

	public EvilGuiPanel	energyBar;
	public EvilGuiPanel	energyBarBG;
	
	public EvilGuiPanel	healthBar;
	public EvilGuiPanel	healthBarBG;

	EvilGuiLabel shipName;
	EvilGuiLabel specialName;

	EvilGuiLabel healthMul;
	EvilGuiLabel specialMul;
	
	public static EvilGuiPlayerStatus	create(string name, int x, int y)
	{
		return create(name, x, y, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static EvilGuiPlayerStatus	create(string name, int x, int y, EvilGuiComponent parentComponent)
	{
		return create(name, x, y, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static EvilGuiPlayerStatus	create(string name, int x, int y, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject go		= new GameObject();
		EvilGui	evilgui		= EvilGui.instance();
		EvilGuiPlayerStatus guipanel	= go.AddComponent("EvilGuiPlayerStatus") as EvilGuiPlayerStatus;
		
		guipanel.attachTransform = guipanel.transform;

		guipanel.setName(name);
		
		//register component with GUI and parent
		guipanel.register(parentComponent);

		// The energy bar background is offset by barSize + 16 = 182 pixels across and 19 down from
		// the component's origin, where the health bar background sits at (0, 0).
		guipanel.energyBarBG = EvilGuiPanel.create(name + "_energyBarBG", barSize + 16, 19, barSize, 64, guipanel);
		guipanel.energyBar = EvilGuiPanel.create(name + "_energyBar", 0, 0, barSize, 64, guipanel.energyBarBG);

		// The frames are 40 pixels wider than the bar and 128 tall, and are centred on the bar
		// background.
		EvilGuiPanel frame = EvilGuiPanel.create(name + "_energyBar_Frame", 0, 0, barSize + 40, 128, guipanel.energyBarBG, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		frame.setSkin("BarFrame");
		frame.zorder = frame.zorder + 5;


		//health
		guipanel.healthBarBG = EvilGuiPanel.create(name + "_healthBarBG", 0, 0, barSize, 64, guipanel);
		guipanel.healthBar = EvilGuiPanel.create(name + "_healthBar", 0, 0, barSize, 64, guipanel.healthBarBG);

		EvilGuiPanel frame2 = EvilGuiPanel.create(name + "_healthBar_Frame", 0, 0, barSize + 40, 128, guipanel.healthBarBG, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		frame2.setSkin("BarFrame");
		frame2.zorder = frame2.zorder + 5;
		
		guipanel.healthBarBG.setSkin("HealthBar_BG");
		guipanel.healthBar.setSkin("HealthBar");
		guipanel.energyBarBG.setSkin("PowerBar_BG");
		guipanel.energyBar.setSkin("PowerBar");


		// Each bar gets a small name label that reads "---" until set and a larger counter that
		// reads "x2" until set. Both are anchored to the top-right of that bar's background.
		guipanel.shipName = EvilGuiLabel.create(name + "_shipname", "---", 30, -11, guipanel.healthBarBG, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		guipanel.shipName.setSkin("karnivore16");
		guipanel.shipName.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		
		guipanel.healthMul = EvilGuiLabel.create(name + "_hmul", "x2", -17, -28, guipanel.healthBarBG, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		guipanel.healthMul.setSkin("karnivore32");
		guipanel.healthMul.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		
		guipanel.specialName = EvilGuiLabel.create(name + "_specialname", "---", 30, -11, guipanel.energyBarBG, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		guipanel.specialName.setSkin("karnivore16");
		guipanel.specialName.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		
		guipanel.specialMul = EvilGuiLabel.create(name + "_smul", "x2", -17, -28, guipanel.energyBarBG, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		guipanel.specialMul.setSkin("karnivore32");
		guipanel.specialMul.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);

		// The component's own size is fixed at 256 x 128, whatever the bars inside it measure.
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

	public void setShipName(string name)
	{
		shipName.setText(name);
	}
	
	public void setSpecialName(string name)
	{
		specialName.setText(name);
	}
	
	/// <summary>
	/// The count gets an "x" prefix, so 3 becomes "x3".
	/// </summary>
	public void setShipNum(int num)
	{
		healthMul.setText("x" + num);
	}
	public void setSpecialNum(int num)
	{
		specialMul.setText("x" + num);
	}
	
	/// <summary>
	/// Maps a fraction to a fill width: 0.5 gives ceil(83) = 83 pixels. The width is clamped to
	/// 1..barSize, so 0 or a negative value still leaves a 1-pixel sliver, and 1.2 (ceil 199.2 =
	/// 200) stops at 166.
	/// </summary>
	public void setPower(float _energy)
	{
		int width = Mathf.CeilToInt(_energy * barSize);
		width = Mathf.Clamp(width, 1, barSize);
		energyBar.w = width;
	}
	
	/// <summary>
	/// Uses the same mapping and clamping as setPower, applied to the health fill.
	/// </summary>
	public void setHealth(float _health)
	{
		int width = Mathf.CeilToInt(_health * barSize);
		width = Mathf.Clamp(width, 1, barSize);
		healthBar.w = width;
	}
	
	public override void onSkinChange(string skinName)
	{
	}
}
