/*
 * Rolls a bully grinder's rig around its local Z axis at 90 degrees per second, after tilting it
 * -90 degrees about X during setup. When the grinder mover component is present, it also turns the
 * ship to face a touching friendly ship that shares its logic parent.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_AmgarrGrinderBully : EnemyViewShip
    {
        protected Transform _claw;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            this._claw = this._shipGameObject.transform.FindChild("shipPartsContainer/ererig");
            // The X tilt is set before any rotation in Update, which then spins the rig about its
            // own Z axis.
            this._claw.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        }

        public override void Update()
        {
            base.Update();

            if (this._claw != null)
            {
                this._claw.transform.Rotate(0, 0, Time.deltaTime * 90);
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

            // Only siblings under one logic parent pull the heading, and only while a
            // CPUMover_AmgarrGrinder sits on the ship object.
            if (otherCollidableShip.logic.Parent == this.logic.Parent &&
               mover != null)
            {
                Quaternion rotation = Quaternion.LookRotation(otherCollidableShip.shipGameObject.transform.position - shipGameObject.transform.position);

                shipGameObject.transform.rotation = rotation;
            }

        }
    }
}
