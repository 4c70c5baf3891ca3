using UnityEngine;

public class RandomRotateSun : MonoBehaviour
{

		public Light myLight;
		public float k = 360;
		public float c = 0.3f;

		// Use this for initialization
		void Start ()
		{

		}

}
