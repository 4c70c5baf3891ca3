/*
 * Per-ship component that mirrors a ship or power-up position onto the HUD minimap and draws
 * target cues on screen. FixedUpdate maps world x and z to minimap pixels, hides the marker
 * outside the game area, builds it on demand, and starts, moves or removes a ping as the pinging
 * flag changes. Plain enemies are drawn as particles in the shared particle_minimap, while other
 * markers get their own GUI image. Update draws an edge arrow for off-screen targets and a name
 * callout for on-screen ones. DestroyIcon releases all of it.
 */
using UnityEngine;
using JaltatoRetro;

public class MiniMapViewerScript : ShipScript {
	protected int tempObjId;
	
	protected static particle_minimap particleMM;
	
	public Vector2[] v = new Vector2[4];
 	public bool visible = true;

	public bool imPowerUp;

	public bool _lastVisible = false;
	
	public int myInstance = 0;

	public int myID = -1;


	private EvilGuiImage 	myIcon;
	private int 			myIconWD2;
	private int 			myIconHD2;
	private bool initialized = false;
	private bool isParticle = false;
 	private bool isFriend = false;

	private EvilGuiPanel 	ping;
	private EvilGuiImage	targetImage;
	private EvilGuiImage	onScreenTarget;
	private EvilGuiLabel	onScreenTargetLabel;

	private string _guiName;
	private string _guiNamePing;
	private string _guiNameTarget;
	private string _guiNameTargetOS;
	private string _guiNameTargetOSLabel;
	protected bool _destroyed = false;

	public Transform myTransform;
	private Vector3 oldPos3D;
	private int HUDMiniMapFrameX;
	private int HUDMiniMapFrameY;
		
	public Vector3 pos3D;

	public int pixelX;
	public int pixelY;

 	private int frames;

	private Vector3 _pingScale = Vector3.one;
	private int pingMaxSize = 48;

	private bool _lastIsTarget = false;
	private bool _lastIsPinging = false;

	private float myAlpha = 1f;
	
	Easing easeTargetHud;
	string[] targetNames;
	int nameIndex;

	protected static int _instanceCounter = 0;
	
	public override void Start () {
		base.Start();

		// The random id keeps each instance's arrow and callout GUI names apart.
		tempObjId = UnityEngine.Random.Range(100000000, 999999999);
			
		myTransform = gameObject.transform;

 		// The particle minimap and the frame origin are cached once here and are not refreshed
 		// afterward.
 		particleMM = HUDMiniMap.miniPart;

		HUDMiniMapFrameX = HUDMiniMap.frame.x;
		HUDMiniMapFrameY = HUDMiniMap.frame.y;
	}

	public override void Update () {

		if(!imPowerUp)
		{
		    drawTargetHud();
		}

	}

	public override void FixedUpdate () {

		if(InGameHUD.current == null)
			return;
		
		// Ships whose definition sets ignore get no marker; power-ups bypass this check.
		if (!imPowerUp && shipView.logic.shipDef.ignore)
			return;
		
		base.Update ();


		oldPos3D = pos3D;
		pos3D = myTransform.position;

		if(imPowerUp)
		{
			// Alpha is sin(10t)+1 clamped to [0,1], so the power-up is fully visible half of each
			// roughly 0.63 s cycle and fades out and back in over the other half.
			myAlpha = Mathf.Clamp(Mathf.Sin((Time.time * 10f)) + 1f, 0f, 1f);
			// X = border + x*xProp, and Y = half the inner height + border - z*yProp, so world z 0
			// lands mid-map and larger z gives a smaller Y. For example, border 4, xProp 0.5 and x
			// 100 give pixel X 54.
			pixelX = (int)(particleMM.parentBorder + (pos3D.x * particleMM.xProp));
			pixelY = (int)((particleMM.parentHconsideringBorder /  2) + particleMM.parentBorder + (-pos3D.z * particleMM.yProp));
			
			if(!initialized)
				SetupMyIcon();
			
			UpdateIconPosition();
			
			return;
		}



		// A particle that isn't pinging keeps its last pixel values, since particles are moved
		// through moveMe with the world position instead.
		if (!isParticle || shipView.logic.pinging)
		{
				pixelX = (int)(particleMM.parentBorder + (pos3D.x * particleMM.xProp));
				pixelY = (int)((particleMM.parentHconsideringBorder /  2) + particleMM.parentBorder + (-pos3D.z * particleMM.yProp));
		}
		
		if(isParticle)
		{
			pixelX = Mathf.Clamp(pixelX, 0, HUDMiniMap.frame.w);
		}
		
		
		// The game-area test passes world z as the second coordinate. _lastVisible keeps the
		// previous frame's value so the change from visible to hidden can be detected.
		if(shipView == null || shipView.logic == null || !LevelView.current.gameArea.Contains(new Vector3(pos3D.x, pos3D.z, 0)))
		{
			_lastVisible = visible;
			visible = false;
		}
		else
		{
			_lastVisible = visible;
			visible = true;
		}
			if(visible)
			{
				if(_lastIsTarget && (!_shipView.logic.isTarget))
				{
					DestroyIcon();
					_lastIsTarget = false;
				}
				
				// After setup, a particle registers with the shared minimap to get the id that
				// moveMe and deregisterME use.
				if(!initialized)
				{
					SetupMyIcon();
					if(isParticle)
					{
						myID = particleMM.registerMe(myInstance);
					}
				}

				UpdateIconPosition();


				// The ping follows the pinging flag: created when it turns on, re-centred every
				// tick, and destroyed when it turns off.
				if(shipView.logic.pinging)
				{
					if(!_lastIsPinging)
					{
					    SetUpPing(HUDMiniMap.frame.x + pixelX, HUDMiniMap.frame.y + pixelY);
						_lastIsPinging = true;
					}
					UpdatePing(HUDMiniMap.frame.x + pixelX, HUDMiniMap.frame.y + pixelY);
				}
				else
				{
					if(_lastIsPinging)
					{
						DestroyPing();
						_lastIsPinging = false;
					}
				}
			}
			else
			{
				// On leaving the area the marker is removed, except for the player ship, whose
				// marker stays at its last position.
				if(_lastVisible && !(shipView is JaltatoRetro.PlayerViewShip))
				{
					DestroyIcon();
					_lastVisible = false;
				}
			}
	}



	/// <summary>
	/// Default is a small red particle. Power-ups use orange, the player blue and friendlies green,
	/// each as an image. A target switches to the _big texture, pings unless friendly, and becomes
	/// an image. Only images create a GUI element, one level above the frame, and each setup bumps
	/// the shared counter that keeps GUI names unique.
	/// </summary>
	protected void SetupMyIcon()
	{
		if(myIcon == null)
		{
			initialized = true;
			
			_guiName = "miniItem.minimapitem" + _instanceCounter;
			
			myInstance = _instanceCounter;
			
			string icon = "minimap_reddot_small";
			isParticle = true;
			isFriend = false;

			if (imPowerUp)
			{
				icon = "minimap_orangedot_small";
				initialized = true;
				isParticle = false;
			
			}
			else
			{
				if (shipView is JaltatoRetro.PlayerViewShip)
				{
					icon = "minimap_bluedot_small";
					isParticle = false;
				} else if (shipView is JaltatoRetro.FriendlyViewShip)
				{
					icon = "minimap_greendot_small";
					isParticle = false;
					isFriend = true;
				}
				
				if(shipView.logic.isTarget)
				{
					icon = icon.Replace("_small", "_big");
					if(!isFriend)
                        JaltatoRetroAudio.Self.PlayPingSound(Time.time);
					isParticle = false;
				}
			}
			
			if(!isParticle)
			{
				Texture2D guiTexture = ResourcesManager.Self.LoadGUITexture(icon);
				myIcon = EvilGuiImage.create(_guiName , guiTexture, HUDMiniMap.frame.x, HUDMiniMap.frame.y, guiTexture.width, guiTexture.height);
				myIcon.zorder = HUDMiniMap.frame.zorder + 1;
				
				// These hold the full width and height; UpdateIconPosition halves them to centre
				// the icon on its pixel.
				myIconWD2 = myIcon.w;
				myIconHD2 = myIcon.h;
			
			}
			_instanceCounter++;
		}
	}

	protected void UpdateIconPosition()
	{
		if(isParticle)
		{
			particleMM.moveMe(myID, pos3D);
		}
		else
		{
		
			if(myIcon == null || HUDMiniMap.frame == null)
				return;
	
			// Centres the icon, e.g. frame X 10, pixelX 54 and width 8 give x 60.
			myIcon.x = HUDMiniMapFrameX + pixelX - (myIconWD2 / 2);
			myIcon.y = HUDMiniMapFrameY + pixelY - (myIconHD2 / 2);
			
			myIcon.setAlpha(myAlpha);
		}
		
	}
	
	
	/// <summary>
	/// Runs each Update for non-power-ups and acts only while the ship's logic marks it as a
	/// target.
	/// </summary>
	private void drawTargetHud () {
		
		if(shipView == null)
			return;
	
		int size = 32;
		int hSize = size / 2;	
		
		if(shipView.logic.isTarget) {
		    
				if(!shipView.IsOnScreen()) {
						
						   Vector3 position = new Vector3 (Camera.main.transform.position.x, 0, shipView.myTransform.position.z);
					    Vector2 position2D = Camera.main.WorldToScreenPoint (position);
						
					   
						// XReal holds a row: the screen y of a point at the camera's x and the
						// ship's z, flipped to top-down and moved up by half the arrow size. YReal
						// holds the column, the ship's screen x clamped to the screen.
						int XReal = (int)Screen.height - Mathf.RoundToInt(Mathf.Clamp (position2D.y, 0, Screen.height)) - hSize;
			
					    int YReal  = Mathf.RoundToInt(Mathf.Clamp (shipView.pos2D.x, 0, Screen.width));

					    // Nothing is drawn within half an arrow of the top or bottom edge; with a
					    // height of 720, rows of 704 or more, or of 16 or less, return early.
					    if(XReal >= Screen.height - hSize ||XReal <= hSize ) 
					        return;

						// The first off-screen frame only creates the arrow; placement and colour
						// start on the next frame.
						if(targetImage == null) {
							_guiNameTarget = "miniItem.minimaptarget" + tempObjId;
							string texture = "fw_arrow";
							targetImage = EvilGuiImage.create(_guiNameTarget, ResourcesManager.Self.LoadGUITexture(texture), YReal ,XReal , size, size);
						}
						
						else {
							bool onRight = false;
							if(shipView.myTransform.position.x - Camera.main.transform.position.x > 0) 
							    onRight = true;
							bool onTop = false;
							if(shipView.myTransform.position.z - Camera.main.transform.position.z > 0) 
							    onTop = true;
							
							// On the right, the arrow sits one size left of the clamped column, or
							// at Screen.width minus 32 when the column is 0. On the left it is
							// fixed at x 32 with width -32, which flips the image.
							if(onRight) {
							    if(YReal > 0) {
								   YReal -= size;
								   targetImage.w = size;
										
							    }
							    else{
							        YReal = Screen.width - size;
							        targetImage.w = size;
							    }
							}
							
							if(!onRight){
								if(YReal > 0) {
								   YReal = size;
								   targetImage.w = -size;
										
							    }
							    else{
							        YReal = 0 + size;
							        targetImage.w = -size;
							    }
								
							}
							
							targetImage.x = YReal;
							// sin(±32) is a fixed factor of about ±0.55, scaled by |cos(5t)|·120,
							// so left and right arrows bob sideways in opposite directions.
							targetImage.x -= (int)(Mathf.Sin(targetImage.w) * Mathf.Abs(Mathf.Cos(Time.time * 5) * 120));
							targetImage.y = XReal;
							if(shipView is JaltatoRetro.FriendlyViewShip) {
								targetImage.setColor(new Color32 (153, 255,0, 255));
							}
							else {
								targetImage.setColor(new Color32 (255, 0,0, 255));
							}
						}
				}
				else {
				    // Once the target is on screen the arrow is kept but made fully transparent.
				    if(targetImage != null) {
						if(shipView is JaltatoRetro.FriendlyViewShip) {
							targetImage.setColor(new Color32 (153, 255,0, 0));
						}
						else {
							targetImage.setColor(new Color (255, 0,0, 0));
						}
					}	
								
					
					if(onScreenTarget == null) 
					{
						_guiNameTargetOS = "miniItem.minimaptarget_onscreen" + tempObjId;
                        _guiNameTargetOSLabel = "miniItem.minimaptargetLabel_onscreen" + tempObjId;
						onScreenTarget = EvilGuiImage.create(_guiNameTargetOS, ResourcesManager.Self.LoadGUITexture("gray_callout") , Mathf.RoundToInt(shipView.pos2D.x) - 8 ,Screen.height - Mathf.RoundToInt(shipView.pos2D.y) - 54, 128, 64);
						onScreenTarget.setSkin("Callout");
					
						if(targetNames == null) {
						    // Names are split once on '|' and cycled. Each 3-second fade
						    // completes, advances nameIndex modulo the count and loops, so "A|B"
						    // shows A, B, A and so on.
						    targetNames = shipView.logic.targetName.Split('|');
							nameIndex = 0;
						}
						onScreenTargetLabel = EvilGuiLabel.create(_guiNameTargetOSLabel, targetNames[nameIndex],16, 32, onScreenTarget, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
						onScreenTargetLabel.setSkin("CalloutLabel");
					    // Callout and label alpha follow the eased value from 0 to 255 while the
					    // ship is on screen and drop to zero otherwise; friendlies are green,
					    // others red.
					    easeTargetHud = Easing.easeFloat(0f, 1f, 3f, EasingType.OutCubic).setOnEasingProgressFloat((Easing es, float val) => {
				              
							  if(onScreenTarget != null) {
								  if(shipView.IsOnScreen()) {
								      if(shipView is JaltatoRetro.FriendlyViewShip) {
										onScreenTarget.setColor(new Color32 (153, 255, 0, (byte)Mathf.Clamp(Mathf.RoundToInt(255 * val), 0, 255)));
											onScreenTargetLabel.setColor(new Color32 (153, 255, 0,(byte)Mathf.Clamp(Mathf.RoundToInt(255 * val), 0, 255)));
									
								      }
								      else {
								          	onScreenTarget.setColor(new Color32 (255, 0, 0, (byte)Mathf.Clamp(Mathf.RoundToInt(255 * val), 0, 255)));
												onScreenTargetLabel.setColor(new Color32 (255, 0, 0,(byte)Mathf.Clamp(Mathf.RoundToInt(255 * val), 0, 255)));
						
								      }
								  }
								  else {
								      if(shipView is JaltatoRetro.FriendlyViewShip) {
										     onScreenTarget.setColor(new Color32 (153, 255,0, 0));
											onScreenTargetLabel.setColor(new Color32 (153,255, 0, 0));
							          }
								      else {
								           onScreenTarget.setColor(new Color32 (255, 0, 0, 0));
											onScreenTargetLabel.setColor(new Color32 (255,0, 0, 0));
								      }
								  }
							  }
							  
							  
						})
						 .setOnEasingComplete(() => {
						     nameIndex++;
							 nameIndex = nameIndex%targetNames.Length;
							 onScreenTargetLabel.setText(targetNames[nameIndex]);
						  })
					   .loopMe(EasingLoopType.Loop)    
						;
					 
					}
					 
					
					
					// The callout follows the ship every frame, 8 pixels left and 54 above its
					// flipped screen position.
					onScreenTarget.x = Mathf.RoundToInt(shipView.pos2D.x) - 8;
					onScreenTarget.y = Screen.height - Mathf.RoundToInt(shipView.pos2D.y) - 54;
					
						
				
											
			}
		    
		}
	}
	
	
	


	/// <summary>
	/// Builds the ping once, centred on the point at its 48-pixel maximum and drawn 200 levels
	/// above the frame, then loops a 1-second ease from 48 down to 16. The handler clears its own
	/// easing once ping is null, which is how DestroyPing stops it.
	/// </summary>
	protected void SetUpPing(int x, int y)
	{
		if(ping == null)
		{
		    
			if(!isFriend)
				JaltatoRetroAudio.Self.PlayPingSound(Time.time);
			
			
			int newX = x - (pingMaxSize / 2);
			int newY = y - (pingMaxSize / 2);

			_guiNamePing = "miniItem.minimapping" + _instanceCounter;
			ping = EvilGuiPanel.create(_guiNamePing, newX, newY, pingMaxSize, pingMaxSize);
			ping.setSkin("PingPanel");
			ping.zorder = HUDMiniMap.frame.zorder + 200;
							
			_instanceCounter++;
			
			float easeTime = 1;
			float delay = 0;
			float inFadeTime = .3f;
			float outFadeTime = .3f;
			
			Easing.easeFloat( pingMaxSize, 16, easeTime, EasingType.InOutQuintic).setDelay(delay).loopMe(EasingLoopType.Loop).onEasingProgressFloat +=  (Easing es, float val) => 
			{
				float newColor = 1;

				if(ping == null)
				{
					es.clear();
					return;
				}
				
				ping.h = ping.w = Mathf.RoundToInt(val);
				// Alpha rises over the first 0.3 s, holds, then falls over the last 0.3 s.
				if (es.elapsed <= inFadeTime)
				{
					newColor = es.elapsed / inFadeTime;
				}
				else if(es.elapsed > inFadeTime && es.elapsed < (es.easeTime - outFadeTime))
				{
					newColor = 1;
				}
				else
				{
					// For example, elapsed 0.85 with easeTime 1 gives 1 - (0.85 - 0.7)/0.3 = 0.5.
					newColor = 1 - ((es.elapsed - (es.easeTime - outFadeTime)) / outFadeTime);
				}
				ping.setColor(new Color(1,1,1,newColor));
				
			};
				
		}
	}
	
	protected void UpdatePing(int _x, int _y)
	{
		if(ping == null)
			return;
		
		// Re-centring uses the current animated size, so the ping shrinks around the marker.
		int newX = _x - (ping.w / 2);
		int newY = _y - (ping.h / 2);
		ping.x = newX;
		ping.y = newY;
		
	}
	
	/// <summary>
	/// Resetting initialized lets the next visible tick rebuild the marker. Each GUI piece is
	/// removed by name from the miniItem group, the callout easing is stopped, and a particle is
	/// deregistered with myID reset to -1. Every step checks its field first, so repeated calls
	/// from Destroy, OnDisable and OnDestroy do nothing extra.
	/// </summary>
	protected void DestroyIcon()
	{
		initialized = false;
		if(myIcon != null)
		{
			EvilGui.instance().destroyGuiComponent("miniItem", myIcon.name);
			myIcon = null;
		}
		
		if(targetImage != null)
		{
			EvilGui.instance().destroyGuiComponent("miniItem", targetImage.name);
			targetImage = null;
		}
		
		if(onScreenTarget != null)
		{
			if(easeTargetHud != null)
				easeTargetHud.clear();
			EvilGui.instance().destroyGuiComponent("miniItem", onScreenTarget.name);
			onScreenTarget = null;
		}
		
		
		if(isParticle)
		{
			particleMM.deregisterME(myInstance, myID);
			myID = -1;
			isParticle = false;	
		}
		
		DestroyPing();
		
	}
	
	protected void DestroyPing()
	{
		if(ping != null)
		{
			EvilGui.instance().destroyGuiComponent("miniItem", ping.name);
			ping = null;

		}
	}
	
	public override void Destroy()
	{
		base.Destroy();
		DestroyIcon();
		_destroyed = true;
	}

	public void OnDestroy()
	{
		DestroyIcon();
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		DestroyIcon();
		_destroyed = true;
	}	

}
