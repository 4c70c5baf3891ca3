/*
 * Draws editor gizmos for laying out a level: numberOfChunks wire boxes placed side by side along
 * X, alternating red and green, each labelled with its index. A thin, taller marker is drawn at
 * the start of every tenth chunk.
 */
using UnityEngine;

[AddComponentMenu("Jaltato Arcade/LevelEditorHelper")]
public class LevelEditorHelper : MonoBehaviour {
	public float chunkWidth;
	public float chunkHeight;

	public int numberOfChunks;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos() {
		for(int i = 0; i < numberOfChunks; ++i)
			drawChunk(i);
	}


	void drawChunk(int num) {

		
		// Example: with chunkWidth 20 and num 3, the chunk starts at x 60 and is centred at x 70.
		// A height of 10 centred at y 5 spans y 0 to 10.
		Vector3 center = new Vector3(chunkWidth * num + chunkWidth / 2, 5, 0);
		Vector3 start = new Vector3(chunkWidth * num, 5, 0);
		Gizmos.color = (num % 2 == 0 ? Color.red : Color.green);

		Gizmos.DrawWireCube(center, new Vector3(chunkWidth, 10, chunkHeight));

		TextGizmo.Instance.DrawText(Camera.current, center, num);	
		
		if(num % 10 == 0)
			Gizmos.DrawWireCube(start, new Vector3(0, 10, chunkHeight * 1.5f));

	}
}
