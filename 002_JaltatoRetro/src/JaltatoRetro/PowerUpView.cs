/*
 * Scene side of a power-up: CreateFromLogic only attaches the logic and subscribes to its
 * destruction, and Initialize must be called to spawn the model and start the process. Each update
 * the power-up drifts toward a nearby player ship, carries its spawn effect along, and, when the
 * power-up has a duration, spawns an explosion and destroys its logic once that time has passed.
 * When the logic reports destruction, the view stops its own process.
 */
using System;
using UnityEngine;

namespace JaltatoRetro {
    public class PowerUpView : ICollidable,IJaltatoRetroView,telvaTro.Processes.IProcess {
        protected PowerUpLogic _logic;
        public GameObject _powerUpGO = null;

        public GameObject spawnGo = null;
        protected float _timeLife;
        protected String _collisionTag="PowerUp";

        public PowerUpView() {

        }

        public static PowerUpView CreateFromLogic(PowerUpLogic poweruplogic) {
            return new PowerUpView() { logic = poweruplogic };
        }
		
		public bool ignorePause{
			get{
                return false;
			}			
		}
		
        /// <summary>
        /// The OnDestroy subscription is added on every set.
        /// </summary>
        public PowerUpLogic logic { get { return _logic; } set { _logic = value; _logic.OnDestroy += hLogicDestroyed; } }
        
        #region ICollidable implementation
        public String collisionTag { get { return _collisionTag ; } set { _collisionTag = value; } }
        
        public void OnCollisionEnter( ICollidable otherCollidable) {
		}
		
        public void OnCollisionStay( ICollidable otherCollidable) {
		}
        public void OnCollisionExit( ICollidable otherCollidable) {
		}
		
        public void OnCollisionStayFriend( ICollidable otherCollidable) {
		}
        public void OnCollisionEnterFriend( ICollidable otherCollidable) {
		} 
		
		#endregion

        public void Initialize() {
            spawnGo = null;

            String projectileModelPath = logic.def.prefabName;

            _powerUpGO = ResourcesManager.Self.LoadViewPowerUpPreafab(projectileModelPath);
            // Spawns 10 units to the right of the camera's x position, at y and z equal to 0.
            _powerUpGO.transform.position = new Vector3(UnityEngine.Camera.main.transform.position.x + 10, 0, 0);

            ColliderScript colliderScript = _powerUpGO.AddComponent<ColliderScript>() as ColliderScript;
            // Links the scene collider back to this view, so collisions are reported as this
            // collidable with the "PowerUp" tag.
            colliderScript.collidable = this;

            if(!String.IsNullOrEmpty( logic.def.SpawnGfx )) {
                spawnGo = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(logic.def.SpawnGfx);

                if(spawnGo != null) {
                    spawnGo.transform.position = _powerUpGO.transform.position;
                }
            }

            // Started only after _powerUpGO exists, because Update uses it without a null check.
            ApplicationManager.Run(this);
        }


        public void Update() {

            if(PlayerViewShip.current == null || PlayerViewShip.current.shipGameObject == null) {
                return;
            }

            //follow player to help capture by the time
            Vector3 gap = _powerUpGO.transform.position - PlayerViewShip.current.shipGameObject.transform.position;
            // Drift factor 0.6 × deltaTime: at 60 fps the power-up covers 1% of the gap each
            // frame, and only while it is within followDistance.
            if(gap.magnitude < logic.def.followDistance) {
                _powerUpGO.transform.position = Vector3.Lerp(_powerUpGO.transform.position, PlayerViewShip.current.shipGameObject.transform.position, 0.6f * Time.deltaTime);
            }

            if(spawnGo != null) {
                spawnGo.transform.position = _powerUpGO.transform.position;
            }

            if(logic.def.hasDuration) {
                _timeLife += Time.deltaTime;
                if(_timeLife > logic.def.Duration) {
                    GameObject explosion = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(logic.def.ExplosionGfx);
                    if(explosion != null) {
                        explosion.transform.position = _powerUpGO.transform.position;
                    }
                    // Removal goes through the logic: its OnDestroy reaches hLogicDestroyed, which
                    // stops this process.
                    _logic.Destroy();
                }
            }
        }

        public void hLogicDestroyed() {
            ApplicationManager.Stop(this);
        }

        public void Destroy() {
            UnityEngine.Object.Destroy(_powerUpGO);
        }

    }
}
