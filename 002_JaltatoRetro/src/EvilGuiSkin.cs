/*
 * Serializable bundle of look-and-feel settings for panels, text, images, modal windows and
 * interaction sounds. It is filled in the inspector and fetched by skinName through
 * EvilGui.getSkin.
 */
using UnityEngine;

[System.Serializable]

public class EvilGuiSkin 
{
	/// <summary>
	/// Lookup key in EvilGui's skin table; when two skins share it, the one read last wins.
	/// </summary>
	public string        skinName;
	public bool          ___Test;
	public Texture2D     panelTexture;
	public Material      panelMaterial;
	public int           panelBorderSize;                   // In pixels;
	public Color         panelColor;
	public int           rectXoffset;
	public int           rectYOffset;
	
	public Material      textMaterial;
	public string        textFont;
	public int           textFontSize;
	public int           textLineSpacing;
	public int           textKerning;
	public Color         textColor;
	public int           textVerticalPadding;
	public int           textHorizontalPadding;
	public EvilGuiComponent.Align textVerticalAlign;
	public EvilGuiComponent.Align textHorizontalAlign;

	public GameObject    clickedSoundDown;
	public GameObject    clickedSoundUp;
	public GameObject    hoverSound;

	public int imageVerticalPadding;
	public int imageHorizontalPadding;
	public EvilGuiComponent.Align imageVerticalAlign;
	public EvilGuiComponent.Align imageHorizontalAlign;

	public Texture2D windowModalBackground;

	////////////////////////////  Image style
	public Material imageMaterial;
	
	public EvilGuiSkin()
	{
	}
	/// <summary>
	/// Creates a skin that has only a name set.
	/// </summary>
	public EvilGuiSkin( string _skinName)
	{
		skinName = _skinName;
	}
}
