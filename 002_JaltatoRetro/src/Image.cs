/*
 * Sprite whose texture, and with it its size, is loaded by file name.
 */
using UnityEngine;
using JaltatoRetro;

public class Image : Sprite
{
	public Image( string fileName )
	{
		
		MainTexture = ResourcesManager.Self.LoadGUITexture( fileName );
	}	
}
