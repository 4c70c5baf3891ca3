/*
 * Keeps a table of named graphics styles and applies the chosen one to whichever camera is
 * Camera.main. Each style pairs a palette ramp with a target resolution, luminosity, fisheye and
 * vignette settings. Choose only records the style and forgets the last camera. The effects are
 * applied lazily by Update, which the constructor hands to ApplicationManager.Run. ChooseNext
 * steps through the styles in the dictionary's key order and wraps back to the starting style.
 * Separately, StartScreenShot and StopScreenShot create and remove a child camera that renders
 * into a shared static RenderTexture.
 */
using System.Collections.Generic;
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
	public class CameraManager : IProcess
	{
		/// <summary>
		/// Set by the constructor, so it refers to the most recently built instance.
		/// </summary>
		public static CameraManager Self;
		
		protected Dictionary<string,GFXStyle> _gfxStyles = new Dictionary<string,GFXStyle>();
		/// <summary>
		/// Must match a key added in Initialize, because Choose ignores unknown keys. It is both
		/// the style chosen at startup and the style ChooseNext wraps to.
		/// </summary>
		public static string START_GFXSTYLE = "MODERN";
		
		/// <summary>
		/// Null until the first successful Choose. selectedName reads its name, which is the
		/// dictionary key.
		/// </summary>
		protected GFXStyle _choosenGFX;
		/// <summary>
		/// The camera the current style was last applied to. Setting it to null makes the next
		/// Update apply the style again.
		/// </summary>
		protected Camera _lastCamera;
		
		public bool ignorePause
		{
			get
			{
				return true;
			}
		}
		
		public string selectedName
		{
			get
			{
				return _choosenGFX.name;
			}
		}
		
		/// <summary>
		/// Initialize runs before ApplicationManager.Run, so a style is already chosen before the
		/// first Update reaches _choosenGFX.
		/// </summary>
		public CameraManager()
		{
			Self = this;
			Initialize();
			ApplicationManager.Run(this);
		}
		
		public void Initialize()
		{
			// MODERN passes zero vectors for resolution, fisheye and vignette, so SetCamera strips
			// the effects and adds none of them back.
			AddGFXStyle("MODERN", new GFXStyle("default_24bit",string.Empty,0,Vector3.zero,0,Vector3.zero,Vector3.zero));
			
			AddGFXStyle("Hipster", new GFXStyle("hipster",string.Empty,0,new Vector2(640,480),0.25f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			
			AddGFXStyle("Gray2bit", new GFXStyle("Grayscale_2bit_palette_color_test_chart",string.Empty,0,new Vector2(640,480),0.25f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("Gray4bit", new GFXStyle("Grayscale_4bit_palette_color_test_chart",string.Empty,0,new Vector2(640,480),0,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("Gray8bit", new GFXStyle("Grayscale_8bit_palette_color_test_chart",string.Empty,0,new Vector2(640,480),0,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			
			AddGFXStyle("apple II", new GFXStyle("AppleII_palette_color_test_chart (15)",string.Empty,0,new Vector2(280,192),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("vic20", new GFXStyle("CommodoreVIC20_palette_color_test_chart (16)",string.Empty,0,new Vector2(176,184),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("c64", new GFXStyle("Commodore64_palette_color_test_chart (16)",string.Empty,0,new Vector2(320,200),0.2f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("plus4", new GFXStyle("CommodorePlus4_palette_color_test_chart (121)",string.Empty,0,new Vector2(320,200),0.2f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("amiga ham", new GFXStyle("RGB_12bits_palette_color_test_chart (4096)",string.Empty,0,new Vector2(640,480),0.05f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("zx spectrum", new GFXStyle("ZXSpectrum_palette_color_test_chart",string.Empty,0,new Vector2(256,192),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("msx2", new GFXStyle("MSX2_Screen8_palette_color_test_chart",string.Empty,0,new Vector2(256,212),0,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			
			// The Hercules and CGA entries leave the main ramp name empty, supply a mono ramp file
			// instead and set useMonoRamp to 1.
			AddGFXStyle("hercules 1", new GFXStyle(string.Empty, "Hercules_p1",1,new Vector2(720,350),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("hercules 2", new GFXStyle(string.Empty, "Hercules_p2",1,new Vector2(720,350),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("cga pal.1", new GFXStyle(string.Empty, "CGA_p1",1,new Vector2(320,200),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("cga pal.2", new GFXStyle(string.Empty, "CGA_p2",1,new Vector2(320,200),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("cga pal.3", new GFXStyle(string.Empty, "CGA_p3",1,new Vector2(320,200),0.1f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			
			AddGFXStyle("ega", new GFXStyle("EGA_palette_color_test_chart",string.Empty,0,new Vector2(640,350),0.15f,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("vga320", new GFXStyle("MSX2-VGA_Screen8_palette_color_test_chart (256)",string.Empty,0,new Vector2(320,200),0,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			AddGFXStyle("vga640", new GFXStyle("MSX2-VGA_Screen8_palette_color_test_chart (256)",string.Empty,0,new Vector2(640,480),0,new Vector2(0.01f,0.01f),new Vector3(1, 1.5f, 0.25f)));
			
			
			
			
			Choose(START_GFXSTYLE);
		}
		
		/// <summary>
		/// A repeated key overwrites the earlier style. The key is stamped onto the style's name,
		/// so selectedName reports the key rather than the texture file.
		/// </summary>
		protected void AddGFXStyle(string name, GFXStyle style)
		{
			_gfxStyles[name] = style;
			style.name = name;
		}
		
		/// <summary>
		/// With no main camera, nothing happens until one exists. When Camera.main becomes a
		/// different object, such as a new scene camera, the chosen style is applied to it once.
		/// </summary>
		public void Update()
		{
			if(Camera.main == null)
			{
				return;
			}
			if(Camera.main != _lastCamera)
			{
				_lastCamera = Camera.main;
				_choosenGFX.SetCamera(_lastCamera);
				
			}
		}
		
		public void Destroy()
		{
			
		}
		
		/// <summary>
		/// Walks the keys until it meets the current style, remembers that key, and chooses the
		/// following key. If the current style is the last key, the loop ends with the key still
		/// set, and START_GFXSTYLE is chosen. With "vga640" selected, the result is "MODERN". If
		/// the current style is not found at all, nothing changes.
		/// </summary>
		public void ChooseNext()
		{
			string keyNextFoundForNext = string.Empty;
			
			foreach(string key in _gfxStyles.Keys)
			{
				GFXStyle style = _gfxStyles[key];
				if(_choosenGFX == style)
				{
					keyNextFoundForNext = key;
					continue;
				}
				else if(keyNextFoundForNext != string.Empty)
				{
					Choose(key);
					keyNextFoundForNext = string.Empty;
					break;
				}
			}
			if(keyNextFoundForNext != string.Empty)
			{
				Choose(START_GFXSTYLE);
			}
		}
		
		/// <summary>
		/// An unknown key leaves the current style in place. Clearing _lastCamera makes Update
		/// reapply the style even when Camera.main has not changed. retroFiltersOn is false only
		/// for "MODERN".
		/// </summary>
		public void Choose(string key)
		{
			if(!(_gfxStyles.ContainsKey(key)))
			{
				return;
			}
			_lastCamera = null;
			_choosenGFX = _gfxStyles[key];
			
			if(key == "MODERN")
			{
				GameOptions.Self.retroFiltersOn = false;
			}
			else
			{
				GameOptions.Self.retroFiltersOn = true;
			}			
		}
		
		/// <summary>
		/// The target the screenshot camera renders into. It is created with the screen's width and
		/// height and a 24-bit depth buffer.
		/// </summary>
		public static RenderTexture screenShotTexture;
		protected GameObject _screenShotCamera;
		
		/// <summary>
		/// Builds the camera only once; calling again while it exists does nothing. It needs
		/// Camera.main. The new camera is parented at zero offset and rotation with the same fov,
		/// so it frames the same view.
		/// </summary>
		public void StartScreenShot()
		{
			if(_screenShotCamera == null)
			{
				_screenShotCamera = ((GameObject)ResourcesManager.Self.LoadCommonPrefab_PlatformDependent("ScreenShotCamera"));
				
				_screenShotCamera.transform.parent = Camera.main.transform;
				_screenShotCamera.transform.localPosition = Vector3.zero;
				_screenShotCamera.transform.localRotation = Quaternion.Euler(0,0,0);
				
				_screenShotCamera.camera.fov = Camera.main.fov;
				
				screenShotTexture = new RenderTexture( Screen.width , Screen.height ,24);
				_screenShotCamera.camera.targetTexture = screenShotTexture;
				
				
			}
			
		}
		
		/// <summary>
		/// Clearing the field lets the next StartScreenShot build a fresh camera and texture.
		/// </summary>
		public void StopScreenShot()
		{
			if(_screenShotCamera != null)
			{
				GameObject.Destroy(_screenShotCamera);
				_screenShotCamera = null;
			}
		}
		
	}
	
}
