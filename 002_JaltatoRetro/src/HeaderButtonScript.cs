/*
 * Caption button that fades its tint in to half alpha after start. After Destroy() is called, it
 * fades out while sliding left, then destroys its object. side mirrors the texture horizontally
 * and picks the roll offset.
 */
using UnityEngine;


//standard caption button (like GUI3DButton)
//all coose caption buttons are based on this
public class HeaderButtonScript : StandardButtonScript {
	
	protected Color _color=new Color(0,0,0,0);
	
	protected bool _toDestroy=false;
	
	public int side=1;
	
	public HeaderButtonScript(){
		
	}
	
	public override void Start () {
		base.Start();
		gameObject.renderer.material.SetColor("_TintColor",_color);
		gameObject.renderer.material.SetTextureScale("_MainTex",new Vector2(side,-1));
	}
	
	public override void Update () {
	    base.Update();
		
		if (!_toDestroy){
			if (_color.a < 0.5f){
				_color.a += 0.5f*Time.deltaTime;
				// Each colour channel equals alpha, so the tint brightens and dims with the fade;
				// for example alpha 0.25 gives (0.25, 0.25, 0.25, 0.25).
				_color = new Color(_color.a*1,_color.a*1,_color.a*1,_color.a);
		
				gameObject.renderer.material.SetColor("_TintColor",_color);
			}
		}else{
			if (_color.a > 0){
				_color.a -= 2*Time.deltaTime;
				_color = new Color(_color.a*1,_color.a*1,_color.a*1,_color.a);
				gameObject.renderer.material.SetColor("_TintColor",_color);		
				
				gameObject.transform.Translate(-200*Time.deltaTime,0,0);
			}else{
				Destroy(gameObject);
			}
		}
	}
	
	public override void OnRollOver(){
		// Integer division on an int: side 1 gives x offset 0 and side -1 gives 1.
		float x = Mathf.Abs(side - 1)/2;
		gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2(x,1.5f));
	}
	
	public override void OnRollOut(){
		float x = Mathf.Abs(side - 1)/2;
		gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2(x,1.0f));
	}
	
	/// <summary>
	/// Only sets a flag; Update does the fade and the actual destruction.
	/// </summary>
	public void Destroy()
	{
		_toDestroy=true;
	}
	
	
}
