using UnityEngine;


//standard button with an index and no roll over effect
public class ShuffleButtonScript : StandardButtonScript{
	
	public int index=1;

	public ShuffleButtonScript() {
	}
	
	public override void Start () {
		base.Start();
	}

	
	public override void OnRollOver(){
	}
	
	public override void OnRollOut(){
	}
}
