/*
 * Waits in FixedUpdate until the player ship exists. It then places itself and the main camera at
 * a fixed pose relative to the ship, sets GameCameraView.cameraInitialPan and registers itself,
 * and eases the camera along this object's path while it looks at the ship. When the ease
 * completes, the flag is cleared and this object is destroyed.
 */
using UnityEngine;
using JaltatoRetro;
public class ShipIntroPathScriptController : MonoBehaviour {

	private Transform black;
	
	private EvilGuiPanel evp;

	private PathScript pScript;

	public Camera cam;

	public Transform player;

	private bool idle = true;

	private bool fatto;

	public bool debug;

	// Use this for initialization
	void Start () {

		// The path that is eased along comes from a PathScript on this same object.
		pScript  = this.GetComponent<PathScript>();
		this.fatto = false;
		this.idle = true;
		if(this.debug)
		{
			Debug.Log("INTROCAMERASHIP ISTANZIATO");
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if(this.fatto)
		{
		return;
		}

		if(PlayerViewShip.current == null || PlayerViewShip.current.shipGameObject == null)
		{
			return;
		}
		if(this.debug)
		{
		Debug.Log("SI VA!");
}

		this.player = PlayerViewShip.current.shipGameObject.transform;
		this.transform.position = this.player.position;
		cam = Camera.main;

		cam.transform.eulerAngles = new Vector3(-66f, -1080, 0);
		cam.transform.position = this.player.transform.position + new Vector3(-7.2f, -59.0f, -24);

		GameCameraView.cameraInitialPan = true; // usato per togliere l'update a un paio di script
		GameCameraView.spsc = this;
		if(this.debug)
		{
		Debug.Log ("VIA ALL'EASING x CAMERA FADE");
}
		if(this.debug)
		{
		Debug.Log(this.player.position);
}
		// The camera keeps facing the player with world up as the up direction. The completion
		// callback is the only place that clears cameraInitialPan.
		Easing.easePath(cam.transform, this.pScript, "CAMERASHIPINTRO").lookAt(this.player, new Vector3(0,1,0)).setOnEasingComplete(() =>
		{	
			GameCameraView.cameraInitialPan = false;
			if(this.debug)
			{
			Debug.Log("DESTROY DEL CAMERASHIPINTRO");
			}
			Destroy(this.gameObject);
			Destroy(this);
		});

		// Later FixedUpdates return early, so the intro starts only once while the ease runs.
		this.fatto = true;
	}
}
