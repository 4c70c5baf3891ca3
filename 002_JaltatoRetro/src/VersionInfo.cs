/*
 * Shows a label in the bottom-right corner with any mix of frame rate, version, resolution and
 * quality level, rebuilt every frame. It can also open a debug console that watches the quality
 * level. After timeOutAndDestroy seconds the label is cleared and Update stops working, while a
 * value of zero or less keeps it running.
 */
using UnityEngine;
using System;
using JaltatoRetro;

public class VersionInfo : MonoBehaviour
{
	[HideInInspector]
	public string version;

	public bool showFPS;
	public bool showVERSION;
	public bool showRESOLUTION = false;
	public bool showQUALITY = false;
	public bool showConsole = false;
	public bool _____DEBUG_____ = false;

	public bool destroyed = false;

	float currentFPS = 0.0f;
	float averageFPS = 0.0f;
	float currentAverage = 0.0f;
	float howmanyFPSnumbers = 0.0f;
	float fps = 0.0f;
	string fpsstr;
	float elapsed = 0.0f;
	float totalElapsed = 0f;
	public float timeOutAndDestroy = 30.0f;

    WatchInt myWatchInt;

	public EvilGuiLabel label;

	void Start ()
	{
		version = GameOptions.Self.gameVersion;

        // When the version is the only item shown, the label sits closer to the corner, at (16, 5)
        // instead of (64, 64).
        int x = 64;
        int y = 64;
        if (!showFPS && showVERSION && !showRESOLUTION && !showQUALITY && !showConsole)
		{
            x = 16;
            y = 5;
        }

        label = EvilGuiLabel.create("GameInfo.Version", version, x, y, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		label.setSkin("karnivore16");
		label.setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		label.setColor(new Color(1.0f, 1.0f, 1.0f, 0.8f));
		label.zorder += 500;

		if (showConsole)
		{
            DebugConsole.Log("Hello World!");
			DebugConsole.IsOpen = true;

			//Here we pass the variable to the debug console, and get a refrence back.
			myWatchInt = new WatchInt("PowerupCount");
			DebugConsole.RegisterWatchVar(myWatchInt.Name, myWatchInt);
		}		
	}
	
	void Update()
	{
		if (destroyed)
		{
			return;
		}

		totalElapsed += Time.deltaTime;
		if (timeOutAndDestroy > 0.0f && totalElapsed > timeOutAndDestroy)
		{
			// Only the flag is set and the text emptied; the component and the label stay in
			// place.
			destroyed = true;
			label.setText(string.Empty);
			return;
		}
		
		
		string scoreInfo = string.Empty;


		// Frames are counted until more than a second has passed. That count becomes currentFPS
		// and feeds a running mean over all windows, so windows of 60 and 58 frames average 59.
		// Both values read 0 until the first window ends.
		fps++;
		elapsed += Time.deltaTime;
		if (elapsed > 1.0f)
		{
			currentFPS = fps;
			fps = 0.0f;
			elapsed = 0.0f;
			
			averageFPS += currentFPS;
			howmanyFPSnumbers += 1.0f;
			currentAverage = averageFPS / howmanyFPSnumbers;
		}

		if (showFPS)
		{
			scoreInfo = "FPS:" + currentFPS.ToString() + " (" + string.Format("{0:0.##}", currentAverage) + ")\n";
		}
		if (showVERSION)
		{
			scoreInfo += "V" + version;
		}
		if (showRESOLUTION)
		{
			scoreInfo += "\nRES:" + Screen.width + "x" + Screen.height;
		}
		if (showQUALITY)
		{
			scoreInfo += "\nQL: " + QualitySettings.GetQualityLevel() + " LOD: " + Shader.globalMaximumLOD.ToString();
		}
		label.setText(scoreInfo);


		if (showConsole)
		{
			// myWatchInt exists only if showConsole was already set when Start ran.
			myWatchInt.Value = QualitySettings.GetQualityLevel();
		}

	}
}
