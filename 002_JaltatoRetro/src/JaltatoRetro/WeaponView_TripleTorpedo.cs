/*
 * Fires PLAYERTORPEDO shots in a spread. The base rotation depends on whether the ship faces right
 * or left, and each successive bullet adds 20 more degrees on both x and y.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro {
	public class WeaponView_TripleTorpedo : WeaponView
	{
		
		private static Vector3 DIRECTION_RIGHT = new Vector3(90,180,0);
		private static Vector3 DIRECTION_LEFT = new Vector3(270, 0, 0);
		
		public override void Update ()
		{
			base.Update ();
		}
		
		public override void FireUpdate ()
		{
            base.FireUpdate();
			
			if(!CheckFire())return;
			
			int currDirection = -1;
			foreach(BulletShooterView bullet in _bulletShooters){
				Bullet b = bullet.Fire(ToTeam.PLAYERTORPEDO);
				if(b == null) continue;
				
				b.SetStartPosition(bullet.transform.position);
				Vector3 vector = _genericShip.horizontalDirection > 0 ? DIRECTION_RIGHT : DIRECTION_LEFT; 
				
				// With three shooters the offsets are -10, +10 and +30. currDirection advances
				// only after a bullet was made, so a shooter that fails hands its slot to the next
				// one.
				vector += new Vector3(currDirection*10, currDirection*10, 0);
				b.SetStartRotation(Quaternion.Euler(vector));
				b.MuzzleFlash();
				currDirection+=2;
			}
		}
	}
}
