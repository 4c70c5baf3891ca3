/*
 * Keyboard test mover in which A/D accelerate along transform.right and W/S along transform.up.
 * Velocity is clamped per axis on x and z, damped, and added to the position each frame, with z
 * kept between minZ and maxZ.
 */
using UnityEngine;

public class ShipCommanderTest : MonoBehaviour {
    private Vector3 velocity;
	public float maxZ;
	public float minZ;
	public float XVelMax;
	public float ZVelMax;
	public float accelMul;
	public bool autoGO;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKey(KeyCode.A))
		      velocity+=transform.right*(Time.deltaTime)*accelMul;
		
		   if(Input.GetKey(KeyCode.D))
		  velocity-=transform.right*(Time.deltaTime)*accelMul;
		
		   if(Input.GetKey(KeyCode.W))
		  velocity+=transform.up*(Time.deltaTime)*accelMul;
		
		   if(Input.GetKey(KeyCode.S))
		  velocity-=transform.up*(Time.deltaTime)*accelMul;
		
		// autoGO adds a steady drift towards -right at a fifth of the acceleration.
		if(autoGO){
			velocity-=transform.right*(Time.deltaTime)*accelMul*0.2f;
		}
		
		float vX=velocity.x;
		float vZ=velocity.z;
		vX=Mathf.Clamp(vX,-XVelMax,XVelMax);
		vZ=Mathf.Clamp(vZ,-ZVelMax,ZVelMax);
		// y is dropped, so W/S only take effect where transform.up has an x or z part.
		velocity=new Vector3(vX,0,vZ);
		
        // Damping is applied per frame, so it depends on frame rate; for example, 0.95^60 is about
        // 0.046 after 60 frames.
        velocity = velocity * 0.95f; 
		// The clamped velocity is applied as units per frame, not per second.
		transform.position+=new Vector3(vX,0,vZ);
		
		// Zeroing z velocity at the limit stops it pushing past the bound on later frames.
		if(transform.position.z>maxZ){
			transform.position=new Vector3(transform.position.x,transform.position.y,maxZ);
			velocity=new Vector3(velocity.x,velocity.y,0);
		}
		
		if(transform.position.z<minZ){
			transform.position=new Vector3(transform.position.x,transform.position.y,minZ);
			velocity=new Vector3(velocity.x,velocity.y,0);
		}
	}
}
