/*
 * Sets the renderer's material colour to color once at start.
 */
using UnityEngine;

public class TextMeshColor : MonoBehaviour {

	public Color color=Color.black;
		
	void Start () {
		gameObject.renderer.material.color = color;
	}
	
	
	void Update () {
	
	}
}
