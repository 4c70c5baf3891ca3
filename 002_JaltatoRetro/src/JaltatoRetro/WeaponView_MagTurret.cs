/*
 * Charging cannon. While CheckFire passes, particle systems beside the first shooter grow each
 * frame, and a vortex effect on the main camera follows and strengthens with them. When a bullet
 * fires, the charge resets, a white fade plays and the turret is kicked back. The turret then
 * eases back toward its rest position a little on each call.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_MagTurret : WeaponView
    {
        /// <summary>
        /// Recoil moves the parent of the first shooter that fires. Its rest position is captured
        /// once.
        /// </summary>
        protected Transform _goToRecoil;
        protected Vector3 _goToRecoilOriginalPos;
        /// <summary>
        /// Found under the first shooter's parent on the first pass through the loop. Until then
        /// the charge block is skipped.
        /// </summary>
        protected ParticleAnimator _particlesAnimator;
        protected ParticleRenderer _particlesRenderer;
        protected ParticleEmitter _particlesEmitter;
        protected ParticleAnimator _particles2Animator;
        /// <summary>
        /// Vortex component living on the main camera, shared for the twirl effect and removed in
        /// Destroy.
        /// </summary>
        protected VortexEffect _cameraTwirlPP;
        /// <summary>
        /// Set only when this weapon adds the vortex component itself.
        /// </summary>
        protected Vector2 _cameraAspectFactor;

        public WeaponView_MagTurret()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update()
        {
            base.Update();
        }

        public override void Destroy()
        {
            // Removes the camera component so the twirl does not remain after the weapon is gone.
            if (_cameraTwirlPP != null) GameObject.Destroy(_cameraTwirlPP);
            base.Destroy();
        }

        public override void FireUpdate()
        {

            base.FireUpdate();

            if (!CheckFire()) return;

            // Charge growth needs the particles looked up on an earlier call, so the first call
            // only finds them.
            if(_particlesAnimator != null)
            {
                // lengthScale grows 5 per second and sizeGrow grows 1 per second. After 2 seconds
                // sizeGrow is 2, giving a twirl angle of 100 and a radius of the aspect factor
                // times 2/60.
                _particlesRenderer.lengthScale += Time.deltaTime * 5;
                _particlesAnimator.sizeGrow += Time.deltaTime;
                _particles2Animator.sizeGrow += Time.deltaTime;
                if (_cameraTwirlPP == null)
                {
                    // An existing VortexEffect on the camera is reused. The shader and aspect
                    // factor are set only when a new one is added.
                    _cameraTwirlPP = Camera.main.GetComponent<VortexEffect>();
                    if (_cameraTwirlPP == null)
                    {
                        _cameraTwirlPP = Camera.main.gameObject.AddComponent<VortexEffect>();
                        _cameraTwirlPP.shader = Shader.Find("Hidden/Twirt Effect Shader");
                        // Adding 0f forces float division. For a 1920×1080 screen this gives
                        // (0.5625, 1), which evens out the twirl's shape on a wide view.
                        _cameraAspectFactor = new Vector2((0f + Screen.height) / (0f + Screen.width), 1f);
                    }
                }
                // The twirl centre follows the charging particles in viewport coordinates.
                _cameraTwirlPP.center = Camera.main.WorldToViewportPoint(_particlesAnimator.gameObject.transform.position);
                _cameraTwirlPP.angle = _particles2Animator.sizeGrow * 50;
                _cameraTwirlPP.radius = _cameraAspectFactor * _particles2Animator.sizeGrow / 60;
                
            }

            int i = -1;         
            foreach (BulletShooterView shooter in _bulletShooters)
            {
                if (_particlesAnimator == null)
                {
                    // FindChild looks for direct children with these names under the shooter's
                    // parent.
                    Transform particles = shooter.transform.parent.FindChild("particles");
                    _particlesAnimator = particles.GetComponent<ParticleAnimator>();
                    _particlesRenderer = particles.GetComponent<ParticleRenderer>();

                    Transform particles2 = shooter.transform.parent.FindChild("particles2");
                    _particles2Animator = particles2.GetComponent<ParticleAnimator>();
                }
                Bullet wBullet = shooter.Fire(0);
                if (wBullet == null) continue;

                if (_particlesAnimator != null)
                {
                    // A fired shot resets the charge, so growth restarts from zero on the next
                    // calls.
                    _particlesRenderer.lengthScale = 0f;
                    _particlesAnimator.sizeGrow = 0f;
                    _particles2Animator.sizeGrow = 0f;

                    // White fade-in that peaks at 0.4 alpha, with speed 0.5.
                    QuadFaderScript wFadeInColor = QuadFaderScript.CreateFadeIn();
                    wFadeInColor.color = Color.white;
                    wFadeInColor.maxAlpha = 0.4f;
                    wFadeInColor.speed = 0.5f;
                }

                if (_goToRecoil == null)
                {
                    _goToRecoil = shooter.transform.parent;
                    _goToRecoilOriginalPos = _goToRecoil.transform.localPosition;
                }
                // Translate defaults to local space, so each fired bullet pushes the turret 10
                // units along its own x axis.
                _goToRecoil.Translate(10, 0, 0);

                wBullet.SetStartPosition(shooter.transform.position);
                Quaternion dir_rot = shooter.transform.rotation;
                wBullet.SetStartRotation(dir_rot);
                wBullet.MuzzleFlash();
                
      
                i++;
            }

            // Each call closes 2×deltaTime of the remaining gap. At 60 frames per second that is
            // about 3.3% per call.
            if (_goToRecoil != null)
                _goToRecoil.transform.localPosition = Vector3.Lerp(_goToRecoil.transform.localPosition, _goToRecoilOriginalPos, 2 * Time.deltaTime);


        }
    }
}
