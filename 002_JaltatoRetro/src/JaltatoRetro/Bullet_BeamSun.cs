using UnityEngine;
using telvaTro.Processes;

namespace JaltatoRetro{
    /// <summary>
    /// Beam Bullet class
    /// </summary>
    public class Bullet_BeamSun : Bullet{
        
        protected GameObject _fxGO;
        protected float _animationTimer = 0;
        /// <summary>
        /// Creates a new bullet
        /// </summary>
        public Bullet_BeamSun()
        :base() {

        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize(){
            // The prefab must exist before base.Initialize creates the collider and reads the
            // scale.
            CreateGameObjects();
            base.Initialize();
        }
        
        /// <summary>
        /// Create all gameobjects for the bullet
        /// </summary>
        protected virtual void CreateGameObjects(){    
            
            CreateGameObjectFromSinglePrefab("BeamSun");            
        }
        /// <summary>
        /// Update bullet for each frame
        /// </summary>
        public override void Update(){
            if(!_active){
                return;
            }
            Move();            
            _animationTimer += Time.deltaTime;
            // Lifespan is forced to 2 s every frame, whatever the def says.
            _lifeSpan = 2;
            base.Update();
        }        
        
        protected float _screenOutBorder = 10;
        /// <summary>
        /// Move the gameobjects of the bullet
        /// </summary>
        protected virtual void Move(){
            if (shooter == null){
                return;
            }
            if (shooter.transform == null){
                return;
            }
            if (shooter.transform.transform == null){
                return;
            }
            

            // The beam is pinned to the shooter's world position every frame instead of
            // travelling.
            _bulletTransform.position = shooter.transform.transform.position;
    
        }
        
        /// <summary>
        /// Called when reached lifetime, nested by Update();
        /// No Fade out !
        /// </summary>
        protected override void DestroyByDuration(){
            // Unlike the base class, the beam is released right away when its time runs out,
            // without waiting for the throttled screen check.
            _mustDestroy = true;
            DestroyBullet();
        }
        
        /// <summary>
        /// Releases this bullet from activity
        /// </summary>
        public override void ReleaseBullet(){
            BulletFactory.Self.ReleaseBullet<Bullet_BeamSun>(this);
        }
        
        /// <summary>
        /// Create collider for the bullet gameobject
        /// </summary>
        protected override void CreateCollider(){
            if(_colliderScript == null)
            {
                _colliderScript = _bulletGO.AddComponent<ColliderScript>();
                _colliderScript.collidable = this;
                
            }
        }

        
        /// <summary>
        /// Activate this instance after retrieving it from the pool
        /// </summary>
        public override void Activate(){
            base.Activate();
            updater.enabled=true;
            _bulletGO.active=true;
            BelnoTec.SetActiveRecursively(_bulletGO,true);
            _bulletGO.collider.enabled = true;
            _bulletGO.animation.enabled=true;
            _lifeTime=0;
            _animationTimer = 0;
            _mustDestroy =false;
        }
        
        /// <summary>
        /// Updates the shooter
        /// </summary>
        public override void UpdateShooter(){
            base.UpdateShooter();
            // Ship flipping is disabled while the beam is active and re-enabled in Release, so the
            // beam cannot be turned around mid-fire.
            SetOwnerShipFlip(false);
        }
        /// <summary>
        /// Release this instance from active use
        /// </summary>
        public override void Release(){
            base.Release();
            updater.enabled=false;
            _bulletGO.active=false;
            BelnoTec.SetActiveRecursively(_bulletGO,false);
            _bulletGO.collider.enabled = false;
            _bulletGO.animation.enabled=false;
            _animationTimer = 0;
            SetOwnerShipFlip(true);
        }
        
        /// <summary>
        /// We don' want this beam to auto-destroy when reached screen borders
        /// </summary>
        protected override void CheckInScreen(){
        }
        
        protected void SetOwnerShipFlip(bool val){
            if (shooter == null){
                return;
            }
            if (shooter.transform == null){
                return;
            }
            if (shooter.transform.transform == null){
                return;
            }
            IMover tempMover = shooter.weaponOwner.myShip.GetCurrentMover();
            if(tempMover is UserShipMover) {
                UserShipMover tempMover2;
                tempMover2 = (UserShipMover) tempMover;
                tempMover2.flipFlag = val;
            }
        }
        
        public override void SetStartRotation(Quaternion rotation){
            _bulletTransform.localRotation = rotation;
        }
        
        public override void SetStartPosition(Vector3 position){
            _bulletTransform.localPosition = position;
        }
        
        public override void MuzzleFlash()
        {
            base.MuzzleFlash();
        }
        
        /// <summary>
        /// An empty override, so ship hits neither release the beam nor add to the hit statistics.
        /// </summary>
        public override void CollidedWithShip()
        {
            
        }
        
        public override bool IgnoreShipCollisionCheck(GenericViewShip collidedShip)
        {
            // Despite the local name, this is the collided ship's screen position. Ships more than
            // 10 px beyond the screen's left or right edge are ignored.
            Vector2 bulletPos2d = collidedShip.pos2D;
            if(bulletPos2d.x<-_screenOutBorder || bulletPos2d.x>Screen.width+_screenOutBorder){
                return true;
            }    
            // Damage applies only while the animation timer is between 0.8 s and 1.3 s.
            if(_animationTimer<0.8f || _animationTimer>1.3f){
                return true;
            }
            return false;
        }
        
        
        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
