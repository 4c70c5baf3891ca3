/*
 * Drives the main camera during play. Create attaches it to Camera.main, registers it as the
 * "CAMERA" service and as `current`, and adds a CameraUpdaterScript so Update runs every frame.
 * Update returns early when there is no ship, while paused or during the initial pan. While the
 * intro is active, it drifts the camera around the ship. Otherwise it follows the ship from above
 * with smoothed pitch, roll, lead offset, shake and zoom. Finally it projects the camera's
 * horizontal view span onto the HUD minimap as a frame. Many fields are static and shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using JaltatoRetro;
using UnityEngine;
using telvaTro.Services;


namespace JaltatoRetro
{
	public class GameCameraView : ICollidable, IJaltatoRetroView, IService
	{
		/// <summary>
		/// Key used by Create to register the view; the previous entry is removed first, so a new
		/// camera replaces the old one.
		/// </summary>
		public static string SERVICE_NAME = "CAMERA";
		
		protected const float DEFAULT_SCROLL_SPEED = 10f;
		
		public static GameCameraView current;
		
		/// <summary>
		/// Shake jitter per axis is Random(-shakeScale, shakeScale) * shakeForce; shakeForce builds
		/// while extra speed is on and decays to 0.
		/// </summary>
		public static float shakeScale = .2f;
		public static float shakeForce = 0;



		
		protected Camera _camera;
		protected PlayerViewShip _targetPlayerShip;

        /// <summary>
        /// Euler angles written to the camera every follow frame; (90, 0, 0) looks straight down.
        /// </summary>
        public Vector3 currentRotAngle;

        public Vector3 cameraStartPos;
        public Vector3 cameraStartAngle;

        public Vector3 introCamPos;

        public Vector3 vv;

        public Vector3 vvang;
        public Vector3 introCamRot;

        public Vector3 cazzo;

        /// <summary>
        /// While true, Update only parks the minimap frame (width 0) and moves nothing.
        /// </summary>
        public static bool cameraInitialPan;



        public Vector3 cazza;

        protected float _lastScrollSpeed = DEFAULT_SCROLL_SPEED;
        /// <summary>
        /// x is the current zoom; it raises the camera by x * ZOOM_MULTIPLIER above the follow
        /// height.
        /// </summary>
        private Vector2 _zoomValue = Vector2.zero;
        public float ZOOM_MULTIPLIER = 10;
		public float _lastZoom;

        private Vector3 _ssvelocity = Vector3.one;

        #region ICollidable implementation
        protected string _collisionTag = "Camera";
        /// <summary>
        /// Set by SetZoom: x is the target zoom, y the duration in seconds, also used as the
        /// SmoothDamp time.
        /// </summary>
        protected Vector2 _zoomTarget =  Vector2.zero;
        #endregion

        protected EvilGuiPanel _frame;
				
		public GameCameraView ()
		{
			Initialize();
		}
		
		#region accessors
		public Camera camera {
		  get { return _camera; }
		  set { _camera = value; }
		}
		
		public PlayerViewShip targetPlayerShip {
		  get {return _targetPlayerShip;}
		  set {_targetPlayerShip = value;}
		}

        public float lastScrollSpeed {
            get { return _lastScrollSpeed; }
        }

        #endregion

        #region ICollidable implementation

        public string collisionTag {
            get { return _collisionTag; }
            set { _collisionTag = value; }
        }

        public void OnCollisionEnter(ICollidable otherCollidable) {

        }

        public void OnCollisionStay(ICollidable otherCollidable) {

        }

        public void OnCollisionExit(ICollidable otherCollidable) {

        }

        public void OnCollisionEnterFriend(ICollidable otherCollisable) {

        }

        public void OnCollisionStayFriend(ICollidable otherCollidable) {

        }

        #endregion
		
		/// <summary>
		/// Initialize this instance and the application services.
		/// MOST IMPORTANT HANDLER on game logic
		/// </summary>
		public virtual void Initialize () {
			// Minimap frame panel that Update repositions and resizes every follow frame to show
			// the visible span.
			_frame = EvilGuiPanel.create("minimap.minimapcameraframe", 0, 0, 128, 128);
			_frame.setSkin("MinimapCamera");
			_frame.zorder += 150;
			_lastZoom = -9999f;

            cameraInitialPan = false;
            positioning = false;

            currentRotAngle = new Vector3(90f, 0, 0);

            elapsedInit = 0f;

            // Intro drift: random targets lie within 3 units of the camera and ship, and each move
            // is smoothed over 5 seconds.
            deltaCameraStare = 3f;
            walkTime = 5f;

            neverStareAgain = false;

            if (debug)
            {


                GameObject pollo = GameObject.Find("Pollo");

                if (pollo == null)
                {
                    debugText = EvilGuiLabel.create("Pollo", "CIAO", 10, 300);
                }
                else
                {
                    debugText = pollo.GetComponent<EvilGuiLabel>();
                }
            }
		}
		
		/// <summary>
		/// Creates the level GameObject.
		/// </summary>
		public static GameCameraView Create (PlayerViewShip targetPlayerShip)
		{
			GameCameraView gameMainCamera = new GameCameraView();
			gameMainCamera.camera = Camera.main;
			gameMainCamera.targetPlayerShip = targetPlayerShip;
			
			// The camera's "Collider" child gets a ColliderScript whose collidable is this view;
			// the collision handlers here do nothing.
			Camera.main.transform.FindChild("Collider").gameObject.AddComponent<ColliderScript>().collidable = gameMainCamera;
			
			ApplicationManager.Services.Remove(SERVICE_NAME);
			ApplicationManager.Services.Add(SERVICE_NAME, gameMainCamera);
			
			current = gameMainCamera;
			
			
			//updater helps performance by updating directly the camera Update, framewise, avoiding some mayham
			gameMainCamera.camera.gameObject.AddComponent<CameraUpdaterScript>().cameraView = gameMainCamera;
			
			return gameMainCamera;
		}

        Vector3 currentPos;
        Vector3 currentV;
        Vector3 newpos;
        Vector3 newlook;

        Vector3 oldlook;
        Vector3 currentLook;
        Vector3 vlook;

        Vector3 vstare;

        public float startAfter = 0;
        float elapsed;

        float elapsedInit;

        public float deltaCameraStare;

        public float kUp;

        bool positioning;

        public float walkTime;

        float newUp;
        float oldUp;

        float correctUp;

        float vUp;

        float currentUp;

        public Transform lookatObject;

        private static float delta;
        private float pausaFrames;

        private bool debug = false;

        private static EvilGuiLabel debugText;
		
        public static ShipIntroPathScriptController spsc;
        private static bool spscFound = false;
        private static bool spscUsed = false;

        private static bool curCameraStare;
        private static bool oldCameraStare;
        private static bool cameraStareSwitchToOn;
        private static bool cameraStareSwitchToOff;

        private static bool neverStareAgain;

        public static bool pause = false;

        #region Easing parameters
        private float _zoomTime = 0;
        float speedTT = 0;

        /// <summary>
        /// Intro mode. When no move is in progress, it picks a random camera destination near the
        /// current position and a look point near the ship. The destination's z lies 3 units behind
        /// to deltaCameraStare − 3 ahead, so with 3 it is 0 to 3 back. It then eases toward the
        /// destination over walkTime while always looking straight at the ship. It picks a new
        /// destination once within 1 unit.
        /// </summary>
        void cameraStareAtPlayer(Vector3 _camPos)
        {
            elapsed = elapsed + (Time.deltaTime * 1);
            if (positioning == false)
            {
                newpos = new Vector3(
                    UnityEngine.Random.Range(_camPos.x - deltaCameraStare, _camPos.x + deltaCameraStare),
                    UnityEngine.Random.Range(_camPos.y - deltaCameraStare, _camPos.y + deltaCameraStare),
                    UnityEngine.Random.Range(_camPos.z - 3f, _camPos.z - 3f + deltaCameraStare));

                Vector3 shipPos = lookatObject.position;

                oldlook = newlook;

                newlook = new Vector3(
                    UnityEngine.Random.Range(shipPos.x - deltaCameraStare, shipPos.x + deltaCameraStare),
                    UnityEngine.Random.Range(shipPos.y - deltaCameraStare, shipPos.y + deltaCameraStare),
                    UnityEngine.Random.Range(shipPos.z - deltaCameraStare, shipPos.z + deltaCameraStare)
                    );
                oldUp = newUp;

                newUp = correctUp + UnityEngine.Random.Range(-kUp, kUp);

                positioning = true;
            }

            if (positioning)
            {
                Camera.mainCamera.transform.position = Vector3.SmoothDamp(Camera.mainCamera.transform.position, newpos, ref currentV, walkTime);
                currentLook = Vector3.SmoothDamp(currentLook, newlook, ref vlook, walkTime / 2);
                currentUp = Mathf.SmoothDamp(currentUp, newUp, ref vUp, walkTime);
                // Only this LookAt aims the camera; the smoothed currentLook and currentUp are
                // computed but not applied here.
                Camera.mainCamera.transform.LookAt(lookatObject, Vector3.up);
            }

            if (Vector3.Distance(Camera.mainCamera.transform.position, newpos) < 1)
            {
                positioning = false;
            }
        }
        #endregion

        public virtual void Update()
        {
            if (debug)
            {
                debugText.setText("CameraInitialPan: "+cameraInitialPan.ToString()+"\nCameraStare: "+curCameraStare.ToString()+ "\nIntroview ACTIVE: "+ JaltatoRetro.IntroView.active.ToString()+"\nPause game: "+pause.ToString());
            }



            // Order matters: no ship, pause, initial pan and intro mode each return before the
            // follow logic runs.
            if (_targetPlayerShip.shipGameObject == null) return;
            
            if (pause) return;

            Camera c = Camera.main;
            Vector3 camPos = Camera.main.transform.position;

            int camw = (int)HUDMiniMap.w - 64;
            float size = LevelView.current.gameArea.width;
            
            
            if (cameraInitialPan)
            {
                int camFrameOffsX = camw / 2;
                _frame.x = HUDMiniMap.frame.x + camFrameOffsX;
                _frame.w = 0;
                return;
            }
            
            // Once the intro ends, neverStareAgain latches, so intro drift cannot resume even if
            // IntroView becomes active again.
            if (!IntroView.active)
            {
                curCameraStare = false;
                cameraInitialPan = false;
                neverStareAgain = true;
            }

            if (IntroView.active && !neverStareAgain)
            {
                lookatObject = _targetPlayerShip.shipGameObject.transform;

                if (lookatObject != null)
                {
                    cameraStareAtPlayer(camPos);
                    curCameraStare = true;
                }
                return;
            }

            _zoomValue.x = Mathf.SmoothDamp(_zoomValue.x, _zoomTarget.x, ref zoomV, _zoomTarget.y);

            // Viewport edge points 200 units ahead; rays from the camera through them are
            // intersected with the ground plane y = 0.
            float depth = 200f;
            Vector3 cameraTargetOffset = new Vector3(0, 80f, 0);

            //PIANO MAX ALTO
            Vector3 cameraFrustumUp = c.ViewportToWorldPoint(new Vector3(0.5f,0f, depth));  
			Vector3 cameraFrustumDown = c.ViewportToWorldPoint(new Vector3(0.5f, 1f, depth));
			
			Vector3 cameraFrustumRight = c.ViewportToWorldPoint(new Vector3(0f, 0.5f, depth));  
			Vector3 cameraFrustumLeft = c.ViewportToWorldPoint(new Vector3(1f, 0.5f, depth));

            Vector3 theFrustrumLeft = intersectPlane(camPos, cameraFrustumRight, Vector3.zero, Vector3.up);
            Vector3 theFrustrumRight = intersectPlane(camPos, cameraFrustumLeft, Vector3.zero, Vector3.up);
			
            // theFrustrumUp uses the viewport top (y = 1) and theFrustrumDown the bottom (y = 0),
            // so they give the ground z seen at the top and bottom of the screen.
            Vector3 theFrustrumUp = intersectPlane(camPos, cameraFrustumDown, Vector3.zero, Vector3.up);
            Vector3 theFrustrumDown = intersectPlane(camPos, cameraFrustumUp, Vector3.zero, Vector3.up);
			
			// "Left" is the viewport's right edge (x = 1) and "Right" its left edge, so this is
			// the visible width at depth 200.
			float cameraFrustumHorizontalWidth =cameraFrustumLeft.x - cameraFrustumRight.x;
			float halfOfHalfCameraFrustumWidth = cameraFrustumHorizontalWidth / 2;
			float cameraFrustumAvgDepth = camPos.y;
			
			Transform playerShip = _targetPlayerShip.shipGameObject.transform;
			
			// Ship position in screen space
			Vector2 shipOnScreen = (Vector2)c.WorldToViewportPoint(_targetPlayerShip.shipGameObject.transform.position);
			
			Vector3 shipina = playerShip.position;
			Vector2 shiporto = (Vector2)(c.WorldToViewportPoint(shipina) * 2f); 
			shiporto -= Vector2.one ;
			
			currentShipPos = shipina;
			// Ship x speed in units per second from the previous frame's position; the first frame
			// measures from the origin.
			shipSpeedX = (currentShipPos.x - oldShipPos.x)/Time.deltaTime;
			
			oldShipPos = currentShipPos;
			
			// The playfield's z limits are ±half of gameArea.height.
			float left_wall = - LevelView.current.gameArea.height / 2;
			float right_wall = LevelView.current.gameArea.height /2;

            Vector3 rightBorderOverLeftBorder = Vector3.zero;

            if (currentRotAngle.y <= 0f)
            {
                // Base pitch target is 90 degrees; the yaw target is 0 when current yaw is at or
                // below 0, otherwise 360.
                rightBorderOverLeftBorder = new Vector3(90f, 0, 0);
            }
            else
            {
                rightBorderOverLeftBorder = new Vector3(90f, 360f, 0);
            }

            // Negative when the ground seen at the bottom of the screen reaches past the lower
            // wall, capped at -200; e.g. height 400, seen z -230 gives -30.
            float rightBorder = theFrustrumDown.z - left_wall;
			rightBorder = Mathf.Clamp(rightBorder,-200,0);
			
			float leftBorder = right_wall - theFrustrumUp.z;
			leftBorder = Mathf.Clamp(leftBorder,-200,0);
			
			float focusDisplacementVal = rightBorder - leftBorder;

            // Ship z as a fraction of the half-height: ±1 at the walls, 0 at the centre.
            float forseeFull = (_targetPlayerShip.shipGameObject.transform.position.z / (LevelView.current.gameArea.height / 2));
            float forseeMinus = (-_targetPlayerShip.shipGameObject.transform.position.z / (LevelView.current.gameArea.height / 2));

            if (_targetPlayerShip.shipGameObject.transform.position.z < 0)
            {
                // e.g. ship z -100 with half-height 200 gives 0.5; with rightBorder -30 the pitch
                // target drops by 75 to 15 degrees.
                rightBorderOverLeftBorder.x += (rightBorder * 5) * forseeMinus;
            }
            else if (_targetPlayerShip.shipGameObject.transform.position.z > 0)
            {
                // leftBorder is 0 or negative, so past the upper wall the pitch target rises above
                // 90 in proportion to the ship's z.
                rightBorderOverLeftBorder.x -= (leftBorder * 5) * forseeFull;
            }
            
            currentRotAngle.x = Mathf.SmoothDamp(currentRotAngle.x, rightBorderOverLeftBorder.x, ref vrotx, 0.5f);
            currentRotAngle.y = Mathf.SmoothDamp(currentRotAngle.y, rightBorderOverLeftBorder.y, ref vroty, 0.5f);
            currentRotAngle.z = Mathf.SmoothDamp(currentRotAngle.z, rightBorderOverLeftBorder.z, ref vrotz, 0.5f);
            // The rotation is set absolutely each frame, replacing the previous frame's roll
            // before the new one is added.
            c.transform.rotation = Quaternion.Euler(currentRotAngle);
			
			// Roll from horizontal speed: speed 20 with direction 1 gives about 0.14, clamped to
			// ±0.25 and eased over 1.5 s.
			float ndark = Mathf.Abs(shipSpeedX)* _targetPlayerShip.horizontalDirection * Mathf.Deg2Rad * 0.4f;
			ndark = Mathf.Clamp(ndark,-0.25f,0.25f);
			currentYAngle = Mathf.SmoothDamp(currentYAngle, ndark, ref YAngleV, 1.5f);
			c.transform.RotateAround(new Vector3(0f,0f,1f),currentYAngle);
			
			// Lead offsets: with width 280, edgeLeft is 40 and edgeRight 17.5.
			float edgeLeft = cameraFrustumHorizontalWidth/7;
			float edgeRight = halfOfHalfCameraFrustumWidth/8;
			
			offsetXPos = 0f;
			
			float speedX = _targetPlayerShip.horizontalSpeed;
			// Moving with its facing direction uses the larger lead; against it, the smaller one.
			// Speeds within ±0.1 give no lead.
			if (_targetPlayerShip.horizontalSpeed > 0.1f)
			{
				if (_targetPlayerShip.horizontalDirection > 0)
				{
					offsetXPos = edgeLeft;
				}
				else
				{
					offsetXPos = edgeRight;
				}

			}
			else if (_targetPlayerShip.horizontalSpeed < -0.1f)
			{
				if (_targetPlayerShip.horizontalDirection < 0)
				{
					offsetXPos = -edgeLeft;
				}
				else
				{
					offsetXPos = -(edgeRight);
				}
			}
			
			desiredOff = offsetXPos;
			// Smoothing time 0.01 s makes the lead follow almost at once.
			currentOff = Mathf.SmoothDamp(currentOff, desiredOff, ref vOff, .01f);
			
			if (_targetPlayerShip.extraSpeedOn) {
				// Shake grows with x speed while extra speed is on; at 0.20 s smoothing it dies
				// out quickly once boost ends.
				shakeForce += shipSpeedX / 30 * Time.deltaTime;
			}
			
            shakeForce = Mathf.SmoothDamp(shakeForce, 0, ref currShakeV, 0.20f);
			
			// Follow target is 80 units above the ship plus the zoom lift; e.g. zoom 2 with
			// multiplier 10 gives 100 units.
			Vector3 desiredPosition = shipina + cameraTargetOffset + new Vector3(0, _zoomValue.x * ZOOM_MULTIPLIER);
            // The position is eased over 0.75 s; the lead offset (divided by 200) and the shake
            // are added after easing, so the next frame starts from the displaced position.
            c.transform.position = Vector3.SmoothDamp (camPos, desiredPosition, ref vCamPos, 0.75f) + new Vector3(currentOff / 200,0,0) 
				+ new Vector3 ( UnityEngine.Random.Range( -shakeScale, shakeScale ) * shakeForce, UnityEngine.Random.Range( -shakeScale, shakeScale ) * shakeForce, UnityEngine.Random.Range( -shakeScale, shakeScale ) * shakeForce );
			
            // Only runs after SetZoom with a positive duration; t grows with elapsed zoom time, so
            // the approach speeds up.
            if (_zoomTarget.y > 0)
            {
                _zoomValue = Vector2.Lerp(_zoomValue, _zoomTarget, (_zoomTime / _zoomTarget.y) * Time.deltaTime);
                _zoomTime += Time.deltaTime;
            }


            Vector3 leftFrustum = c.ViewportToWorldPoint(new Vector3(0, 0.5f, depth));
            Vector3 rightFrustum = c.ViewportToWorldPoint(new Vector3(1f, 0.5f, depth));			
			
            float fl1 = leftFrustum.x;
            float fl2 = rightFrustum.x;

            int minimapRangeMinOffset = 22;

            // Scale from world x to minimap pixels over the minimap width minus 64 px of margin.
            float scaleMinimap = (HUDMiniMap.w - 32 - 32) / size;

            float toMap = ((fl2 - fl1) / 2 + fl1) * scaleMinimap + HUDMiniMap.frame.x + 32;

            // Visible span in minimap pixels, minus 32; Clamp with min 22 keeps the frame at least
            // 22 px wide.
            int worldFrustumSize = Mathf.RoundToInt((fl2 - fl1) * scaleMinimap) - 32;

            int toMap2 = Mathf.Clamp(worldFrustumSize, minimapRangeMinOffset, worldFrustumSize);

            // Centres the frame on the camera's mapped centre x.
            _frame.x = Mathf.RoundToInt(toMap - (toMap2 / 2f));

            _frame.y = 22 + 4;

            _frame.h = HUDMiniMap.frame.h - 52;

            _frame.w = toMap2;

            _lastZoom = _zoomValue.x;
			
			
			
		}

        public void Destroy()
        {
        }

        /// <summary>
        /// Values arrive as strings; float.Parse follows the current culture and throws on text
        /// that is not a number. Resetting _zoomTime restarts the zoom ramp.
        /// </summary>
        public void SetZoom(string val, string time)
        {
            _zoomTarget = new Vector2(float.Parse(val), float.Parse(time));
            _zoomTime = 0;
        }

        Vector3 vCamPos;
        float currentYAngle;
        float YAngleV;

        #region  rotation of camera --> FOUND on  http://wiki.unity3d.com/index.php?title=3d_Math_functions#Line_intersection_with_plane
        /// <summary>
        /// Intersects the line through lp1 and lp2 with the plane through p1 with the given normal.
        /// It returns Vector3.zero when the line is nearly parallel (|dot| ≤ 1e-6). fac is not
        /// limited, so the point may lie behind lp1. Example: line from (0,100,0) to (10,50,0)
        /// meets y = 0 at fac 2, giving (20,0,0).
        /// </summary>
        Vector3 intersectPlane( Vector3 lp1, Vector3 lp2, Vector3 p1, Vector3 normal) {

            Vector3 u = lp2 - lp1;
            float dot = Vector3.Dot( normal ,u );
 
 
            if( Mathf.Abs(dot) > 0.000001f ) {
 
                Vector3 w = lp1 - p1;
 
                float fac = -Vector3.Dot( normal, w ) / dot;
 
                u = u * fac;
                return lp1 + u;
            }
            return Vector3.zero;
        }
        float currentOff;

        float desiredOff;
        float vOff;

        float shipSpeedX;

        Vector3 currentShipPos;
        Vector3 oldShipPos;
        float offsetXPos;
        private float vrotx;
        private float vroty;
        private float vrotz;

        private float currShakeV;
        private float bascSpeed;
        private float currentBascula;
        private float zoomV;
        #endregion
    }
}
