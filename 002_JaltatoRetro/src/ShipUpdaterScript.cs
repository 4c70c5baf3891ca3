using JaltatoRetro;

/// <summary>
/// Ship updater script.
/// </summary>
public class ShipUpdaterScript : ShipScript
{
	#region implemented abstract members of ShipScript
	
	public override void Update ()
	{
		// Ship views are not updated while the game is paused.
		if(JaltatoRetroGame.current.paused) return;
		if(shipView != null){
			shipView.Update();
		}
	}

	#endregion

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() {
		// Runs when Unity destroys the host object, letting the view finish its own teardown.
		if (shipView != null) {
			shipView.PostDestroyActions(); 
		}
	}
}
