using UnityEngine;
using telvaTro.Processes;

namespace JaltatoRetro{
    /// <summary>
    /// Beam Bullet class
    /// </summary>
    public class Bullet_BeamTurretCannonBall: Bullet{
        
        /// <summary>
        /// Creates a new bullet
        /// </summary>
        public Bullet_BeamTurretCannonBall()
        :base() {

        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize(){
            CreateGameObjects();
            base.Initialize();

        }


        
        /// <summary>
        /// Create all gameobjects for the bullet
        /// </summary>
        protected virtual void CreateGameObjects(){    
            
            CreateGameObjectFromSinglePrefab("bullet_blobbing_biobullet");            
        }
        /// <summary>
        /// Update bullet for each frame
        /// </summary>
        public override void Update(){
            if(!_active){
                return;
            }
            Move();           
            base.Update();
        }        
        

        /// <summary>
        /// Move the gameobjects of the bullet
        /// </summary>
        protected virtual void Move(){
            // Speed grows linearly with lifetime: speed 4 and acceleration 2 at 1.5 s moves at 7
            // units/s along local Z.
            float accele = acceleration*_lifeTime;
            _bulletTransform.Translate(0,0,(speed+accele)*Time.deltaTime);
        }
        
        
        /// <summary>
        /// Releases this bullet from activity
        /// </summary>
        public override void ReleaseBullet(){
            BulletFactory.Self.ReleaseBullet<Bullet_BeamTurretCannonBall>(this);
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
            // Show resets the scale to originalScale, which undoes any size change a previous use
            // left.
            Show();
            _bulletGO.collider.enabled = true;
            _lifeTime=0;
            _mustDestroy =false;
        }
        /// <summary>
        /// Release this instance from active use
        /// </summary>
        public override void Release(){
            base.Release();
            updater.enabled=false;
            Hide();
            _bulletGO.collider.enabled = false;

        }

        
        public override void SetStartRotation(Quaternion rotation){
            _bulletTransform.localRotation = rotation;
        }
        
        public override void SetStartPosition(Vector3 position){
            _bulletTransform.localPosition = position;
        }
        
        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
