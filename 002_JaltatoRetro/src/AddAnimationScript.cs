/*
 * Plays the animation named by the "animationName" parameter, or "idle" when it is absent, on
 * start.
 */
using UnityEngine;

using JaltatoRetro;

public class AddAnimationScript : InOutScript
{
	const string ANIMATION_NAME = "animationName";
	
	public override void Start()
	{
		base.Start ();
		
		string animName = this.GetParam(ANIMATION_NAME, "idle");
		
		gameObject.animation.Play(animName);
	}
	
	public override void Update()
	{
		
	}
}
