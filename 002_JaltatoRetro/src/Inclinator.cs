using UnityEngine;

/// <summary>
/// Tilts the object according to how fast it moves on the horizontal plane, and adds a sine wobble
/// on X.
/// </summary>
public class Inclinator : MonoBehaviour {

public bool inclinateX;
public bool inclinateZ;
	
		public float multipler 			= 1f;
		public float min				= -50f;
		public float max				= 50f;
		public float speed				= 1f;

		public float sinusoidalAmount     = 1f;
		public float sinusoidalOffset     = 0f;


		public bool sinusoidalInclinatorX = false;

		private Vector3 oldPos;
			
		private Vector3 curPos;

		private Vector3 myStartEuler;


		Transform myTransform;


		float dx;
		float dz;
		Vector3 forward;

		float myTime;

	// Use this for initialization
	void Start () 
	{	
		float time = Time.time;
		// save my rotation
		
		myTransform = this.transform;
		myStartEuler = myTransform.localEulerAngles;

	}



	void LateUpdate ()
	{
				oldPos = curPos;
				// get my current possition

				curPos = myTransform.position;
				
				// Tilt is only worked out again when the object has moved. Otherwise the last dx
				// and dz are kept.
				if((oldPos.z != curPos.z) || (oldPos.x != curPos.x))
				{
						if(inclinateZ)
						{
								// Movement along X drives the tilt on Z. For example, 0.1 units in
								// a 0.02 s frame with multipler 1 gives 5 degrees.
								dz = (oldPos.x - curPos.x)/Time.deltaTime * multipler;
								//follow my position
								
								//in that case it will clamp the inclination to max- ass..
								
								dz = Mathf.Clamp(dz, min, max);
						}
						
						
						// roll
						if(inclinateX)
						{									
								dx = (oldPos.z - curPos.z)/Time.deltaTime * multipler;							
				
				
				
								// The sign is flipped when the object faces +Z, so the tilt keeps
								// the same sense either way it faces.
								if(myTransform.forward.z > 0)
								{
										dx = - dx;
								}
						}
						
				}



				// myTime is never set, so this is just Time.time.
				float localTime = Time.time - myTime*10;

				float aa = Mathf.Sin(localTime * speed) * sinusoidalAmount + sinusoidalOffset;


				// The sine term is applied on top of dx every frame, even when the object has not moved, so
				// the wobble carries on while it stands still.
				float tiltX = Mathf.Clamp(dx + aa, min, max);

				myTransform.localEulerAngles = new Vector3(tiltX, 0, dz) + myStartEuler;


		
	}

}
