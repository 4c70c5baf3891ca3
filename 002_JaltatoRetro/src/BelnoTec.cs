/*
 * Groups shared helpers: a singleton whose private constructor fills a sine lookup table once,
 * static functions that scale a content aspect ratio against a screen size to cover it or to fit
 * inside it, and a recursive GameObject activation toggle.
 */
using UnityEngine;
using System;

public class BelnoTec
{
	#region SINGLETON
	
	public static readonly BelnoTec instance = new BelnoTec();

	static BelnoTec Instance
	{
		get
		{
			return instance;
		}
	}
	
	BelnoTec()
	{
		// Index i maps to i/10 degrees, so index 900 is sin 90° = 1, and the 3600 entries span
		// [0°, 360°).
		sin360 = new float[3600];
		float rC = Mathf.PI/180f;
		for(int i = 0;i < 3600; i++){
			sin360[i] = (float)Math.Sin((i/10f)*rC);
		}
	}
	
	#endregion
	
	#region MATH
	/// <summary>
	/// Sines that increments by 0.1°	
	/// </summary>
	float[] sin360;
	/// <summary>
	/// Math_Sin360 the specified _in. trunk it to 0.1°
	/// </summary>
	public float Math_Sin360(float _in){
		// Wraps any angle into [0,360): -30.05 becomes 329.95, which truncates to index 3299, the
		// sine of 329.9°.
		_in %= 360;
		if(_in < 0) _in += 360;
		int i = (int)System.Math.Truncate(_in*10f);
		// The modulo maps an index of 3600 back to 0; that index is reached when a tiny negative
		// angle rounds up to 360 after the addition.
		return sin360[i % 3600];
	}

	#endregion
	
	#region SCREEN RESOLUTION
	
	public static Vector2 fitScreenOut(int lw, int lh, float proportion)
	{		
		return fitOut(Screen.width,Screen.height,lw,lh,proportion);
	}
	
	public static Vector2 fitOut (int sx, int sy, int lw, int lh, float proportion)
	{
		int W = sx;
		int H = sy;
		float currAR = (float)lw / (float)lh;
		float oldAR = (float)sx / (float)sy;
		int gfxH = 0;
		int gfxW = 0;
		// Covers the screen: for 4:3 content on 1920x1080 (1.33 < 1.78), the width fills 1920 and
		// the height becomes 1440, overflowing vertically.
		if (currAR < oldAR) {		
			gfxW = Mathf.RoundToInt(W * proportion);
			gfxH = Mathf.RoundToInt(gfxW / currAR);
		}
		if (currAR >= oldAR) {
			gfxH = Mathf.RoundToInt(H * proportion);
			gfxW = Mathf.RoundToInt(gfxH * currAR);				
		}
		return new Vector2(gfxW, gfxH);
	}
	
	public static Vector2 fitScreen(int lw, int lh, float proportion)
	{
		return fitSize(Screen.width,Screen.height,lw,lh,proportion);
	}
	
	public static Vector2 fitSize (int sx, int sy, int lw,int lh, float proportion)
	{
		int W = sx;
		int H = sy;
		float currAR = (float)lw / (float)lh;
		float oldAR = (float)sx / (float)sy;
		int gfxH = 0;
		int gfxW = 0;
		// Fits inside the screen: the same 4:3 content on 1920x1080 takes the second branch,
		// giving height 1080 and width 1440.
		if (currAR > oldAR) {
			gfxW = Mathf.RoundToInt(W * proportion);
			gfxH = Mathf.RoundToInt(gfxW / currAR);
		}
		if (currAR <= oldAR) {
			gfxH = Mathf.RoundToInt(H * proportion);
			gfxW = Mathf.RoundToInt(gfxH*currAR);				
		}
		return new Vector2(gfxW,gfxH);
	}
	
	#endregion

	#region GAME OBJECT
	
	/// <summary>
	/// Sets the active recursively.
	/// </summary>
	public static void SetActiveRecursively(GameObject _ob, bool _active){
		_ob.SetActive(_active);
		for(int i = 0; i < _ob.transform.childCount; i++){
			SetActiveRecursively(_ob.transform.GetChild(i).gameObject, _active);
		}
	}
	#endregion
}
