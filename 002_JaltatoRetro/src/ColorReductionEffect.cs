using UnityEngine;

/// <summary>
/// Retro color reduction on the camera: the image is brought down to wid by hei and its colors
/// mapped through the ramp (or the mono ramp) with the reduction shader. Nothing is drawn here;
/// the component keeps the settings GFXStyle gives it, and CapFPS as PrillaCoso sets it.
/// </summary>
public class ColorReductionEffect : MonoBehaviour
{
	public Shader reductionShader;
	public Texture2D textureRamp;
	public Texture2D monoRampTex;
	public float useMonoRamp;
	public int wid;
	public int hei;
	public float luminosity;
	public bool CapFPS;
}
