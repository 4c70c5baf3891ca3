// Stand-in for the engine's standard-asset camera image effects: nothing is drawn, each component keeps the settings the game writes.
using UnityEngine;

public class BloomAndFlares : MonoBehaviour
{
	public float bloomIntensity;
	public int bloomBlurIterations;
	public float sepBlurSpread;
	public float bloomThreshhold;
	public float useSrcAlphaAsMask;
}

public class ColorCorrectionCurves : MonoBehaviour
{
}

public class ContrastEnhance : MonoBehaviour
{
}

public class Fisheye : MonoBehaviour
{
	public Shader fishEyeShader;
	public float strengthX;
	public float strengthY;
}

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity;
	public int blurIterations;
	public float blurSpread;
}

public class Vignetting : MonoBehaviour
{
	public Shader vignetteShader;
	public Shader separableBlurShader;
	public Shader chromAberrationShader;
}

public class VortexEffect : MonoBehaviour
{
	public Shader shader;
	public Vector2 center;
	public Vector2 radius;
	public float angle;
}
