/*
 * Builds a projectile from the "OverseerBullet" prefab. It either flies straight along its local
 * -x axis or, when the "MoverSin" attribute is exactly 1, advances along x while weaving in z on a
 * sine wave that can grow. SetStartPosition places the bullet and reads every motion setting from
 * attributes for the shot, taking the horizontal direction from the player ship or the firing
 * ship. Update then calls Move each frame while the bullet is active. The rotation offsets applied
 * in SetStartRotation are the ones the latest SetStartPosition call read.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Overseer Bullet
    /// </summary>
    public class Bullet_Overseer : Bullet
    {
        /// <summary>
        /// Multiplies the sine term: the default 0 flattens the wave, and a negative value mirrors
        /// it.
        /// </summary>
        private float sinPhase;
        private float sinAmplitude;
        /// <summary>
        /// Amplitude added per second; 0 keeps the wave height constant.
        /// </summary>
        private float sinAmplitudeInc;
        private bool sinMover;
        /// <summary>
        /// Multiplies the x step of the sine mover; copied from a ship's horizontalDirection in
        /// SetStartPosition.
        /// </summary>
        private float direction = 1f;
        /// <summary>
        /// y and the centre line of the z wave stay at this point while x advances.
        /// </summary>
        private Vector3 startPos;
        private float angle = 0;
        /// <summary>
        /// Cycles per second: Move advances the angle by 6.28*sinFrequency radians per second.
        /// </summary>
        private float sinFrequency;
        private bool followPlayer;
        private float rotx;
        private float roty;
        private float rotz;

        public Bullet_Overseer() : base() { }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("OverseerBullet");
        }
        /// <summary>
        ///Update this instance.
        /// </summary>
        public override void Update()
        {
            if (!_active) return;
            Move();
            base.Update();
        }
        /// <summary>
        ///Move Bullet
        /// </summary>
        protected virtual void Move()
        {
            if (sinMover)
            {
                // With the default frequency of 10, the angle grows by 62.8 radians per second,
                // roughly ten full waves.
                angle += (6.28f * sinFrequency) * Time.deltaTime;
                sinAmplitude += sinAmplitudeInc * Time.deltaTime;
                // x steps on from the current position, y is held, and z is set absolutely around
                // startPos.z; amplitude 2 and phase 1 at angle π/2 put z 2 units from startPos.z.
                _bulletTransform.localPosition = new Vector3(_bulletTransform.localPosition.x + direction * speed * Time.deltaTime, startPos.y, startPos.z + Mathf.Sin(angle) * sinAmplitude * sinPhase);
            }
            else
            {
                // Without the sine mover, the bullet travels along its own -x axis, so its
                // rotation sets the heading.
                _bulletTransform.Translate(-speed * Time.deltaTime, 0f, 0f);
            }
        }

        /// <summary>
        /// Releaes bullet
        /// </summary>
        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet(this);
        }

        /// <summary>
        /// Create collider for this bullet
        /// </summary>
        protected override void CreateCollider()
        {
            if (_colliderScript == null)
            {
                _colliderScript = _bulletGO.AddComponent<ColliderScript>();
                _colliderScript.collidable = this;
            }
        }

        /// <summary>
        /// Activate bullet
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            updater.enabled = true;
            Show();
            // Release turns the collider off, so it must be switched back on for the new shot.
            _bulletGO.collider.enabled = true;
            _lifeTime = 0f;
            _mustDestroy = false;
        }

        /// <summary>
        /// Release and Disable Bullet
        /// </summary>
        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            Hide();
            _bulletGO.collider.enabled = false;
        }

        /// <summary>
        /// Set Start Rotation Settings
        /// </summary>
        /// <param name="rotation">starting rotation</param>
        public override void SetStartRotation(Quaternion rotation)
        {
            // Adds rotx/roty/rotz, in degrees, to the given rotation's Euler angles; these values
            // come from the most recent SetStartPosition, or are 0 before the first call.
            _bulletTransform.localRotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(rotx, roty, rotz));
        }

        /// <summary>
        /// Set Start Position Settings
        /// </summary>
        /// <param name="position">starting position</param>
        public override void SetStartPosition(Vector3 position)
        {
            _bulletTransform.localPosition = position;
            startPos = position;
            // A flag is on only when its attribute is exactly 1; any other value, 2 included,
            // leaves it off.
            followPlayer = attributes.GetFloat("FollowPlayerOrientation", 0f) == 1f ? true : false;
            sinMover = attributes.GetFloat("MoverSin", 0f) == 1f ? true : false;
            sinPhase = attributes.GetFloat("SinPhase", 0f);
            sinAmplitude = attributes.GetFloat("SinAmplitude", 1f);
            sinAmplitudeInc = attributes.GetFloat("SinAmplitudeIncrement", 0f);
            sinFrequency = attributes.GetFloat("SinFrequency", 10f);
            rotx = attributes.GetFloat("RotX", 0f);
            roty = attributes.GetFloat("RotY", 0f);
            rotz = attributes.GetFloat("RotZ", 0f);
            // Restarting at 0 puts every shot on the wave's centre line, since sin(0) is 0.
            angle = 0f;

            // Bullets that follow the player copy the player ship's horizontal direction; all
            // others use the owner's ship.
            if (followPlayer == true)
            {
                direction = PlayerViewShip.current.horizontalDirection;
            }
            else
            {
                direction = owner.myShip.horizontalDirection;
            }
        }
        public override Vector3 GetPosition()
        {
            return _bulletTransform.position;
        }
    }
}
