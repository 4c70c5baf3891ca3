/*
 * Holds a 400-pixel horizontal bar at (100, 10) and updates it after its own update.
 */
using UnityEngine;

public class View_TimeLine : Sprite {

	public View_HorizontalBar _timeLine;

	public View_TimeLine(){

		_timeLine = new View_HorizontalBar(400);
		_timeLine.X = 100;
		_timeLine.Y = 10;

		AddChild (_timeLine);
	}

	public override void Update(){
		base.Update ();
		_timeLine.Update ();
	}
}
