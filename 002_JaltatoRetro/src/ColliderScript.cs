/*
 * Passes Unity trigger events on to the game's ICollidable objects. Each side's ColliderScript
 * supplies its collidable, and the pair is treated as foe or friend by comparing collision tags.
 * Enter events also search parent objects for a script and handle hits on plain colliders, while
 * stay events are throttled by a timer.
 */
using UnityEngine;

using JaltatoRetro;

public class ColliderScript : MonoBehaviour {
	public bool forceCollisionTag = false;
	public string collisionTagToForce;
	
	public ICollidable collidable;
	
	protected float time=0;
	public void OnTriggerEnter (UnityEngine.Collider collider) {
		
		// Objects tagged Logic never produce collisions.
		if(collider.gameObject.tag == "Logic"){
			return;
		}
		
		ColliderScript remoteColliderScript = collider.gameObject.GetComponent<ColliderScript>();
		
		if(remoteColliderScript == null){
			remoteColliderScript = UpRecursiveColliderScriptSearch(collider.transform);	
		}
		
		if(remoteColliderScript != null){
			
			ICollidable remoteCollidable = remoteColliderScript.collidable;
			
			if(remoteCollidable != null && collidable != null){
				
				if(collidable.collisionTag != remoteCollidable.collisionTag){
					collidable.OnCollisionEnter(remoteCollidable);
				}
				else{
					collidable.OnCollisionEnterFriend(remoteCollidable);
				}
			}
		}
		else{
			
			// Fallback for colliders that have no script anywhere up their hierarchy.
			if(collidable is GenericViewShip){
				(collidable as GenericViewShip).OnCollisionEnterGenericCollider(collider);
			}
			
			if(collidable is Bullet){
				(collidable as Bullet).TryDestroyBulletOnColliderHit();	
			}
		}
	}
	
	
	public void OnTriggerStay (UnityEngine.Collider collider) {
		
		// One timer serves all overlapping colliders, so only the call that crosses the interval
		// is dispatched. No parent search is done here.
		time += Time.deltaTime;
		
		if(time < GameOptions.Self.timer_ColliderScriptOnTriggerStay){
			return;	
		}
		else{
			time = 0;	
		}
		
		
		ColliderScript remoteColliderScript = collider.gameObject.GetComponent<ColliderScript>();
		
		if(remoteColliderScript != null){
			ICollidable remoteCollidable = remoteColliderScript.collidable;
			if(remoteCollidable != null && collidable != null){
				
				if(collidable.collisionTag != remoteCollidable.collisionTag){
					collidable.OnCollisionStay(remoteCollidable);
				}
				else{
					collidable.OnCollisionStayFriend(remoteCollidable);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Checks the transform, then each ancestor up to the root, and returns null if none has the
	/// script.
	/// </summary>
	protected ColliderScript UpRecursiveColliderScriptSearch(Transform transform){
		ColliderScript colliderScript = transform.GetComponent<ColliderScript>();
		
		if(colliderScript != null){
			return colliderScript;	
		}	
		
		if(transform.parent != null){
			return 	UpRecursiveColliderScriptSearch(transform.parent);
		}
		
		return null;
	}
}
