using System;
using UnityEngine;
using ManagedSteam;
using ManagedSteam.CallbackStructures;

/// <summary>
/// Scene component that starts Steam, runs its callbacks every frame and shuts it down when it
/// is destroyed. SteamInterface stays null while Steam is not running, and the game then hides
/// or skips everything that needs it.
/// </summary>
public class Steamworks : MonoBehaviour
{
	public static ISteam SteamInterface;

	private static Steamworks owner;
	private static Action<bool> overlayDelegate;

	/// <summary>
	/// The delegate is told true when the Steam overlay opens and false when it closes. A new
	/// delegate replaces the previous one.
	/// </summary>
	public static void setSteamOverlayDelegate(Action<bool> onOverlay)
	{
		overlayDelegate = onOverlay;
	}

	void Awake()
	{
		// Only one live component runs Steam; a later copy leaves it to that one, and a new one
		// takes over a Steam left running by a component that went without OnDestroy.
		if(owner != null) return;
		owner = this;
		if(SteamInterface != null) return;
		SteamInterface = Steam.Initialize();
		if(SteamInterface == null)
		{
			Debug.LogError("Steam could not start.");
			return;
		}
		SteamInterface.Friends.GameOverlayActivated += OnOverlayActivated;
	}

	void Update()
	{
		if(owner == this && SteamInterface != null) SteamInterface.RunCallbacks();
	}

	void OnDestroy()
	{
		if(owner != this) return;
		owner = null;
		if(SteamInterface == null) return;
		SteamInterface.Shutdown();
		SteamInterface = null;
	}

	private static void OnOverlayActivated(GameOverlayActivated value)
	{
		if(overlayDelegate != null) overlayDelegate(value.Active);
	}
}
