/*
 * Spins a grinder's parts container around its Y axis at 400 degrees per second. While it touches
 * a friendly ship with the same logic parent, and a grinder mover component is attached, it turns
 * the whole ship to face that ship.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_AmgarrGrinder : EnemyViewShip
    {
        protected Transform _claw;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            // The container's rotation is reset to zero here, so the spin starts from a known
            // angle.
            this._claw = this._shipGameObject.transform.FindChild("shipPartsContainer");
            this._claw.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        public override void Update()
        {
            base.Update();

            if (this._claw != null)
            {
                this._claw.transform.Rotate(0, Time.deltaTime * 400, 0);
            }
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip)
        {
            base.hCollisionStayWithShipFriend(otherCollidableShip);

            CPUMover_AmgarrGrinder mover = this._shipGameObject.GetComponent<CPUMover_AmgarrGrinder>();

            // Faces the partner on each frame the contact lasts; a different parent or a missing
            // mover leaves the heading unchanged.
            if (otherCollidableShip.logic.Parent == this.logic.Parent &&
                mover != null)
            {
                Quaternion rotation = Quaternion.LookRotation(otherCollidableShip.shipGameObject.transform.position - shipGameObject.transform.position);

                shipGameObject.transform.rotation = rotation;
            }
        }
    }
}
