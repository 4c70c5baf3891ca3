/*
 * At Awake, keeps or destroys its GameObject based on mobile state. A device counts as mobile when
 * the controller says so, or when the quality level is at or below qualityEqualsMobile (for
 * example, level 1 with a setting of 1).
 */
using UnityEngine;

public class MobileTurnOnOffAll : MonoBehaviour {

	public bool enabledOnMobile;
	public int qualityEqualsMobile;

	private int oldQualityLevel;

	void Awake(){
		this.DoIT();

	}

	private void DoIT(){

		if( MobileDetailController.instance() == null ) {
			Trace.LogError("_MobileDetailController not found! ("+this.name+")");
			return;
		}

		if(MobileDetailController.instance().isMobile || QualitySettings.GetQualityLevel() <= qualityEqualsMobile){ //this is a mobile device!
			if(enabledOnMobile){
				this.gameObject.SetActiveRecursively(enabledOnMobile);
			}
			else{
				Destroy(this.gameObject);
			}
		}
		else{
			if(enabledOnMobile){
				Destroy(this.gameObject);
			}
		}

	}

}
