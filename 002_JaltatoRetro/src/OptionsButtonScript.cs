/*
 * Toggle-style button: UpdateUV shows the highlighted texture half with black text while rolled
 * over or while Value is true, and otherwise the normal half with white text.
 */
using UnityEngine;



public class OptionsButtonScript : StandardButtonScript{

	protected bool _value = false;
	public bool Value{
		set{
			_value = value;
			UpdateUV();
		}
	}
	
	protected TextMesh _textMesh;
	
	public string Text{
		set{
			_textMesh.text = value;
		}
	}
	
	public OptionsButtonScript() {
	}

	public override void Start () {
		base.Start();
		// Needs a child named Text holding a TextMesh, which both the Text setter and UpdateUV
		// use.
		GameObject txtObj = gameObject.transform.Find("Text").gameObject;
		
		_textMesh = txtObj.GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public override void Update () {
	    base.Update();
	}
	
	public override void OnRollOver(){
		_rolling = true;
		UpdateUV();
	
	}	
	
	public override void OnRollOut(){
		_rolling = false;
		UpdateUV();
	
	}
	
	protected void UpdateUV(){
		try{

			if (_rolling || _value){
				gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2(1,1.5f));
				_textMesh.renderer.material.color = Color.black;
				
				
			}else{
				gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2(1,1));
				_textMesh.renderer.material.color = Color.white;
			}
		}catch (System.Exception e){
			Trace.Log(">>>ERROR:" + e.Message);	
		}
	}
	
}
