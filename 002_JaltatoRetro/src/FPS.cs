/*
 * Counts frames in windows of just over one second and shows the count in gt. Each window restarts
 * at zero, so any overshoot is dropped.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	public GUIText gt;
	float elapsed;
	float fps;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		fps++;
		elapsed+=Time.deltaTime;
		
		if(elapsed>1.0f){
			
			elapsed=0;
			if(gt!=null){
				gt.text=fps.ToString();
			}
			fps=0;
		}
	}
}
