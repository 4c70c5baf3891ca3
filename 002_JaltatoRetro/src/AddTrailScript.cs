/*
 * On start, loads the trail prefab from resources, builds it through the game object factory
 * service, parents it to this object and places it three units forward in local space.
 */
using UnityEngine;
using telvaTro.Factories;

public class AddTrailScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		IGameObjectFactory goFactory = ApplicationManager.Services.Get<IGameObjectFactory>() as IGameObjectFactory;
		Object trailPrefab = Resources.Load("GUI/Templates/Trailer");
        GameObject trailObj = goFactory.CreateFromPrefab(trailPrefab);
        trailObj.transform.parent = gameObject.transform;
        trailObj.transform.localPosition = Vector3.forward*3;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
