/*
 * Makes the main camera follow the player ship, and registers it both as the "CAMERA" service and
 * in the static current. Create binds Camera.main, points the camera's "Collider" child at this
 * object for collision callbacks, which are all empty here, and replaces any earlier service
 * entry. On each Update the camera eases toward a position worked out from the ship's position,
 * its viewport offset, its mover speed and the zoom, takes a tilt that changes over time, and
 * decays the static shake. The string setters parse the scroll speed and the zoom target. Update
 * uses the zoom, while the scroll speeds are only stored and exposed.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class GameCameraViewSelveza : ICollidable , IJaltatoRetroView, telvaTro.Services.IService
    {

        public static string SERVICE_NAME = "CAMERA";

        public static GameCameraViewSelveza current;

        protected Camera _camera;
        protected PlayerViewShip _targetPlayerShip;
        protected const float DEFAULT_SCROLL_SPEED = 10;
        protected float _scrollSpeed = DEFAULT_SCROLL_SPEED;

        protected float _hShiftSpeed;
        /// <summary>
        /// Holds the value from the last SetScrollSpeed call. SetTempScrollSpeed changes only
        /// _scrollSpeed, so this still holds the permanent speed.
        /// </summary>
        protected float _lastScrollSpeed = DEFAULT_SCROLL_SPEED;
        protected int _lastDir = 1;
        public float overspeed;

        /// <summary>
        /// x is added to the camera height in Update. y is interpolated toward the zoom time but
        /// plays no part in positioning.
        /// </summary>
        public Vector2 _zoomValue = Vector2.zero;
        protected Vector2 _zoomTarget = Vector2.zero;
        public float _zoomTime = 0;

        protected string _collisionTag = "Camera";

        public static GameCameraViewSelveza Create(PlayerViewShip targetPlayerShip)
        {
            GameCameraViewSelveza newCam = new GameCameraViewSelveza();
            newCam.camera = Camera.main;
            newCam.targetPlayerShip = targetPlayerShip;

            Camera.main.transform.FindChild("Collider").gameObject.AddComponent<ColliderScript>().collidable = newCam;
            // Removing first lets a later Create replace the earlier camera's registration under
            // the same name.
            ApplicationManager.Services.Remove(SERVICE_NAME);
            ApplicationManager.Services.Add(SERVICE_NAME, newCam);
            current = newCam;
            
            return newCam;
        }

        public Camera camera
        {
            get { return _camera; }
            set { _camera = value; }
        }
        public PlayerViewShip targetPlayerShip
        {
            get { return _targetPlayerShip; }
            set { _targetPlayerShip = value; }
        }
        public float scrollSpeed
        {
            get { return _scrollSpeed; }
        }
        public float lastScrollSpeed
        {
            get { return _lastScrollSpeed; }
        }

        private static float CAMERA_SPEED_TO_TARGET = 0.3f;
        private static float CAMERA_HORIZONTAL_OFFSET_BY_SPEED = 50.0f;
        public static float shakeForce = 0.0f;
        public virtual void Initialize()
        {

        }

        public virtual void Update()
        {

            if (JaltatoRetroGame.current.paused)
            {
                return;
            }

            if (_targetPlayerShip.shipGameObject == null)
            {
                return;
            }
            Vector3 sPos = _targetPlayerShip.shipGameObject.transform.position;
            Vector2 cameraViewPos = Camera.main.WorldToViewportPoint(sPos);
            // Maps the ship's viewport x from 0..1 to -1..1. For example, 0.75 gives 0.5, which
            // raises the desired height by |0.5*3| = 1.5.
            float lateral = (cameraViewPos.x - 0.5f) * 2f;

            float dsFactor = _targetPlayerShip.shipGameObject.transform.position.z / 14;
            // Example: a ship at z 10 with zero speed and zoom gives a target z of 10*1.5+2.5 =
            // 17.5, clamped to -34..41. The integer overload of Random.Range returns -1 or 0, so
            // the shake only moves the target toward lower z.
            Vector3 desiredCamPos = new Vector3(sPos.x + _targetPlayerShip.GetCurrentMover().SpeedVector.x * CAMERA_HORIZONTAL_OFFSET_BY_SPEED, 55 + Mathf.Abs(lateral * 3) + _zoomValue.x, Mathf.Clamp(sPos.z * 1.5f + 2.5f + Random.Range(-1, 1) * shakeForce, -34, 41));

            // The lerp fraction is 0.3*deltaTime, about 0.005 at 60 fps, so the camera closes a
            // small part of the gap each frame.
            _camera.transform.position = Vector3.Lerp(_camera.transform.position, desiredCamPos, CAMERA_SPEED_TO_TARGET * Time.deltaTime);

            // Halves the shake every frame, for example 8, 4, 2 and so on.
            shakeForce -= shakeForce / 2f;


            _camera.transform.rotation = Quaternion.Euler(90 + _targetPlayerShip.shipGameObject.transform.position.z / 2, 0 + ((lateral + 1) * Mathf.Cos(Time.time) + 0.25f) * 1f - dsFactor, 0 - ((lateral + 1) * Mathf.Sin(Time.time) + 0.25f) * 0.5f + dsFactor);


            // A zoom time of zero or less leaves the zoom unchanged. The lerp fraction grows with
            // _zoomTime, so the approach speeds up the longer it runs.
            if (_zoomTarget.y > 0)
            {
                _zoomValue = Vector2.Lerp(_zoomValue, _zoomTarget, (_zoomTime / _zoomTarget.y) * Time.deltaTime);
                _zoomTime += Time.deltaTime;
            }
        }

        public void Destroy()
        {

        }


        #region ICollidable 

        public string collisionTag
        {
            get{ return _collisionTag; }
            set{ _collisionTag = value; }
        }

        public void OnCollisionEnter(ICollidable otherCollidable) { }
        public void OnCollisionStay(ICollidable otherCollidable) { }
        public void OnCollisionExit(ICollidable otherCollidable) { }

        public void OnCollisionEnterFriend(ICollidable otherCollisable) { }
        public void OnCollisionStayFriend(ICollidable otherCollidable) { }

        #endregion


        #region IXMLNodeListener
        public void SetScrollSpeed(string val)
        {
            float v = float.Parse(val);
            _scrollSpeed = v;
            _lastScrollSpeed = v;
        }
        public void SetTempScrollSpeed(string val)
        {
            float v = float.Parse(val);
            _scrollSpeed = v;

        }

        public void SetZoom(string val, string time)
        {
            // Negative values are scaled by 30 and positive ones by 100, so "-0.5" becomes -15 and
            // "0.2" becomes 20. float.Parse throws on text it cannot parse.
            float val1 = float.Parse(val);
            if (val1 < 0)
            {
                val1 *= 30;
            }
            else
            {
                val1 *= 100;
            }

            _zoomTarget = new Vector2(val1, float.Parse(time));
            _zoomTime = 0;
        }
        #endregion
        
    
    }
}
