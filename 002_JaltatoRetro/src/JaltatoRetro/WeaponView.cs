/*
 * Runs one weapon as a process bound to a ship. Initialize maps each shooter definition to a child
 * transform of the ship model. Firing then goes through UpdateBulletShooter. Player ships reach it
 * on every Update without fire checks, while enemy ships reach it only through FireUpdate and only
 * when CheckFire's range, on-screen and entry-delay rules pass. Target lookup is throttled by a
 * global timer and picks either the nearest hostile or the player or a closer friendly ship.
 * WeaponTarget pairs a source and a target object and derives their offset, distance and target
 * position.
 */
using UnityEngine;
using System.Collections.Generic;
using JaltatoRetro;
using telvaTro.Processes;

namespace JaltatoRetro
{
    public class WeaponView : telvaTro.Processes.Process, IJaltatoRetroView
    {
        public WeaponDef def;
        public WeaponLogic_Base logic;
        public IWeaponable owner;
        protected GenericViewShip _genericShip;
        public bool alreadyPlayedSound = false;
        /// <summary>
        /// Seconds accumulated by UpdateBulletShooter. Nothing here resets it, so after the first
        /// wait past shooterDelay every call reaches the shooters.
        /// </summary>
        protected float _delay = 0f;
        /// <summary>
        /// Latches true the first time CheckFire sees the owner on screen. After that,
        /// _ownerAlreadyEnterOnScreenCount adds up time toward
        /// def.fireCheck.ownerAlreadyEnterOnScreen.
        /// </summary>
        protected bool _ownerAlreadyEnterOnScreen = false;
        protected float _ownerAlreadyEnterOnScreenCount = 0f;
        
        /// <summary>
        /// Holds only shooters whose transform path was found on the ship model.
        /// </summary>
        protected List<BulletShooterView> _bulletShooters = new List<BulletShooterView>();

        /// <summary>
        /// Cached target, replaced in CheckFire only when its target object is missing.
        /// </summary>
        public WeaponTarget currentTarget = WeaponTarget.NULL;
        
        public WeaponView()
        {
        }

        public GenericViewShip myShip
        {
            get { return _genericShip; }
        }

        public override void Initialize()
        {
            // A null owner yields null and leads to Destroy. An owner that is not a
            // GenericViewShip makes this explicit cast throw.
            _genericShip = (GenericViewShip)owner;
            if (_genericShip == null)
            {
                // The weapon is destroyed before base initialization and before
                // ApplicationManager.Run.
                Destroy();
                return;
            }
            if (_genericShip.shipGameObject == null)
            {
                Destroy();
                return;
            }
            
            foreach (BulletShooterDef shooter in def.shooters)
            {
                BulletShooterView shooterView = new BulletShooterView(shooter);
                // Find resolves the path relative to the ship root and returns null when nothing
                // matches. Such shooters are left out of _bulletShooters.
                shooterView.transform = _genericShip.shipGameObject.transform.Find(shooter.transformChildPath);
                shooterView.weaponOwner = this;
                if (shooterView.transform != null)
                {
                    _bulletShooters.Add(shooterView);
                }
            }
            base.Initialize();
            ApplicationManager.Run(this);
        }

        public override void Update()
        {
            // Player ships fire from Update. Other ships wait for FireUpdate to be called.
            if (myShip is PlayerViewShip)
            {
                UpdateBulletShooter();
            }
            base.Update();
        }

        public void UpdateBulletShooter()
        {
            // Player ships bypass CheckFire entirely.
            if (!(myShip is PlayerViewShip) && !CheckFire())
            {
                return;
            }
            _delay += Time.deltaTime;
            // With shooterDelay 0.5 at 60 frames per second, about 30 calls pass before the
            // shooters first run.
            if (_delay < myShip.shooterDelay) return;
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                shooter.Update();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public virtual void FireUpdate()
        {
            // An inactive logic blocks enemy firing. Only EnemyViewShip owners fire from here.
            if (!logic.active) return;
            if (owner is EnemyViewShip)
            {
                UpdateBulletShooter();
            }
        }

        public bool IsBomb()
        {
            return logic.IsBomb();
        }

        /// <summary>
        /// Returns true unless def.fireCheck exists and one of its enabled conditions fails. With
        /// no fireCheck, every call may fire.
        /// </summary>
        public virtual bool CheckFire()
        {
            bool fire = true;
            if (def.fireCheck != null)
            {
                if (def.fireCheck.targetRange > 0)
                {

                    // A lookup happens only when no target object is cached. A found target stays
                    // until its object is gone, but its distance is re-read from current positions
                    // on each call.
                    if (currentTarget.targetGameobject == null)
                    {
                        currentTarget = MyGetTarget();
                    }
                    // A distance of 0 means there is no target, because a target with a missing
                    // object has zero offset. With targetRange 50, a target 60 units away blocks
                    // firing.
                    if (currentTarget.distance == 0 || currentTarget.distance > def.fireCheck.targetRange)
                        return false;
                }
                if (def.fireCheck.ownerIsOnScreen && !myShip.IsOnScreen())
                {
                    return false;
                }
                if (def.fireCheck.ownerAlreadyEnterOnScreen > 0)
                {
                    if (!_ownerAlreadyEnterOnScreen)
                    {
                        // The call that first sees the ship on screen still returns false, so
                        // counting starts on the next call. The flag is never cleared, even if the
                        // ship later leaves the screen.
                        _ownerAlreadyEnterOnScreen = myShip.IsOnScreen();
                        return false;
                    }
                    else
                    {
                        // Time counts only on calls that reach this point. With a value of 1.5,
                        // about 1.5 seconds of such calls must pass before firing.
                        _ownerAlreadyEnterOnScreenCount += Time.deltaTime;
                        if (_ownerAlreadyEnterOnScreenCount < def.fireCheck.ownerAlreadyEnterOnScreen)
                            return false;
                    }
                }
                
                
            }
            return fire;
        }

        /// <summary>
        /// Per-weapon time stamp passed by reference to GameOptions.skipTime to throttle target
        /// searches.
        /// </summary>
        private float lastUsedTime;
        protected virtual WeaponTarget MyGetTarget()
        {
            // When skipTime returns false, no search runs and the empty target is returned.
            if (!GameOptions.Self.skipTime(ref lastUsedTime, GameOptions.Self.timer_WeaponGetTarget)) return WeaponTarget.NULL;
            
            WeaponTarget target = WeaponTarget.NULL;
            if (myShip is FriendlyViewShip)
            {
                target = GetEnemyTargetPosition();
            }
            else
            {
                // Non-friendly ships target the player or a friendly ship. A null result becomes
                // WeaponTarget.NULL.
                target = GetPlayerAndFriendAsTargetPosition() ?? WeaponTarget.NULL;
            }
            // def.fireCheck is not null-checked here. It is reached only from CheckFire, which has
            // already checked it.
            if (def.fireCheck.targetRange > 0)
            {
                float distance = target.distance;
                // An out-of-range target is dropped, so CheckFire reads distance 0 and refuses to
                // fire.
                if (distance > def.fireCheck.targetRange)
                    target = WeaponTarget.NULL;
            }
            return target;
        }

        public WeaponTarget GetPlayerAndFriendAsTargetPosition()
        {
            // Returns null rather than WeaponTarget.NULL when the ship or the player is missing.
            // Callers in this code coalesce it.
            if (myShip == null) return null;
            if (myShip.shipGameObject == null) return null;
            if (PlayerViewShip.current == null) return null;
            WeaponTarget target = new WeaponTarget(myShip.shipGameObject, PlayerViewShip.current.shipGameObject);
            GameObject targetGameObject = null;
            // Squared 3D distance to the player, used as the bar a friendly ship must beat. For
            // example, a player 10 units away gives 100, and a friendly ship 8 units away gives
            // 64, so the friendly ship is chosen.
            float distance = target.deltaVector.sqrMagnitude;
            List<GenericViewShip> allEnemyViewShips = LevelView.current.GetAllEnemyViewShips();
            GenericViewShip enemy = null;
            GenericLogicShip enemyLogicShip = null;
            GenericShipDef enemyShipDef = null;
            for (int i = 0; i < allEnemyViewShips.Count; i++)
            {
                enemy = allEnemyViewShips[i];
                enemyLogicShip = enemy.logic;
                enemyShipDef = enemy.logic.shipDef;
                // Casting to object forces a reference comparison with this ship.
                if ((object)enemy == myShip) continue;
                // Ships sharing this ship's logic Parent are skipped.
                if (enemyLogicShip.Parent == myShip.logic.Parent)
                {
                    continue;
                }
                if (enemy.shipGameObject == null) continue;
                if (enemyShipDef.ignore) continue;
                if (!enemyShipDef.Targetable) continue;
                // Of the list's entries, only FriendlyViewShip instances can replace the player as
                // target.
                if (enemy is FriendlyViewShip)
                {
                    float sqrdistance = (enemy.shipGameObject.transform.position - myShip.shipGameObject.transform.position).sqrMagnitude;
                    // Squared distance is compared against the player's squared distance.
                    if (sqrdistance < distance) {
                        distance = sqrdistance;
                        targetGameObject = enemy.shipGameObject;
                    }
                }
            }
            if (targetGameObject != null) target = new WeaponTarget(myShip.shipGameObject, targetGameObject);
            return target;
        }

        /// <summary>
        /// Picks the nearest qualifying non-friendly ship using true distance on the x-z plane. If
        /// none qualifies, the result has a null target object, so its distance reads 0.
        /// </summary>
        public WeaponTarget GetEnemyTargetPosition()
        {
            if (myShip == null) return null;
            if (myShip.shipGameObject == null) return null;
            WeaponTarget target = WeaponTarget.NULL;
            GameObject targetGameObject = null;
            List<GenericViewShip> priorityEnemies = LevelView.current.GetAllEnemyViewShips();
            float currentMinDistance = float.MaxValue;
            // The y coordinate is ignored for this distance.
            Vector2 pos2d = new Vector2(myShip.myTransform.position.x, myShip.myTransform.position.z);
            GenericLogicShip wAsLogicShip = null;
            GenericShipDef e_ShipDef = null;
            foreach (GenericViewShip enemy in priorityEnemies)
            {
                wAsLogicShip = enemy.logic;
                e_ShipDef = wAsLogicShip.shipDef;
                if (enemy == myShip) continue;
                if (wAsLogicShip.Parent == myShip.logic.Parent)
                {
                    continue;
                }
                if (enemy.shipGameObject == null) continue;
                if (e_ShipDef.ignore) continue;
                if (enemy is FriendlyViewShip) continue;
                if (!e_ShipDef.Targetable) continue;

                float wDistance = Vector2.Distance(new Vector2(enemy.myTransform.position.x, enemy.myTransform.position.z), pos2d);
                if (wDistance < currentMinDistance)
                {
                    currentMinDistance = wDistance;
                    targetGameObject = enemy.shipGameObject;
                }
            }
            target = new WeaponTarget(myShip.shipGameObject, targetGameObject);
            return target;
        }
    }

    /// <summary>
    /// Pairs a firing object with a target object. All derived values read as zero when either
    /// object is missing.
    /// </summary>
    public class WeaponTarget
    {
        public GameObject sourceGameobject = null;
        public GameObject targetGameobject = null;

        /// <summary>
        /// One shared instance returned for "no target" by every caller that uses it.
        /// </summary>
        public static WeaponTarget NULL = new WeaponTarget(null, null);
        /// <summary>
        /// Points from the target toward the source. Callers that aim at the target negate it.
        /// </summary>
        public Vector3 deltaVector {
            get
            {
                if (targetGameobject == null || sourceGameobject == null) return Vector3.zero;
                return (sourceGameobject.transform.position - targetGameobject.transform.position);
            }
        }
        public float distance
        {
            get { return deltaVector.magnitude; }
        }
        public Vector3 position
        {
            get { if (targetGameobject != null) return targetGameobject.transform.position; return Vector3.zero; }
        }

        public WeaponTarget(GameObject _sourceGameObject, GameObject _targetGameObject)
        {
            // A null source leaves both fields null, even when a target object is passed.
            if (_sourceGameObject == null) return;
            sourceGameobject = _sourceGameObject;
            targetGameobject = _targetGameObject;
        }
    }
}
