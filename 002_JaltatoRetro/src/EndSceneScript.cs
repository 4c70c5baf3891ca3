/*
 * On start, hands the assigned path to Easing.easeController once.
 */
using UnityEngine;

public class EndSceneScript : MonoBehaviour
{
	public PathController path;
	
    void Start()
    {
		Easing.easeController(path);
		
    }


    void Update()
    {

    }
}
