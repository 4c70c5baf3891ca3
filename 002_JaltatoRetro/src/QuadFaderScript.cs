/*
 * Fades a quad held just in front of the main camera, raising alpha from 0 to maxAlpha (Out_or_In
 * true) or lowering it from maxAlpha to 0. It then destroys the quad and raises OnDestroy. Both
 * factories reuse an existing QuadFader object, keeping its current direction, or load the prefab
 * and set the direction.
 */
using UnityEngine;

using JaltatoRetro;

public class QuadFaderScript : MonoBehaviour
{	
	private Material material;
	
	public Color color = new Color (0, 0, 0, 0);
	
	public bool Out_or_In = false;
	public float maxAlpha = 1;
	public float speed = 1;
	
	public delegate void QuadFaderEvent();
	public event QuadFaderEvent OnDestroy;
	
	public static string QUAD_GAMEOBJECT_NAME="QuadFader";
	
	public static QuadFaderScript CreateFadeOut()
	{
		if (GameObject.Find(QUAD_GAMEOBJECT_NAME)!=null)
		{
			return GameObject.Find(QUAD_GAMEOBJECT_NAME).GetComponent<QuadFaderScript>();

		}else
		{
			GameObject go = ResourcesManager.Self.LoadCommonPrefab(QUAD_GAMEOBJECT_NAME);
			go.name = QUAD_GAMEOBJECT_NAME;
			
			QuadFaderScript f = go.GetComponent<QuadFaderScript>();			
			f.Out_or_In = true;		
			return f;
		}
	}

	public static QuadFaderScript CreateFadeIn()
	{		
		
		if (GameObject.Find(QUAD_GAMEOBJECT_NAME)!=null)
		{			
			return GameObject.Find(QUAD_GAMEOBJECT_NAME).GetComponent<QuadFaderScript>();

		}else
		{
			GameObject go = ResourcesManager.Self.LoadCommonPrefab(QUAD_GAMEOBJECT_NAME);
			go.name = QUAD_GAMEOBJECT_NAME;
			
			QuadFaderScript f = go.GetComponent<QuadFaderScript>();	
			f.Out_or_In = false;
			return f;
		}
	}
		
	void Start()		 
	{
		if (Out_or_In) 
		{
			color = new Color(this.color.r,this.color.g,this.color.b, 0.0f);
		}
		else
		{
			color = new Color(this.color.r,this.color.g,this.color.b, this.maxAlpha);
		}
		
		material         				 = gameObject.renderer.material;
		material.color  				 = color;
		gameObject.renderer.enabled      = true;	
		
		
		this.CameraParent();
	}

	void Update()				 		
	{
        if(this.CameraParent())
		{
			material.SetColor("_TintColor", color);
			
			// Alpha moves by 1/speed per second, so with speed 2 and maxAlpha 1 the fade takes 2
			// seconds; with no main camera nothing changes.
			if (Out_or_In) color.a += Time.deltaTime / speed;
			else color.a -= Time.deltaTime / speed;
		}
			
			
		if((color.a >= maxAlpha && Out_or_In) || (color.a <= 0.0f && !Out_or_In))
		{
			if(gameObject != null)
				Destroy(gameObject);
			
			// Unity's Destroy takes effect at the end of the frame, so handlers still run while
			// the object exists.
			if(OnDestroy!=null) this.OnDestroy();
			
			Destroy(this);
		}
	}	
	
	private bool CameraParent()
	{
		if(Camera.main!=null)
		{
			gameObject.transform.parent        = Camera.main.transform;
			gameObject.transform.localPosition = Vector3.forward / 5.0f;
			gameObject.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			return true;
		}
		return false;
	}
}
