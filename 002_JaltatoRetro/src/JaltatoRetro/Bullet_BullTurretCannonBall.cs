using UnityEngine;
using telvaTro.Processes;
using telvaTro.Factories;

namespace JaltatoRetro{
    /// <summary>
    /// Beam Bullet class
    /// </summary>
    public class Bullet_BullTurretCannonBall: Bullet_BeamTurretCannonBall{
        protected Transform _spike;
        
        /// <summary>
        /// Creates a new bullet
        /// </summary>
        public Bullet_BullTurretCannonBall()
        :base() {
            
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize(){
            // base.Initialize creates the game objects, the collider and stores originalScale and mobile.
            base.Initialize();

        }

        
        /// <summary>
        /// Create all gameobjects for the bullet
        /// </summary>
        protected override void CreateGameObjects(){    
            
            CreateGameObjectFromSinglePrefab("bullet_bio_spike");                        
        }
        
        /// <summary>
        /// Releases this bullet from activity
        /// </summary>
        public override void ReleaseBullet(){
            BulletFactory.Self.ReleaseBullet<Bullet_BullTurretCannonBall>(this);
        }
        
        protected override void Move(){
            base.Move();
        }

    }
}
