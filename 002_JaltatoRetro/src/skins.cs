using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A holder for skins in the editor. EvilGui reads the skins list from here.
/// </summary>
public class Skins : MonoBehaviour
{
	public List< EvilGuiSkin > skins;
	// Use this for initialization

	void Start ()
	{		
	
	}
}
