/*
 * Button that animates next to a target object, acts as a normal button there, and on mouse up
 * animates back to its starting transform. It then either restores the previous script or destroys
 * itself. Update steps through the mode field. Mode 0 moves, scales and rotates toward the target.
 * Mode 1 runs the base button logic and hides backgrounds. Mode 2 lerps back and restores
 * backgrounds. Mode 3 hands control back to oldScript. OnMouseUp advances mode 1 to 2.
 */
using UnityEngine;
using telvaTro.MVCScript;
using telvaTro.Events;

public class PutInsideScript : StandardButtonScript {
	
	public ScriptInstance oldScript;
	
	public GameObject target;
	
	public Vector3 targetSize = new Vector3(9,2.3f,1)*1.4f;
	
	public string keepBG = "false";
	
	protected GameObject Text;
	
	protected TextMesh TMesh;
	
	protected Vector3 _realOriginalPosition;
	protected Vector3 _realOriginalScale;
	protected Vector3 _realOriginalTextScale;
	protected Quaternion _realOriginalRotation;
	
	//0 moving towards target
	//1 target reached
	//2 backing to real position
	//3 backing to original script
	
	protected int mode;
	
	//to remove background decorations
	public bool forceNOBG = false;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		Text = gameObject.transform.Find("Content-Text").gameObject;
		TMesh = Text.GetComponent(typeof(TextMesh)) as TextMesh;
		
		// Start transform and text scale are stored so mode 2 can return to them.
		_realOriginalPosition = gameObject.transform.localPosition;
		_realOriginalScale = gameObject.transform.localScale;
		_realOriginalRotation = gameObject.transform.localRotation;
		_realOriginalTextScale = Text.transform.localScale;
	}
	
	// Update is called once per frame
	public override void Update () {
		// Nothing animates until target is assigned.
		if (target==null){
			return;
		}
	
		if (mode == 0){
			// The target's local position is used directly as this object's local goal, offset
			// 21.2 units right and 0.1 up.
			Vector3 newTargetPosition = target.transform.localPosition + Vector3.right*21.2f + Vector3.up*0.1f;
			
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,
				newTargetPosition,5*Time.deltaTime);
			
			gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale,
				targetSize,5*Time.deltaTime);
			
			gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation,
				Quaternion.identity,5*Time.deltaTime);
			
			// Text scale heads to the inverse of targetSize so the text stays the same size as its
			// parent grows; with the default x of 12.6 this gives 1/12.6.
			Text.transform.localScale = Vector3.Lerp(Text.transform.localScale,
				new Vector3(1/targetSize.x,1/targetSize.y,1),5*Time.deltaTime);
			
			
			// Lerp only approaches its goal, so a squared distance under 0.01 counts as arrival;
			// both scale and position must be that close before mode 1.
			if ((targetSize - gameObject.transform.localScale).sqrMagnitude < 0.01f){
				//target size reached, check the position too
				if ((newTargetPosition - gameObject.transform.localPosition).sqrMagnitude < 0.01f){
					mode = 1;
				}
				
			}
		}
		if (mode == 1){
			_originalScale = targetSize;
			// base.Update runs only in mode 1, so hover and press handling apply only once the
			// button has arrived.
			base.Update ();
			
			if (forceNOBG){
				gameObject.transform.Find("Content-Scale9").gameObject.renderer.enabled = false;
			}
			
			// keepBG is compared as text; any value other than "false" leaves the target's
			// background visible.
			if (keepBG == "false"){
				target.transform.Find("Content-Scale9").gameObject.renderer.enabled = false;
			}
			
		}
		if (mode == 2){
			if (!forceNOBG){
				gameObject.transform.Find("Content-Scale9").gameObject.renderer.enabled = true;
			}
			
			if (keepBG == "false"){
				target.transform.Find("Content-Scale9").gameObject.renderer.enabled = true;
			}
			
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,
				_realOriginalPosition,5*Time.deltaTime);
			gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale,
				_realOriginalScale,5*Time.deltaTime);
			gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation,
				_realOriginalRotation,5*Time.deltaTime);
			Text.transform.localScale = Vector3.Lerp(Text.transform.localScale,
				_realOriginalTextScale,5*Time.deltaTime);
			
			// Only scale is checked on the way back, so position and rotation may still be
			// slightly off when mode 3 begins.
			if ((_realOriginalScale - gameObject.transform.localScale).sqrMagnitude < 0.01f){
				mode = 3;
			}
		}
		if (mode == 3){
			// With no previous script, both this component and its object are destroyed.
			if (oldScript == null){
				DestroyMe();
				Destroy(gameObject);
				return;
			}
			// The previous script's putinsideondrop param, defaulting to "true", decides the
			// outcome: "true" re-enables that script and removes only this component, while any
			// other value destroys the whole object.
			if (""+oldScript.GetParam("putinsideondrop","true") == "true"){
				oldScript.enabled = true;
				if (oldScript is AccessibleScript){
					((AccessibleScript)oldScript).Enable();
				}
				
				DestroyMe();
			}else{
				Destroy(gameObject);
			}
			
		}
		
	}
	
	private void DestroyMe(){
		Destroy(this);
	}
	
	public override void OnDisable ()
	{
		base.OnDisable ();		
		
		IEventManager EventManager = ApplicationManager.Services.Get<IEventManager>() as IEventManager;
		
		// Unregisters the MouseUp listener that routes to OnMouseUp.
		EventManager.RemoveEventListener(this,"MouseUp",this,"OnMouseUp");
	}
	
	public void OnMouseUp (object sender, System.EventArgs args)
	{
		if (mode == 1){
			mode = 2;
		}
	}
}
