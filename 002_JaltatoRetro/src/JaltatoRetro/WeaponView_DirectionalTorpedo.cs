/*
 * Fires one PLAYERTORPEDO shot from every shooter. Each shot starts at the shooter's own position
 * and rotation and shows its muzzle flash.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro {
	public class WeaponView_DirectionalTorpedo : WeaponView
	{
		
		private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(90,180,0);
		private static Quaternion DIRECTION_LEFT = Quaternion.Euler(270, 0, 0);
		
		
		public override void FireUpdate ()
		{
            base.FireUpdate();
			
			if(!CheckFire())return;
			
			foreach(BulletShooterView bullet in _bulletShooters){
				Bullet b = bullet.Fire(ToTeam.PLAYERTORPEDO);
				// A shooter whose Fire returns no bullet is skipped, and the rest still fire.
				if(b == null) continue;
				
				b.SetStartPosition(bullet.transform.position);
				b.SetStartRotation(bullet.transform.rotation);
					
				b.MuzzleFlash();
			}
		}
	}

}
