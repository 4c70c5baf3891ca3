/*
 * Lazily created shared instance that loads a GUI texture by file name from the Resources folder
 * under Textures/GUI/; the result is null when the asset is absent or not a Texture.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GUILibrary
{
	protected static GUILibrary _Instance = null;
	public static GUILibrary Self
	{
		get
		{
			if( _Instance == null )
				_Instance = new GUILibrary();
			return _Instance;
		}
	}
	
	public GUILibrary ()
	{
	}
	
	public Texture LoadTexture( string fileName )
	{
		return Resources.Load( "Textures/GUI/" + fileName ) as Texture;
	}
}
