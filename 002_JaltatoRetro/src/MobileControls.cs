/*
 * Builds on-screen touch buttons for flip, bomb and pause plus a virtual joystick, toggled with
 * the M key. The button handlers only set the public static press flags to true. The on/off state
 * and the joystick reference are static, so they are shared by every instance.
 */
using UnityEngine;

public class MobileControls : MonoBehaviour {
	private  static EvilGuiImage btnFlip;
	private  static EvilGuiImage btnFireBomb;
	private  static EvilGuiImage btnPause;
	private  static bool enabled=false;
	
	public static bool flipPress=false;
	public static bool bombPress=false;
	public static bool pausePress=false;
	
	private static MobileControls _self;
    public static MobileControls Self{
        get{
			// Looks up the first instance in the scene lazily and caches it.
			if(_self==null)
				_self=(MobileControls)FindObjectOfType(typeof(MobileControls));
			return _self;
        }
    }
	private static VirtualJoystickRegion joy=null;
	
	void Start(){
		// joy is set in Start, so calling enableControls or disableControls before Start has run
		// throws on the null joystick.
		joy=this.gameObject.GetComponent<VirtualJoystickRegion>();	
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.M)){
			toggleControls();
		}
	}
	
	public void toggleControls(){
		if(enabled){
			disableControls();
		}else{
			enableControls();
		}
	}
	
	public void enableControls(){
		// Clearing any existing Controls GUI first keeps repeated enabling from stacking duplicate
		// buttons.
		EvilGui.instance().destroyGui("Controls");
		// The flip and bomb buttons share size and bottom-right alignment and differ only in their
		// first offset, 32 and 192.
		btnFireBomb=EvilGuiImage.create("Controls.btnFireBomb",JaltatoRetro.ResourcesManager.Self.LoadGUITexture("joy/touch_special"),192,32,128,128,null,EvilGuiImage.Align.Bottom,EvilGuiImage.Align.Right);
		btnFireBomb.registerDelegate("onMouseDown",onFireBombPress);
		// An alpha of 0.2 makes the buttons mostly transparent.
		btnFireBomb.setColor(new Color(1,1,1,0.2f));
		btnFlip=EvilGuiImage.create("Controls.btnFlip",JaltatoRetro.ResourcesManager.Self.LoadGUITexture("joy/touch_flip"),32,32,128,128,null,EvilGuiImage.Align.Bottom,EvilGuiImage.Align.Right);
		btnFlip.registerDelegate("onMouseDown",onFlipPress);
		btnFlip.setColor(new Color(1,1,1,0.2f));
		// The pause button uses the create overload without alignment arguments, at 64x64.
		btnPause=EvilGuiImage.create("Controls.btnPause",JaltatoRetro.ResourcesManager.Self.LoadGUITexture("joy/touch_esc"),2,2,64,64);
		btnPause.registerDelegate("onMouseDown",onPausePress);
		joy.EnableJoystick();
		enabled=true;	
	}
	
	private void onPausePress(Vector3 coords,EvilGuiComponent cmp){
		pausePress=true;
	}
	private void onFlipPress(Vector3 coords,EvilGuiComponent cmp){
		flipPress=true;
	}
	private void onFireBombPress(Vector3 coords,EvilGuiComponent cmp){
		bombPress=true;
	}
	
	public void disableControls(){
		EvilGui.instance().destroyGui("Controls");
		joy.DisableJoystick();
		enabled=false;
	}
}
