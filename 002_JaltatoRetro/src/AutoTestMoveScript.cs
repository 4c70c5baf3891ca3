using UnityEngine;

public class AutoTestMoveScript : MonoBehaviour
{
    // Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 4 units per second along local negative X, independent of frame rate.
		transform.Translate(-4f * Time.deltaTime, 0f, 0f);
	}
}
