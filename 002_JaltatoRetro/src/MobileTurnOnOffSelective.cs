/*
 * At Awake, acts on the listed objects rather than on its own. On mobile, they are activated if
 * enabledOnMobile is set and destroyed if it is not. Off mobile, they are destroyed only when
 * enabledOnMobile is set; otherwise they are left alone. Null entries are skipped.
 */
using UnityEngine;

public class MobileTurnOnOffSelective : MonoBehaviour {

	public bool enabledOnMobile;

	/// <summary>
	/// These are the objects that are activated or destroyed. This component's own object is not
	/// touched.
	/// </summary>
	public Transform[] myTransforms;

	void Awake(){
					if( MobileDetailController.instance() == null ) {
							Trace.LogError("_MobileDetailController not found! ("+this.name+")");
							return;
					}
											
		
					if(MobileDetailController.instance().isMobile){ //this is a mobile device!
							if(enabledOnMobile){
									// A null array throws on this path; empty slots are
									// skipped.
									foreach(Transform t in this.myTransforms) // se mobile
									{
											if (t != null)
											{
													t.gameObject.active = true;
											}
									}
							}
							else{
									if (myTransforms == null){ return; }
									foreach (Transform t in myTransforms)
									{
											if (t != null)
											{
													Destroy (t.gameObject);
											}
									}

							}
					}else{
							if(enabledOnMobile){ // se non mobile

									foreach(Transform t in myTransforms)
									{
											if(t != null && t.gameObject != null)
											{
													Destroy(t.gameObject);
											}
									}
							}
					}

	}



}
