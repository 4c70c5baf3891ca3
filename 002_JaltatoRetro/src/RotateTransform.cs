/*
 * Spins the object about its y axis each frame, at a rate scaled by speed and by its integer
 * height masked to 0..255, so a height of 300.7 gives 44.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour
{
	public float speed;
	Vector3 rotation;

	void Start()
	{
		
	}

	void Update ()
	{
		float y = (int)transform.position.y & 255;
		transform.Rotate(new Vector3(0.0f, y,0.0f) * Time.deltaTime * speed);
	}
}
