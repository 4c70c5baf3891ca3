/*
 * Moves the object along its local X at -speed units per second while spinning 5000 degrees a
 * second about X and growing its scale by 1 per second, then destroys it after 5 seconds.
 */
using UnityEngine;

public class GodRayFxScript : MonoBehaviour {
    public float speed = 0;
	
    protected float _time = 0;
    private void Start () {
		
    }
	
    private void Update () {
        _time += Time.deltaTime;
        gameObject.transform.Translate(-speed * Time.deltaTime,0,0);
        gameObject.transform.Rotate(5000*Time.deltaTime,0,0);
        gameObject.transform.localScale += Vector3.one * Time.deltaTime * 1;
        if (_time > 5.0f)
            Destroy(gameObject);
    }
}
