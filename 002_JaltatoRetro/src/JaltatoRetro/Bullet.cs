/*
 * Base class for pooled projectiles. CreateGameObjectFromSinglePrefab loads the prefab and
 * attaches a disabled BulletUpdater, which calls Update each frame once a subclass's Activate
 * enables it. Subclasses must create their game objects before base Initialize, which reads
 * _bulletTransform. SetBulletDef copies speed, damage, lifespan, pierce count, colour, scale and
 * wobble settings from a BulletDef on every firing. Update advances the lifetime, pulls the bullet
 * back to y = 0 and throttles a screen-space position refresh; that refresh is where off-screen or
 * expired bullets go through DestroyBullet, which hands the bullet back through the subclass's
 * ReleaseBullet and disables its collider. Hit handling shares one counter, _numberOfHit, against
 * _numberOfHitBeforeDestroy to decide between piercing and destruction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using telvaTro.Processes;
using telvaTro.Factories;
using telvaTro.Pools;

namespace JaltatoRetro {
    /// <summary>
    /// Defines bullet pooled class
    /// </summary>
    public class Bullet : ICollidable, IJaltatoRetroView, IBullet, IPoolable, IProcess {
        protected Vector3 originalScale;
        protected Vector3 actualScale;
        /// <summary>
        /// Zero local offset, so the muzzle sits exactly on the shooter's transform.
        /// </summary>
        private static Vector3 MUZZLE_POSITION_OFFSET = new Vector3(0,0,0);
        /// <summary>
        /// Chosen in MuzzleFlash when the firing ship's horizontalDirection is positive; a 180
        /// degree turn about y.
        /// </summary>
        private static Quaternion MUZZLE_DIRECTION_RIGHT = Quaternion.Euler(0, 180, 0);
        private static Quaternion MUZZLE_DIRECTION_LEFT = Quaternion.Euler(0, 0, 0);
        protected bool wobbler =false;
        


        /// <summary>
        /// Static, so it counts constructed instances of every subclass together; it is only
        /// incremented here, so it reflects pool growth rather than live bullets.
        /// </summary>
        public static int TotalBullets = 0;
        public Bullet() 
        :base() 
        {
            TotalBullets ++;
            
        }
        
        public Renderer _bulletRenderer;
        public Renderer _gfxRenderer;
        
        // dont clamp the y position of the bullet
        public bool dontClampY;
        
        /// <summary>
        /// Subclass Update returns early while false, and Release plays the destroy effect only
        /// when it was true.
        /// </summary>
        protected bool _active=false;
        /// <summary>
        /// Set by DestroyByDuration and consumed by CheckInScreen, which destroys the bullet
        /// regardless of its screen position.
        /// </summary>
        protected bool _mustDestroy = false;
        public BulletDef myDef;
        protected string _prefabName;
        
        
        public virtual void Initialize () { 
            // CreateCollider is empty here; only subclass overrides give AddCollider and
            // RemoveCollider a _colliderScript to toggle.
            CreateCollider(); 
            // Cached once per instance; Update skips the wobble when it is true.
            mobile= MobileDetailController.instance().isMobile;
            originalScale = _bulletTransform.localScale;
        }
        
        /// <summary>
        /// If bullet is ignorable (not used)
        /// </summary>
        public bool ignorePause {
            get {
                return false;
            }
        }
        
        protected WeaponView _owner;
        /// <summary>
        /// The weapon that has fired this bullet
        /// </summary>
        public WeaponView owner {
            get{
                return _owner;
            }
            // Every assignment also runs the InitializeOwner hook, which does nothing in this
            // class.
            set{
                _owner=value;
                InitializeOwner();
            }
        }
        
        /// <summary>
        /// Shooter
        /// </summary>
        public BulletShooterView shooter;
        
        protected string _collisionTag;
        public string collisionTag {
            get{
                return _collisionTag;
            }
            set {
                _collisionTag=value;
            }
        }
        
        public AttributesGroupLogic attributes;
        protected GameObject _muzzle;
        public GameObject muzzle {
            get{
                return _muzzle;
            }
        }
        public GameObject _bulletGO;
        public GameObject bulletGameObject {
            get{
                return _bulletGO;
            }
        }
        public Transform _bulletTransform;
        public Transform _gfxGO;
        public BulletUpdater updater;
        float elapsed=0;
        public bool hittable=false;
        public Vector3 pos2D;
        public bool mobile=false;
        
        /// <summary>
        /// Update every frame
        /// </summary>
        public virtual void Update(){
            // firstTime is cleared here and not reset in this code, so this capture runs once per
            // instance, not on each reuse from the pool. The scale captured is whatever SetScale
            // left on the transform for the first firing, and Show restores it later.
            if(firstTime){
                originalScale = _bulletTransform.localScale;
                _bulletTransform = _bulletTransform;
                actualScale = Vector3.zero;
                firstTime = false;
            }
            
            
            // Screen position is refreshed only after more than timer_Bullet2DPosUpdate seconds.
            // elapsed is reset to zero, not reduced, so leftover time is dropped and the refresh
            // never runs more often than that interval.
            elapsed += Time.deltaTime;
            if( elapsed > GameOptions.Self.timer_Bullet2DPosUpdate){
                SlowUpdate2DPos();
                elapsed=0;
            }
            UpdateLifeTime();
            // A lifespan of -1 means unlimited. DestroyByDuration only flags the bullet here, and
            // removal waits for the next slow refresh.
            if(_lifeTime > _lifeSpan && _lifeSpan != -1){
                DestroyByDuration();
            }
            if(!mobile && wobbler)
            {
                wobbla();
            }
            UpdateClampY();
        }
        /// <summary>
        /// Ping-pongs each axis of actualScale between scaleMin and scaleMax, flipping that axis's
        /// speed sign whenever it is clamped. Example: max 1.2, speed 0.4, value 1.1 and dt 0.5
        /// give 1.3, which is clamped to 1.2 with the speed turned to -0.4.
        /// </summary>
        public void wobbla(){
            actualScale += scaleSpeed*Time.deltaTime;
            if(actualScale.x > scaleMax.x){
                actualScale.x = scaleMax.x;
                scaleSpeed.x*=-1 ;
            }
            if(actualScale.y > scaleMax.y){
                actualScale.y =scaleMax.y;
                scaleSpeed.y*= -1;
            }
            if(actualScale.z > scaleMax.z){ 
                actualScale.z = scaleMax.z;
                scaleSpeed.z*= -1; 
            }
            if(actualScale.x < scaleMin.x){ 
                actualScale.x = scaleMin.x;
                scaleSpeed.x *= -1;
            }
            if(actualScale.y < scaleMin.y){ 
                actualScale.y =scaleMin.y;
                scaleSpeed.y*= -1;
            }
            if(actualScale.z < scaleMin.z) { 
                actualScale.z = scaleMin.z;
                scaleSpeed.z*= -1; 
            }
            
        }
        /// <summary>
        /// Updates positon on SS Coordinates
        /// </summary>
        public virtual void SlowUpdate2DPos(){
            // With no main camera, pos2D keeps its old value and the out-of-screen check is
            // skipped for this tick.
            if(Camera.main==null){
              return;  
            } 
            // GetPosition returns zero in this class, so without an override pos2D is the
            // projection of the world origin.
            pos2D = Camera.main.WorldToScreenPoint(GetPosition());
            CheckInScreen();
        }
        protected void UpdateClampY() {
            
        
            // Eases the y coordinate toward 0 every frame. At dt = 1/60 the factor is 0.25, so y =
            // 4 becomes 3. From dt = 1/15 upward the factor reaches 1 and y snaps straight to 0.
            if(dontClampY) return;
            Vector3 tempposition = _bulletTransform.position;
            if (tempposition.y != 0.0f) {
                _bulletTransform.position = Vector3.Lerp(tempposition, new Vector3(tempposition.x, 0,tempposition.z),Mathf.Max(15.0F * Time.deltaTime, 0.001f));
            }
            
            
        }
        /// <summary>
        /// Destroy the bullet
        /// </summary>
        public virtual void Destroy(){
        }
        /// <summary>
        /// Called when lifespan>0
        /// </summary>
        protected virtual void DestroyByDuration(){
            _mustDestroy = true;
        }
        
        /// <summary>
        /// Update the life time of the shot
        /// </summary>
        protected virtual void UpdateLifeTime(){
            _lifeTime += Time.deltaTime;
        }
        
        /// <summary>
        /// Update shooter when changed
        /// </summary>
        public virtual void UpdateShooter(){
        }
        
        /// <summary>
        /// Create bullet gameobject
        /// </summary>
        public virtual void CreateGameObjectFromSinglePrefab(string prefabName){
            // Kept so PlayDestroyAnimation can find the matching destroy effect prefab.
            _prefabName = prefabName;
            _bulletGO = ResourcesManager.Self.LoadViewBulletPrefab(prefabName);
            _bulletTransform = _bulletGO.transform;
            
            _gfxGO = _bulletTransform.FindChild("bullet_mesh");
            
            // The updater starts disabled, so a pooled but inactive bullet gets no Update calls
            // until Activate enables it.
            updater = _bulletGO.AddComponent<BulletUpdater>();
            updater.bullet=this;
            updater.enabled=false;
            // Parks the new object far away until it is fired.
            _bulletTransform.position=new Vector3(1000,1000,1000);
            
            CommonUtils.RecursiveGameObjectRenderQueue(_bulletGO,10000);
            
            if(_bulletGO!=null){
                _bulletRenderer = _bulletGO.renderer;
            }
            if(_gfxGO!=null){
                _gfxRenderer = _gfxGO.renderer;
            }
            // SetScale multiplies against this stored value, so reapplying a definition does not
            // compound earlier scaling.
            _originalPrefabScale = _bulletTransform.localScale;
        }
        
        /// <summary>
        /// Destroy Bullet (Round up)
        /// </summary>
        public virtual void DestroyBullet(){
            // Returns the bullet to its pool through the subclass override, then turns its
            // collider off so it stops registering hits.
            ReleaseBullet();
            RemoveCollider();
        }
        /// <summary>
        /// Releaases the bullet object by sending it to the factory
        /// </summary>
        public virtual void ReleaseBullet(){
        }
        
        /// <summary>
        /// Initialize owner
        /// </summary>
        protected virtual void InitializeOwner(){

        }
        
        /// <summary>
        /// Check if needs destroy for going out of screen
        /// </summary>
        protected virtual void CheckInScreen(){
            // Position is tested only when the definition asks for it or a destroy is pending; a
            // pending destroy wins even when the bullet is still on screen.
            if(myDef.destroyOutScreen || _mustDestroy){
                if( (!JaltatoRetroGame.current.view.screenRect.Contains(pos2D)) || _mustDestroy){
                    DestroyBullet();
                }
            }
        }
        
        /// <summary>
        /// Create Collider on Bullet
        /// </summary>
        protected virtual void CreateCollider(){
        }
        
        /// <summary>
        /// Add Collider
        /// </summary>
        public virtual void AddCollider(){
            _colliderScript.enabled=true;
        }

        /// <summary>
        /// Remove Collider
        /// </summary>
        public virtual void RemoveCollider(){
            _colliderScript.enabled=false;
        }
        
        /// <summary>
        /// Activate the bullet from inactivity 
        /// </summary>
        public virtual void Activate(){
            // Resets the per-shot counters so a bullet reused from the pool starts with a full
            // pierce count and lifetime.
            _active=true;
            _numberOfHit = 0;
            _lifeTime = 0;
            _mustDestroy = false;
        }
        
        /// <summary>
        /// Release the bullet
        /// </summary>
        public virtual void Release(){
            // Checking _active first means the destroy effect plays only when an active bullet is
            // released, not for one that is already inactive.
            if(_active){
                PlayDestroyAnimation();
            }
            _active=false;
        }
        
        /// <summary>
        /// Set position of the bullet on creation
        /// </summary>
        public virtual void SetStartPosition(Vector3 position){
        }
        
        /// <summary>
        /// Set rotation of the bullet on creation
        /// </summary>
        public virtual void SetStartRotation(Quaternion rotation){
            
        }
        
        
        /// <summary>
        /// Gets the position of the bullet
        /// </summary>
        public virtual Vector3 GetPosition(){
            return Vector3.zero;
        }
        
        /// <summary>
        /// Called when collisionned
        /// </summary>
        public void OnCollisionEnter(ICollidable otherCollidable){
            // Only bullets whose definition marks them hittable react to collisions with other
            // bullets.
            if(hittable)
            {
                manageHittableBullet(otherCollidable);
            }
        }
        
        public void manageHittableBullet(ICollidable otherCollidable)
        {
                // Other bullets are recognised by a case-insensitive class-name match, for example
                // "Bullet_BeamSun" becomes "bullet_beamsun", which contains "bullet".
                if(otherCollidable.GetType().Name.ToLower().Contains("bullet")){
                    Bullet otherBullet = (Bullet)otherCollidable;
                    // When the other bullet's definition ignores shield collisions, neither bullet
                    // is affected.
                    if(otherBullet.myDef.ignoreShieldCollision){
                        return;
                    }
                    // The other bullet spends one pierce or is destroyed, and this bullet then
                    // goes through the same choice in TryDestroyBullet.
                    if(otherBullet.canPierce()){
                        otherBullet.pierce();
                    }
                    else{
                        otherBullet.DestroyBullet();}
                    TryDestroyBullet();
                }
        }
        
        public virtual void TryDestroyBullet(){
            
            // With _numberOfHitBeforeDestroy at 2, the first two calls pierce (counter 0 to 1,
            // then 1 to 2) and the third destroys the bullet.
            if(canPierce()){
                pierce();
            } else {
                // The stat is recorded only when the firing weapon belongs to an EnemyViewShip.
                if(owner!=null && owner.myShip!=null && owner.myShip is EnemyViewShip){
                    JaltatoRetroStats.Self.LevelStatAdd("PlayerBulletsFragged",1);
                }                    
                DestroyBullet();
            }
        }
        
        public virtual void TryDestroyBulletOnColliderHit(){
            // The hit effect is placed at the bullet's position before the pierce-or-destroy
            // choice is made, so it appears even when the bullet pierces.
            GameObject tempGO = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(myDef.HitGfx);
            if(tempGO!=null){
                tempGO.transform.position = _bulletTransform.position;
            }
            TryDestroyBullet();
        }
        
        /// <summary>
        /// Show the bullet
        /// </summary>
        protected virtual void Show(){
            if(_bulletRenderer!=null){
                _bulletRenderer.enabled=true;
            }
            if(_gfxRenderer!=null){
                _gfxRenderer.enabled=true;
            }
            // Restores the scale captured on the first Update and restarts the wobble value from
            // zero.
            _bulletTransform.localScale = originalScale;
            actualScale = Vector3.zero;
        }
        /// <summary>
        /// Hide the bullet
        /// </summary>
        protected virtual void Hide(){
            if(_bulletRenderer!=null){
                _bulletRenderer.enabled=false;
            }
            if(_gfxRenderer!=null){
                _gfxRenderer.enabled=false;
            }
        }
        
        /// <summary>
        /// Creates or activates the muzzle object (flash gfx)
        /// </summary>
        public virtual void MuzzleFlash(){
            // The muzzle object is loaded once per bullet instance and reused on later shots.
            if(_muzzle==null){
                _muzzle = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(myDef.MuzzlePrefabName);
            }
            
            var script = _muzzle.GetComponent<PoolInstanceScript>();
            if(script != null){
                script.On();
            }
            
            // Parented to the shooter's transform, and the flash is turned to face the ship's
            // horizontal direction.
            _muzzle.transform.parent = shooter.transform;
            _muzzle.transform.localPosition = MUZZLE_POSITION_OFFSET;
            _muzzle.transform.rotation = this.shooter.weaponOwner.myShip.horizontalDirection > 0 ? MUZZLE_DIRECTION_RIGHT : MUZZLE_DIRECTION_LEFT;
        }
        
        public virtual void MuzzleFlashOnShip(){
            if(_muzzle==null){
                _muzzle = ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(myDef.MuzzlePrefabName);
            }
            
            var script = _muzzle.GetComponent<PoolInstanceScript>();
            if(script != null){
                script.On();
            }
            
            // Attached to the ship itself at a local offset of (1,1,1). Unlike MuzzleFlash, this
            // does not set a rotation.
            _muzzle.transform.parent = shooter.weaponOwner.myShip.shipGameObject.transform;
            _muzzle.transform.localPosition = Vector3.one;
        }
        
        /// <summary>
        /// Set bullet definition
        /// </summary>
        public void SetBulletDef(BulletDef def_, int _debug){
            // Defaults when an attribute is missing: speed, acceleration and damage 0, a lifespan
            // of 6 seconds, and 0 hits before destroy, meaning the first hit destroys the bullet.
            attributes = AttributesGroupLogic.CreateFromDef( def_.attributes );
            _speed = attributes.GetFloat("Speed",0);
            
            // Only an explicit ClampY of exactly 0 turns the y clamp off; a missing value defaults
            // to 1, which keeps it on.
            dontClampY = attributes.GetFloat("ClampY",1) == 0;
            _acceleration = attributes.GetFloat("Acceleration",0);
            _damage = attributes.GetFloat("Damage",0);
            _lifeSpan = attributes.GetFloat("BulletDuration",6);
            _numberOfHitBeforeDestroy = attributes.GetFloat("BulletNumberOfHitsBeforeDestroy",0);
            // Colour and scale are applied from the parameter because myDef is assigned only after
            // them.
            SetColor(def_);
            SetScale(def_);
            myDef=def_;
            
            // When the definition carries no hittable string, the flag keeps the value from the
            // instance's earlier use.
            if(myDef!=null && myDef.hittable!=null)
            {
                hittable = (myDef.hittable.ToLower() == "true");
            }
            scaleMin = myDef.wobbleScaleMinVect;
            scaleMax = myDef.wobbleScaleMaxVect;
            scaleSpeed = myDef.wobbleScaleSpeedVect;
            // Wobbling is turned on when any axis of the wobble speed is non-zero.
            if(scaleSpeed != Vector3.zero)
            {
                wobbler = true;
            }
        }
        protected bool firstTime=true;
        
        public Vector3 scaleMin=Vector3.zero;
        public Vector3 scaleMax=Vector3.zero;
        public Vector3 scaleSpeed=Vector3.zero;
        
               
        public float speed{
            get{
                return _speed;
            }
        }
        public float acceleration{
            get{
                return _acceleration;
            }
        }
        public float damage{
            get{
                return _damage;
            }
        }
        public float lifeSpan{
            get{
                return _lifeSpan;
            }
        }
        public float numberOfHitBeforeDestroy {
            get {
                return _numberOfHitBeforeDestroy;
            }
            
           
        }
        /// <summary>
        /// Created only by subclass CreateCollider overrides.
        /// </summary>
        protected ColliderScript _colliderScript;
        protected float _speed;
        protected float _acceleration;
        protected float _damage;
        protected float _lifeSpan;
        protected float _numberOfHitBeforeDestroy;
        /// <summary>
        /// Pierces used since Activate; compared against _numberOfHitBeforeDestroy.
        /// </summary>
        protected float _numberOfHit;
        
        
        
        /// <summary>
        /// Black is used as a "no tint" marker for both the current and the original colour.
        /// </summary>
        protected Color _color=Color.black;
        protected Color _originalColor=Color.black;
        protected Vector3 _defScale=Vector3.zero;
        protected Vector3 _originalPrefabScale=Vector3.zero;
        protected Vector3 _originalDefScale = Vector3.zero;

        
        protected float _lifeTime ;
        
        protected int _slowUpdate;
        
        /// <summary>
        /// Sets color of the beam
        /// </summary>
        protected virtual void SetColor(BulletDef def_){
            // When the definition has a colour, the prefab's first colour is captured once so it
            // can be restored later, and any non-black colour is applied. When it has none, a
            // bullet tinted on an earlier use is set back to the captured colour and marked
            // untinted.
            if(!string.IsNullOrEmpty(def_.ColorString)){
                _color = def_.color;
                if(_originalColor == Color.black){
                    _originalColor = GameObjectFactory.GetBulletFirstColor(this);
                }
                if(_color != Color.black){
                    GameObjectFactory.SetBulletColorRecursive(this,_color);
                }
            }
            else{
                if(_color != Color.black)
                {
                    GameObjectFactory.SetBulletColorRecursive(this,_originalColor);
                    _color = Color.black;
                }
            }
        }
        
        /// <summary>
        /// Sets the scall of the beam
        /// </summary>
        protected virtual void SetScale(BulletDef def_){
            // The definition's scale multiplies the prefab's original scale: (2,2,1) on a prefab
            // of (0.5,0.5,0.5) gives (1,1,0.5). An empty string or a zero scale leaves localScale
            // as it is.
            if(!string.IsNullOrEmpty(def_.ScaleString)){
                _defScale = def_.scale;
                if(_defScale != Vector3.zero){
                    _bulletTransform.localScale = new Vector3(
                        _defScale.x * _originalPrefabScale.x, 
                        _defScale.y * _originalPrefabScale.y, 
                        _defScale.z * _originalPrefabScale.z);
                }
            }
        }
        
        public virtual void OnCollisionStay(ICollidable otherCollidable){
            
        }

        public virtual void OnCollisionExit(ICollidable otherCollidable){
            
        }
        
        public void OnCollisionEnterFriend(ICollidable otherCollidable){
            
        }
        public void OnCollisionStayFriend(ICollidable otherCollidable){
            
        }
        
        public virtual void CollidedWithShip()
        {
            // With BeforeDestroy at 1, the first ship hit only raises the counter to 1, and the
            // second plays the sound named by HitGfx and releases the bullet.
            if(_numberOfHit >= _numberOfHitBeforeDestroy){
                JaltatoRetroAudio.Self.PlaySound(myDef.HitGfx,_bulletTransform.position);
                ReleaseBullet();
            } else {
                _numberOfHit++;
            }
            if(owner.myShip is PlayerViewShip){
                // Any isBomb value other than the exact string "false" is counted as a bomb hit.
                // The stat is recorded on every hit, including the one that releases the bullet.
                if(owner.def.isBomb =="false"){
                    JaltatoRetroStats.Self.LevelStatAdd("PlayerBulletsHits",1);
                }
                else{
                    JaltatoRetroStats.Self.LevelStatAdd("PlayerBombsHits",1);
                }
            }
        }
        
        
        public bool canPierce()
        {
            return (_numberOfHit < _numberOfHitBeforeDestroy);
        }
        
        public void pierce()
        {
            _numberOfHit++;
        }
        
        /// <summary>
        /// Adds delta to the AccuracyMultiplier attribute, but only when the owning ship is the
        /// player's.
        /// </summary>
        private void AddToAccuracyMultiplier(float delta){
            GenericViewShip mOwner = owner.myShip; 
            if(mOwner is PlayerViewShip){
                AttributeLogic aa=mOwner.logic.attributes.GetAttribute("AccuracyMultiplier");
                aa.floatValue+=delta;
            }
        }
        
        /// <summary>
        /// Static, so one failed lookup for a prefab name stops later lookups by every bullet type.
        /// </summary>
        protected static List<string> _onDestroyPrefabNotFound = new List<string>();
        protected virtual void PlayDestroyAnimation()
        {
            // Also skipped when the last refreshed screen position lies outside the view's screen
            // rect.
            if(_onDestroyPrefabNotFound.Contains(_prefabName) || !JaltatoRetroGame.current.view.screenRect.Contains(pos2D)) return;

            string suffix = string.Empty;

            GameObject go;
            // Mobile takes the effect from the prefab pool manager under
            // "StateAnimationsMobile/OnDestroy_"; other platforms load it under
            // "StateAnimations/Ondestroy_".
            if (MobileDetailController.instance().isMobile) { 
                suffix = "StateAnimationsMobile/OnDestroy_";
                go = ResourcesManager.Self.prefabPoolManager.GetOne("Prefabs/"+ResourcesManager.Self.VIEWBULLETS_PREFAB_SUBFOLDER + suffix + _prefabName);
            } else {
                suffix = "StateAnimations/Ondestroy_";
                go = ResourcesManager.Self.LoadViewBulletPrefab(suffix+_prefabName);
            }
            if(go !=null){
                go.transform.position = _bulletTransform.position;
                return;
            }
            // Reached only when no effect was found, so this name is not looked up again.
            _onDestroyPrefabNotFound.Add(_prefabName);
                
        }
		
		/// <summary>
		/// The base class never skips ship collisions; subclasses override this to filter them.
		/// </summary>
		public virtual bool IgnoreShipCollisionCheck(GenericViewShip collidedShip) {	
			return false;
		}
        
    }
}
