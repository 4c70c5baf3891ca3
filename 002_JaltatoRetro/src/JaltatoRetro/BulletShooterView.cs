/*
 * Fires bullets of the class named by its definition at a timed rate. The constructor resolves the
 * BulletDef and, by reflection, the bullet view type. weaponOwner and transform must be assigned
 * before Update or Fire is called. Update must run every frame, because it advances the _freqTime
 * clock that CheckFreq reads. Fire checks that clock, then takes a bullet from BulletFactory,
 * wires it to this shooter, spends one round of ammo and plays sound and stats.
 */
using UnityEngine;
using System;
namespace JaltatoRetro{
    /// <summary>
    /// Base class for shooters
    /// </summary>
    public class BulletShooterView{
        
        /// <summary>
        /// Creates a new bullet shooter
        /// Constructor
        /// </summary>
        /// <param name="definition">Definition of the shooter</param>
        public BulletShooterView(BulletShooterDef definition)
        :base() {
            _def = definition;
            _bulletDef = JaltatoRetroDef.Self.GetBulletDef(_def.bulletClassName);
            // If the definition is not found, _bulletViewClass stays null and _freqTime stays 0.
            if(_bulletDef==null){
                return;
            }
            _bulletViewClass = ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro."+_bulletDef.viewClassName,this);
            _freqTime = _def.shotFrequency;
        }
        
        /// <summary>
        /// Update this instance.
        /// </summary>
        public void Update(){
            if(weaponOwner == null || weaponOwner.myShip==null){
                return;
            }
            if(firstRun){
                if(weaponOwner.myShip is EnemyViewShip){
                    _freqModifier = JaltatoRetroDef.Self.Config.DifficultyLevelsDefs[OptionsManager.difficulty].EnemyShootingFrequencyModifier;
                } else {
                    _freqModifier = 1;
                }
                // Runs once, to apply the difficulty modifier and the start delay. For
                // shotFrequency 2, delay 1 and modifier 2 this gives 2/2 - 1/2 = 0.5; a player
                // ship with modifier 1 gets 2 - 1 = 1.
                _freqTime = _freqTime / _freqModifier - _def.delay / _freqModifier;
                firstRun=false;
            }
            _freqTime += Time.deltaTime;
        }
        
        protected BulletShooterDef _def;
        
        protected BulletDef _bulletDef;
        protected System.Type _bulletViewClass;
        protected bool firstRun = true;
        
        protected float _freqModifier = 1;
        
        public Transform transform;

        public WeaponView weaponOwner;
        protected float _freqTime;
        protected float _frequencyError = -1f;
        /// <summary>
        /// Fire bullet
        /// </summary>
        public Bullet Fire(int _a){
            // Returns null when it is not yet time to fire.
            if(!CheckFreq()){
                return null;
            }
            
            Bullet _bul = BulletFactory.Self.GetBullet(_bulletViewClass) as Bullet;
            if(_bul==null){
                EvilLogger.log("Bullet not found in BulletFactory: "+_bulletViewClass,LogMode.error);
                return null;
            }
            // owner and shooter are set before SetBulletDef and AddCollider, and the collision tag
            // comes from the weapon's owner.
            _bul.owner = weaponOwner;
            _bul.shooter = this;
            _bul.UpdateShooter();

            _bul.SetBulletDef(_bulletDef, _a);
            _bul.collisionTag= weaponOwner.owner.collisionTag;
            _bul.AddCollider();
            weaponOwner.logic.SubtractAmmo(1);
            
            if(!string.IsNullOrEmpty(_bul.myDef.Sfx))
            {
                // The sound is skipped when the weapon has already played one.
                if(!weaponOwner.alreadyPlayedSound){
                    JaltatoRetroAudio.Self.PlaySound(_bul.myDef.Sfx,transform.position);
                }

            }
            else{ 
                                
                if(debug){
                    EvilLogger.log("Empty sound: vc="+_bulletViewClass.ToString()+" name="+_bulletDef.name,LogMode.info);
                }
            }
            
            if(weaponOwner.myShip is PlayerViewShip){
                if(weaponOwner.def.isBomb =="false"){
                JaltatoRetroStats.Self.LevelStatAdd("PlayerBulletsFired",1);
                }
                else{
                JaltatoRetroStats.Self.LevelStatAdd("PlayerBombsFired",1);
                }
            }
            return _bul;
        }
        
        /// <summary>
        /// Schedules the shot firing. Returns true if it's time to actually fire, false if it's not (among other possible checks in the future)
        /// </summary>
        protected bool CheckFreq() {
        //-- Check here for fire rate
            float actualFrequency = _def.shotFrequency;
            float actualDelay = _def.delay;
            if(weaponOwner.myShip is EnemyViewShip){
                // Enemy fire intervals shrink as the difficulty modifier grows.
                actualFrequency /= _freqModifier;
            }
            
            float frequencyError = 0;
            // A negative value marks the FrequencyError attribute as not read yet, so it is
            // fetched on first use.
            if (_frequencyError < 0) {
                _frequencyError = weaponOwner.logic.attributes.GetFloat("FrequencyError", 0);
            }
            if (_frequencyError != 0) {
                frequencyError = UnityEngine.Random.Range(-_frequencyError, _frequencyError);
            }

            // Random jitter widens or narrows only the firing threshold. Example: freq 1, delay
            // 0.5, no jitter and _freqTime 1.6 reset the clock to 0.5 - 0.1 = 0.4. The reset never
            // goes below -freq.
            if(_freqTime > (actualFrequency  + actualDelay + frequencyError) ) {
                _freqTime = actualDelay - (_freqTime - (actualFrequency+actualDelay));
                if(_freqTime<-actualFrequency){
                    _freqTime = -actualFrequency;
                }
                    return true;
                
            }
            
            return false;
        }
        protected bool _alreadyFired=false;
        
        private bool debug = false;
        protected float _enemyMobileDelay;
    }
}
