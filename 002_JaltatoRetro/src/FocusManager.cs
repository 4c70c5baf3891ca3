/*
 * Lazily created shared holder of which input area has focus. Controls set it and query it by enum
 * value, and focus starts as Scene3D, the enum's zero value.
 */
using UnityEngine;

public class FocusManager
{
	public enum FocusTarget
	{
		Scene3D,
		CV,
		
		StickTurn,
		StickMove,
		StickMag,
		StickMagBar
	}

	protected FocusTarget CurrentFocus;

	public FocusManager ()
	{
	}
	
	protected static FocusManager _Instance = null;
	public static FocusManager Self{	get{
			if(_Instance==null) _Instance = new FocusManager(); 
			return _Instance;
		}
	}

	public void SetFocus(FocusTarget target)
	{
		CurrentFocus = target;
	}
	
	public bool HasFocus(FocusTarget target)
	{
		return CurrentFocus == target;
	}

	public override string ToString ()
	{
		return ""+ CurrentFocus;
	}

}
