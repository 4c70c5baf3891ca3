/*
 * Holds the isMobile flag that other components read through instance(), which finds the first
 * controller in the scene and caches it. Awake and every Update apply the overrides: forceMobileOn
 * sets the flag, and forceMobileOff clears it even over forceMobileOn.
 */
using UnityEngine;



public class MobileDetailController : MonoBehaviour {

	public bool forceMobileOn;
	public bool forceMobileOff;

	public bool _____DEBUG_____;
	public bool isMobile;

	private static MobileDetailController class_instance;
	static public MobileDetailController instance(){
		if(class_instance == null){
			class_instance = (MobileDetailController) GameObject.FindObjectOfType(typeof(MobileDetailController));
		}
		return class_instance;
	}






	void Awake(){
		Application.targetFrameRate = 0;

		this.isMobile = this.isMobile || this.forceMobileOn;
		this.isMobile = this.isMobile && !this.forceMobileOff;
	}



	void Update(){
		this.isMobile = this.isMobile || this.forceMobileOn;
		this.isMobile = this.isMobile && !this.forceMobileOff;
	}

}
