/*
 * Draws a minimap as particles of one ParticleSystem. Start fills a fixed array of 500 particle
 * slots, parks them at restPosition and marks them all idle. Callers take a slot with registerMe,
 * place it with moveMe and return it with deregisterME, which parks it again. FixedUpdate
 * recomputes, whenever the camera moves, how the HUD minimap frame maps onto world space and the
 * level-to-minimap scale. LateUpdate writes the whole array back to the particle system every
 * frame.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;

[RequireComponent (typeof(ParticleSystem))]
public class particle_minimap : MonoBehaviour {
	
	float elapsedCam = 0;
	float elapsedPart = 0;
	
	/// <summary>
	/// Fixed slot count that sizes the particle array and both ID lists.
	/// </summary>
	int maxPart = 500;
	
	public GUIText debugText;
	
	public float scaleW;
	public float scaleH = 1f;
	
	public Camera myCam;
	
	public Transform myCamTransform;
	
	ParticleSystem myPS;
	
	ParticleSystem.Particle[] part;
	
	/// <summary>
	/// Slots are taken from the front of idleIDList and returned to its end, so a freed slot is
	/// reused last.
	/// </summary>
	List<int> aliveIDList;
	List<int> idleIDList;
	
	Vector3 camWorldBL;
	Vector3 camWorldTR;

	Vector3 restPosition = new Vector3(-1000, 0, 0);
	float levelWidth;
	float levelHeight;
	
	public int parentBorder = 32;
	
	public bool _____DEBUG_____ = false;
	
	Vector3 HUDTopLeft01MainCamera;
	Vector3 HUDBottomRight01MainCamera;
	
	public float border;
	
	Vector3 HUDBLWorldMyCam;
	Vector3 HUDTRWorldMyCam;
	
	public Vector3 BL;
	public Vector3 TR;
	
	Vector3 HUDTLMyCam;
	Vector3 HUDBRMyCam;
	
	Vector3 oldCamPos;
	Vector3 curCamPos;
	
	float kx;
	float ky;
	
	float hudWidth;
	float hudHeight;
	
	int myID;
	
	float kWidth;
	float kHeight;
	
	public float parentWconsideringBorder;
	public float parentHconsideringBorder;
	
	public float xProp;
	public float yProp;
	
	// Use this for initialization
	void Start () {
		
		myPS = particleSystem;
	
		part = new ParticleSystem.Particle[maxPart];
		// GetParticles fills the array, then every slot is parked and marked idle regardless of
		// what it held.
		myPS.GetParticles(part);
		
		aliveIDList = new List<int>(maxPart);
		idleIDList = new List<int>(maxPart);
		
		for(int i=0;i<part.Length;i++){
			part[i].position = restPosition;
			
			idleIDList.Add(i);
			
		}
		
		myCamTransform = myCam.transform;
		
		border = 32;
		
		levelWidth = JaltatoRetro.LevelView.current.gameArea.width;
		levelHeight = JaltatoRetro.LevelView.current.gameArea.height;
		
		// Inner minimap size is the HUDMiniMap size less parentBorder on each side, e.g. width 256
		// and border 32 give 192, and xProp is 192 over the level width.
		parentWconsideringBorder = JaltatoRetro.HUDMiniMap.w - parentBorder*2;
		parentHconsideringBorder = JaltatoRetro.HUDMiniMap.h - parentBorder*2;
		
		xProp = parentWconsideringBorder/JaltatoRetro.LevelView.current.gameArea.width;
		yProp = parentHconsideringBorder/JaltatoRetro.LevelView.current.gameArea.height;
		
	}
	
	
	/// <summary>
	/// Hands out the oldest idle slot. When none are left it logs and returns -1, which moveMe and
	/// deregisterME ignore.
	/// </summary>
	public int registerMe(int _instanceCounter){
		
		if(idleIDList.Count<1){
			Debug.Log("------OUT OF MINIMAP PARTICLES-----");
			return -1;
		}
		
		int _idle = idleIDList[0];
		
		idleIDList.RemoveAt(0);
		
		aliveIDList.Add(_idle);
		
		return _idle;
		
	}
	
	
	/// <summary>
	/// Negative IDs from a failed registerMe are ignored.
	/// </summary>
	public void deregisterME(int _instanceCounter, int _myID){
		
		if(_myID < 0)
			return;
		
		idleIDList.Add(_myID);
		
		aliveIDList.Remove(_myID);
		
		part[_myID].position = restPosition;
		
	}
	
	/// <summary>
	/// Maps a level position to minimap world space: x divided by kWidth plus the frame's left x,
	/// and z divided by kHeight plus the top z minus half the frame height; y becomes 0. With level
	/// width 2000 and frame width 4, kWidth is 500 and x 1000 lands 2 units right of the left edge.
	/// </summary>
	public void moveMe(int _myID, Vector3 _Pos){
		
		if(part == null || _myID < 0)
			return;
		
		float xx = _Pos.x/kWidth+HUDTLMyCam.x;
		float zz = _Pos.z/kHeight+HUDTLMyCam.z-hudHeight/2f;
		
		
		part[_myID].position = new Vector3(xx,0,zz);
		
	}
	
	public void FixedUpdate(){
		
		elapsedCam += Time.fixedDeltaTime;
		elapsedCam = 0;
		
		// The mapping is recomputed only when the camera position changes; curCamPos starts as the
		// zero vector.
		if(curCamPos != myCamTransform.position){
			
			oldCamPos = curCamPos;
			curCamPos = myCamTransform.position;
			
			camWorldBL = myCam.ViewportToWorldPoint(new Vector3(0,0,myCam.nearClipPlane));
			camWorldTR = myCam.ViewportToWorldPoint(new Vector3(1,1,myCam.nearClipPlane));
			
			// Minimap frame corners in screen pixels, inset by border on each side, then converted
			// to viewport and on to world points at the near clip plane.
			BL = new Vector3(
						JaltatoRetro.HUDMiniMap.frame.x+border,
						JaltatoRetro.HUDMiniMap.frame.y+border,1
			);
			
			TR = new Vector3(
				BL.x+JaltatoRetro.HUDMiniMap.frame.w -border*2,
				BL.y+JaltatoRetro.HUDMiniMap.frame.h -border*2,1
			);
			
					
			HUDTopLeft01MainCamera = 
					myCam.ScreenToViewportPoint(BL);
			
			HUDBottomRight01MainCamera = 
					myCam.ScreenToViewportPoint(TR	);
			
			HUDTLMyCam = myCam.ViewportToWorldPoint(new Vector3(
					HUDTopLeft01MainCamera.x,
					HUDTopLeft01MainCamera.y,
					myCam.nearClipPlane));
				 
			HUDBRMyCam = myCam.ViewportToWorldPoint(new Vector3(
					HUDBottomRight01MainCamera.x,
					HUDBottomRight01MainCamera.y,
					myCam.nearClipPlane));
			
			
			// z is negated on both corners before the frame sizes and scale factors below are
			// taken.
			HUDTLMyCam = new Vector3(HUDTLMyCam.x,HUDTLMyCam.y,-HUDTLMyCam.z);
			HUDBRMyCam = new Vector3(HUDBRMyCam.x,HUDBRMyCam.y,-HUDBRMyCam.z);
			
			kx = (HUDTLMyCam.x - HUDBRMyCam.x)/levelWidth;
			ky = (HUDBRMyCam.z - HUDBRMyCam.z)/levelHeight;
			
			// World extents of the inset frame; the k factors are level units per world unit, and
			// moveMe divides by them.
			hudWidth = HUDBRMyCam.x - HUDTLMyCam.x;
			hudHeight = HUDTLMyCam.z - HUDBRMyCam.z;
			
			//levelWidth:hudWidth=realWidth:particleWidth;
			
			kWidth = levelWidth/hudWidth;
			kHeight = levelHeight/hudHeight;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if(part==null){
			myPS.GetParticles(part);
			return;
		}
		// All maxPart slots are pushed every frame, so moved and parked particles both show up.
		myPS.SetParticles(part, maxPart);
		
	}
}
