/*
 * Component whose collision handler is empty, so collisions reach it and do nothing.
 */
using UnityEngine;

public class ColliderDamageScript : MonoBehaviour {
    public ColliderDamageScript()
    {
	}
    public void OnCollisionEnter(Collision collision)
    {
    }
	

}
