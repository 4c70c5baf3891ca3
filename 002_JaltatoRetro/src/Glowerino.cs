/*
 * Pulses the _GlowIntensity shader float on every material of this object's renderer, and removes
 * itself on mobile.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Glowerino : MonoBehaviour{
	public float speed;
	public float maxIntensity;
	public float addOffset01;
	private List<Material> myMaterials;
	private float counter;
	private float myVal;
	private Renderer myRenderer;
	void Start(){
		if(MobileDetailController.instance().isMobile){
			GameObject.Destroy(this);
			return;
		}
		// A random starting phase keeps several glowing objects from pulsing in step.
		counter=UnityEngine.Random.Range(0,359);
		myMaterials=new List<Material>();
		foreach(Material m in base.renderer.materials){
			myMaterials.Add(m);
		}
		myRenderer=transform.GetComponentInChildren<Renderer>();
	}

	void Update(){
		if(MobileDetailController.instance().isMobile)return;
		// The work is skipped while the child renderer is off screen.
		if(!myRenderer.isVisible)return;
		myVal=BelnoTec.instance.Math_Sin360(counter);
		// The sine value is averaged with addOffset01 and then scaled by maxIntensity.
		myVal=(myVal+addOffset01)/2;
		float v=myVal*maxIntensity;
		for(int i=0;i<myMaterials.Count;i++)
			myMaterials[i].SetFloat("_GlowIntensity",v);
		counter+=speed*Time.deltaTime;
		// The counter is wrapped to keep the angle within one turn.
		if(counter>360)counter-=360;
	}
}
