/*
 * Tick enemy view that empties both the ship collision handler and the generic collider handler,
 * so touching ships or other colliders runs none of the base handling for those events, including
 * the LAST_HIT update.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_Tick : EnemyViewShip
	{
		protected Transform _disc;
		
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
		
		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
		}

		 	protected override void hCollisionEnterWithShip (GenericViewShip otherCollidableShip)
		{
		}
		
		public override void OnCollisionEnterGenericCollider(Collider otherCollider)
		{
		}
	}
}
