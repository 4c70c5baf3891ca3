/*
 * Shows a centered message that fades and grows in over half a second, holds for time_ seconds,
 * fades out over one second and is then removed.
 */
using UnityEngine;

public class InGameMessageScript : MonoBehaviour
{
	protected static int instanceCount;
	protected static int activeInstanceCount;
	
	public static void Create(string message,float size_,float time_)
	{
		// Each live message offsets the next by 64, so the third concurrent one sits at y 128;
		// instanceCount only grows, keeping names unique.
		EvilGuiLabel label = EvilGuiLabel.create("LGui.InGameMessage"+instanceCount,message,0,activeInstanceCount*64,null,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
		label.setSkin("DrawMessage");
		
		label.gameObject.AddComponent<InGameMessageScript>();
		
		Easing.easeFloat(0f,1f,.5f,EasingType.InOutCubic).setOnEasingProgressFloat(
			(Easing es, float val) => {
				if(label!=null){
					label.setColor( new Color(1f,1f,1f,val) );
					label.setFontSize( (int)(val*size_));
				}
		});
							
		
		Easing.easeFloat(0f,1f,time_,EasingType.Linear).setOnEasingComplete( () =>
		{							
			Easing.easeFloat(0f,1f,1f,EasingType.Linear).setOnEasingProgressFloat(
				(Easing es, float val) => {
					if(label!=null){
						label.setColor(new Color(1f,1f,1f,1-val));
					}
				}).setOnEasingComplete( () =>
				{
	
					if(label!=null) 
						EvilGui.instance().destroyGuiComponent("LGui",label.name);					
			
					activeInstanceCount--;	
				});					
		});
		
		instanceCount++;
		activeInstanceCount++;
	}
}
