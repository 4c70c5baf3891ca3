/*
 * Switches this camera's glow, bloom and contrast effects on or off by quality level, and checks
 * the level again every timer_QualitySettingsEvaluator seconds in FixedUpdate. The WiiU option or
 * retro filters turn all three off.
 */
using UnityEngine;

public class PostEffectsOnOffViaQuality : MonoBehaviour {
	private float elapsed;
	private int myQualityLevel=-1;
	private GlowEffect ge;
	private BloomAndFlares baf;
	private ContrastEnhance ce;
	// Use this for initialization
	void Start () {
		myQualityLevel=QualitySettings.GetQualityLevel();
		setPostEffectsViaQuality(myQualityLevel);
		ge=transform.GetComponent<GlowEffect>();
		baf=transform.GetComponent<BloomAndFlares>();
		ce=transform.GetComponent<ContrastEnhance>();
	}
	
	private void setPostEffectsViaQuality(int _newQuality){
		if(GameOptions.Self.WiiU){
			if(ge!=null)	ge.enabled=false;
			if(baf!=null)	baf.enabled=false;
			if(ce!=null)	ce.enabled=false;
		}else{
			// Levels 0, 1 and 5 turn everything off, level 2 keeps only glow, and levels 3 and 4
			// turn all three on. Any other level leaves the effects unchanged.
			switch(_newQuality){
			case 0:
				if(ge!=null)	ge.enabled=false;
				if(baf!=null)	baf.enabled=false;
				if(ce!=null)	ce.enabled=false;
				break;
			case 1:
				if(ge!=null)	ge.enabled=false;
				if(baf!=null)	baf.enabled=false;
				if(ce!=null)	ce.enabled=false;
				break;
			case 2:
				if(ge!=null)	ge.enabled=true;
				if(baf!=null)	baf.enabled=false;
				if(ce!=null)	ce.enabled=false;
				break;
			case 3:
				if(ge!=null)	ge.enabled=true;
				if(baf!=null)	baf.enabled=true;
				if(ce!=null)	ce.enabled=true;
				break;
			case 4:
				if(ge!=null)	ge.enabled=true;
				if(baf!=null)	baf.enabled=true;
				if(ce!=null)	ce.enabled=true;
				break;
			case 5:
				if(ge!=null)	ge.enabled=false;
				if(baf!=null)	baf.enabled=false;
				if(ce!=null)	ce.enabled=false;
				break;
			}
		}
		myQualityLevel=_newQuality;
		// Checked after the switch, so retro filters override whatever the quality level chose.
		if(GameOptions.Self.retroFiltersOn){
			if(ge!=null)	ge.enabled=false;
			if(baf!=null)	baf.enabled=false;
			if(ce!=null)	ce.enabled=false;
		}
	}

	#region elapsedbased
	void FixedUpdate () {
		elapsed+=Time.fixedDeltaTime;
		// For example, with a timer of 2 and a 0.02 s fixed step, the level is checked again after
		// about 100 steps.
		if(elapsed>GameOptions.Self.timer_QualitySettingsEvaluator){
			int cqs=QualitySettings.GetQualityLevel();
			setPostEffectsViaQuality(cqs);
			myQualityLevel=cqs;
			elapsed=0;
		}
	}
	#endregion
}
