/*
 * Describes one retro look and installs it on a camera. The constructor loads the ramp textures
 * through ResourcesManager and stores the resolution, luminosity, fisheye and vignette values.
 * SetCamera first removes any color-reduction, fisheye and vignetting components from the camera,
 * then adds back only those whose settings are non-zero, so reapplying a style replaces its
 * effects rather than stacking them. CameraManager fills in the name field when it registers the
 * style.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class GFXStyle
	{
		public string name = string.Empty;
		
		public Texture2D ramp;
		public Texture2D monoRamp;
		public Vector2 resolution;
		
		public float luminosity;
		/// <summary>
		/// A float handed to the color effect unchanged; CameraManager passes only 0 or 1.
		/// </summary>
		public float useMonoRamp;
		
		public Vector2 fishEyeStrength;
		
		public Vector3 vignettingParams;
		
		public GFXStyle(string rampTextureFile, string monoRampTextureFile, float useMonoRamp, Vector2 size, float Luminosity, Vector2 fisheye, Vector3 vignetting)
		{	
			ramp = ResourcesManager.Self.LoadRampTexture(rampTextureFile);
			// The mono ramp is loaded only when a file name is given; otherwise monoRamp stays
			// null.
			if(monoRampTextureFile != string.Empty)
			{
				monoRamp = ResourcesManager.Self.LoadRampTexture(monoRampTextureFile);
			}
			
			this.resolution = size;
			this.luminosity = Luminosity;
			this.useMonoRamp = useMonoRamp;
			
			this.fishEyeStrength = fisheye;
			
			this.vignettingParams = vignetting;
		}
		
		public void SetCamera(Camera camera)
		{
			
			GameObject.Destroy(camera.transform.gameObject.GetComponent<ColorReductionEffect>());
			GameObject.Destroy(camera.transform.gameObject.GetComponent<Fisheye>());
			GameObject.Destroy(camera.transform.gameObject.GetComponent<Vignetting>());
			
			// Color reduction needs both a non-zero resolution and at least one ramp. The
			// resolution is cast to int for wid and hei, so "apple II" gives 280 by 192.
			if(resolution != Vector2.zero)
			{
				if((ramp != null) || (monoRamp != null))
				{
					ColorReductionEffect colorEffect = camera.transform.gameObject.AddComponent<ColorReductionEffect>();
					colorEffect.reductionShader = Shader.Find("JALVAVO/ColorReducer");
					
					colorEffect.textureRamp = ramp;
					colorEffect.monoRampTex = monoRamp;
					colorEffect.useMonoRamp = useMonoRamp;
					
					colorEffect.wid = (int)resolution.x;
					colorEffect.hei = (int)resolution.y;
					
					colorEffect.luminosity = luminosity;
				}
			}
			
			// Fisheye strength is split per axis; the styles in CameraManager use 0.01 on each
			// axis.
			if(fishEyeStrength != Vector2.zero)
			{
				Fisheye fisheye = camera.transform.gameObject.AddComponent<Fisheye>();
				fisheye.fishEyeShader = Shader.Find("Hidden/FisheyeShader");
				fisheye.strengthX = fishEyeStrength.x;
				fisheye.strengthY = fishEyeStrength.y;
			}
			
			// Non-zero parameters decide only whether a Vignetting component is added and given
			// its three shaders.
			if(vignettingParams != Vector3.zero)
			{
				Vignetting vignetting = camera.transform.gameObject.AddComponent<Vignetting>();
				vignetting.vignetteShader = Shader.Find("Hidden/VignettingShader");
				vignetting.separableBlurShader = Shader.Find("Hidden/SeparableBlur");
				vignetting.chromAberrationShader = Shader.Find("Hidden/ChromaticAberrationShader");
			}
			
			GameObject.Destroy(GameObject.Find("_GUICamera"));
			
			// The check keeps repeated SetCamera calls on the same camera from adding
			// PostEffectsOnOffViaQuality more than once.
			if(camera.transform.GetComponent<PostEffectsOnOffViaQuality>() == null)
			{
				camera.transform.gameObject.AddComponent("PostEffectsOnOffViaQuality");
			}
			
			
		}
		
		
		
	}
}
