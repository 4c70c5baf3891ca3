/**
* @file Tester.cs
* @ingroup JaltatoRetro
*/
using UnityEngine;
using telvaTro.Processes;
using telvaTro.XMLScript;
using telvaTro.Services;
using JaltatoRetro;

/**
* Initializer class.
* 
*/

public class Tester : MonoBehaviour
{
	/// <summary>
	/// Update drives the game only once this is true, and InitMe sets it only after the game
	/// exists, so game.Update never runs on a null game.
	/// </summary>
	public static bool resolutionChanged = false;
	
	private JaltatoRetroGame game;
	
	private void Start()
	{
		Debug.Log(Application.persistentDataPath);
		
		OptionsManager.loadOptions(false);
		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		InitMe();
	}
	
	/// <summary>
	/// ApplicationManager is initialized and updated once before the game constructor registers its
	/// services and processes with it.
	/// </summary>
	private void InitMe()
	{
		ApplicationManager.Initialize();
		
		ApplicationManager.Update();
		
		game = new JaltatoRetroGame();
		resolutionChanged = true;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if(resolutionChanged == true)
		{
			ApplicationManager.Update();
			game.Update();
		}
		handleSwitchFullScreen();
	}
	
	public void handleSwitchFullScreen()
	{
	}
	
	private void OnDestroy()
	{
		// When this object is destroyed, the window is set back to 640 by 480, windowed.
		Screen.SetResolution(640,480,false);
	}
	
}
