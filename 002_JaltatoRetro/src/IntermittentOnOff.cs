using UnityEngine;

/// <summary>
/// Toggles the light each time counter passes period. A full on-and-off cycle takes twice period.
/// </summary>
public class IntermittentOnOff : MonoBehaviour {


	public float period;

	public Light objectToControl;

	public float counter;

	public bool status = true;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		if(counter > period)
		{
			counter =  0;
			status = !status;
			objectToControl.enabled = status;
		}

	}
}
