/*
 * Mule enemy view that jitters sideways by a random amount each frame while it stays in contact
 * with another ship.
 */
using System;
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_MuleEnemy : EnemyViewShip
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

		protected override void hCollisionStayWithShip (GenericViewShip otherCollidableShip)
		{// enemys collide with sides
			base.hCollisionStayWithShip (otherCollidableShip);
			// The integer range gives -40 to 39 units per second along the ship's local X; at 60
			// frames a second, that is at most about 0.67 units a frame.
			_shipGameObject.transform.Translate(UnityEngine.Random.Range(-40, 40) * Time.deltaTime, 0, 0);
		}
    }
}
