/*
 * Builds a projectile from the "bullet_blobbing_biobullet" prefab with the same two movement modes
 * as the Overseer bullet: straight along local -x, or an x advance with a sine weave in z when
 * "MoverSin" is exactly 1. SetStartPosition stores the start point and reloads the phase,
 * amplitude, growth, frequency, rotation offsets and direction from attributes for each shot.
 * Update then runs Move only while the bullet is active. Activate and Release toggle the updater,
 * visibility and collider together.
 */
using UnityEngine;

namespace JaltatoRetro
{
    /// <summary>
    ///Overseer Minion Bullet
    /// </summary>
    public class Bullet_OverseerMinion : Bullet
    {
        /// <summary>
        /// Scales, and by its sign flips, the z offset; left at the default 0, the bullet moves in
        /// a straight line even in sine mode.
        /// </summary>
        private float sinPhase;
        private float sinAmplitude;
        /// <summary>
        /// Per-second growth of the amplitude, which widens the weave over time.
        /// </summary>
        private float sinAmplitudeInc;
        private bool sinMover;
        /// <summary>
        /// Sign of the x step in sine mode; taken from the player ship or the owner's ship.
        /// </summary>
        private float direction = 1f;
        /// <summary>
        /// Holds y and the centre of the z wave fixed for the whole flight.
        /// </summary>
        private Vector3 startPos;
        private float angle = 0f;
        /// <summary>
        /// Read as cycles per second, because Move multiplies it by 6.28 per second.
        /// </summary>
        private float sinFrequency;
        private bool followPlayer;
        private float rotx;
        private float roty;
        private float rotz;

        public Bullet_OverseerMinion() : base() { }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_blobbing_biobullet");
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
                // At frequency 10 and a 0.02 s frame, the angle advances by about 1.256 radians.
                angle += (6.28f * sinFrequency) * Time.deltaTime;
                sinAmplitude += sinAmplitudeInc * Time.deltaTime;
                // x is stepped relative to where the bullet is now, while z is recomputed from
                // startPos each frame; direction -1 with speed 20 and dt 0.02 moves x by -0.4.
                _bulletTransform.localPosition = new Vector3(_bulletTransform.localPosition.x + direction * speed * Time.deltaTime, startPos.y, startPos.z + Mathf.Sin(angle) * sinAmplitude * sinPhase);
            }
            else
            {
                // In the straight mode, the heading comes only from the bullet's local rotation.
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
            // The collider is disabled in Release and is re-enabled here for the new shot.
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
            // The offsets added here in degrees were read by the last SetStartPosition call, and
            // are 0 before any such call.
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
            // A setting counts as on only when it equals 1 exactly.
            followPlayer = attributes.GetFloat("FollowPlayerOrientation", 0f) == 1f ? true : false;
            sinMover = attributes.GetFloat("MoverSin", 0f) == 1f ? true : false;
            sinPhase = attributes.GetFloat("SinPhase", 0f);
            sinAmplitude = attributes.GetFloat("SinAmplitude", 1f);
            sinAmplitudeInc = attributes.GetFloat("SinAmplitudeIncrement", 0f);
            sinFrequency = attributes.GetFloat("SinFrequency", 10f);
            rotx = attributes.GetFloat("RotX", 0f);
            roty = attributes.GetFloat("RotY", 0f);
            rotz = attributes.GetFloat("RotZ", 0f);
            // Starting the angle at 0 means each shot begins at startPos.z.
            angle = 0f;

            // The direction comes from the player ship when following the player, and from the
            // firing ship otherwise.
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
