/*
 * Gray turret view that finds turret_head under turret_base and each frame turns it toward the
 * player, with a 90 degree Y offset, at rate 3. It adds a camera shake of 5 when the ship dies.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_GrayTurret : EnemyViewShip
	{
		protected Transform _head;
		protected float _rotationConstraint;
		protected float _rotationSpeed = 3.0f;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            // Null when the prefab lacks this path; Update then returns early rather than failing.
            _head = this._shipGameObject.transform.FindChild("turret_base/turret_head");
        }

        public override void Update()
        {
            base.Update();

            if (PlayerViewShip.current.shipGameObject == null)
            {
                // player ship dont found.
                return;
            }
            if (this._head == null)
            {
                return;
            }
            if (this._head.transform == null)
            {
                return;
            }

			Quaternion wantedRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - this._head.transform.position) * Quaternion.Euler(0, 90.0f, 0);
			
			// At rate 3 and 60 frames a second, the head closes about 5 percent of the remaining
			// angle each frame, so it trails a moving player.
			_head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, wantedRotation, Time.deltaTime * this._rotationSpeed);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

		protected override void ShipDeath ()
		{
			GameCameraView.shakeForce += 5;
			base.ShipDeath();
		}
	}
}
