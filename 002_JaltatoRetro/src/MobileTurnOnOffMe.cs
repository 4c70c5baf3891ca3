/*
 * At Awake, reads only the controller's flag. Objects marked for mobile enable this component
 * there and are destroyed elsewhere. Objects not marked are destroyed on mobile.
 */
using UnityEngine;

public class MobileTurnOnOffMe : MonoBehaviour {

	public bool enabledOnMobile;

	void Awake(){
					if( MobileDetailController.instance() == null ) {
							Trace.LogError("_MobileDetailController not found! ("+this.name+")");
							return;
					}
					
		if(MobileDetailController.instance().isMobile){ //this is a mobile device!
			if(enabledOnMobile){
				this.enabled = true;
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
