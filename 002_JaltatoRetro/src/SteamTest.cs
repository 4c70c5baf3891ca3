/*
 * On start, checks for the Steam interface, logging an error and optionally quitting when it is
 * missing. Otherwise it subscribes an empty handler to UserStatsReceived and requests the stats.
 */
using UnityEngine;
using ManagedSteam;
using ManagedSteam.CallbackStructures;

public class SteamTest : MonoBehaviour {
	
	void Start () {
		if (Steamworks.SteamInterface==null) {
			Debug.LogError("SteamInterface startup failed!");
			if(GameOptions.Self.exitFromGameIfNotLoggedIn)
				Application.Quit();
			var a=Steamworks.SteamInterface.Apps;
			return;
		}
		
		Steamworks.SteamInterface.Stats.UserStatsReceived += (value) => {
		};
		// The request is made for the logged-in user's own Steam ID.
		Steamworks.SteamInterface.Stats.RequestUserStats(Steamworks.SteamInterface.User.GetSteamID());
		 
	}
	
	void Update () {
	
	}
	
	private static CallbackEvent<UserStatsReceived> ea;
}
