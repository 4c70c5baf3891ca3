using UnityEngine;
 
public class RenderToCube : MonoBehaviour
{
    public Cubemap cubemap;
	public Camera myCamera;
 
	bool done;
 
    // Use this for initialization
    void Start ()
	{
		this.done = false;
    }
 
    // Update is called once per frame
    void LateUpdate ()
    {
		// Renders into the cubemap once only, on the first LateUpdate after Start.
		if(this.done) // render to the cubemap only ONCE
		{
			return;
		}
        myCamera.RenderToCubemap(cubemap);
        this.done = true;
		
    }
}
