/*
 * Pans the main camera along X from its starting position.
 */
using UnityEngine;

public class CameraPanIntroLevel : MonoBehaviour 
{
	private Transform myCamT;
	private Vector3 startPos;
	private float myX = 0;

	
	public float deltaXPos = 1000;
	public float k = 10;
	
	// Use this for initialization
	void Start () 
	{
		myCamT = Camera.main.transform;
		startPos = myCamT.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		myX += k * Time.deltaTime;
		if ((k > 0 && myX >= deltaXPos) || (k < 0 && myX <= 0))
		{
			// At deltaXPos or back at the start, k flips sign and is added once at once, so with k 10 myX is pulled
			// back by 10.
			k = - k;
			myX += k;
		}
		myCamT.position = startPos + new Vector3(myX, 0, 0);




	}
}
