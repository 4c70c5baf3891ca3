/*
 * Fires enemy shots as symmetric fans. Shooters that share a transform name form one group, and
 * Initialize counts the size of each group once. On each shot, FireUpdate numbers the members of a
 * group in list order and turns each number into an alternating left/right slot. Each slot is
 * multiplied by the ScatterDegrees attribute and added to the owning ship's yaw. Only the first
 * member of a group flashes its muzzle and is marked as not yet having played the firing sound.
 */
using UnityEngine;
using System.Collections.Generic;
using JaltatoRetro;

namespace JaltatoRetro {
	public class WeaponView_ShooterDirectionEnemy : WeaponView
	{
		
		private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(90,180,0);
		private static Quaternion DIRECTION_LEFT = Quaternion.Euler(270, 0, 0);
		private static int FIREANGLE = 10;
		
		protected float _directionError;
		protected float _frequencyError;
		protected float _scatter = FIREANGLE;
		
		/// <summary>
		/// Group size for each shooter name, used as the fan width in FireUpdate.
		/// </summary>
		protected Dictionary<string, int> _bulletShooterMaxTimes = new Dictionary<string, int>();
		protected Dictionary<string, Quaternion> _bulletShooterOriginalDirection = new Dictionary<string, Quaternion>();
		
		/// <summary>
		/// Counts how many members of each group have fired in the current shot; it is rebuilt on
		/// every shot so numbering restarts at zero.
		/// </summary>
		protected Dictionary<string, int> _bulletShooterNTimes = new Dictionary<string, int>();
		
		public override void Initialize ()
		{
            base.Initialize ();
			_directionError = logic.attributes.GetFloat("DirectionError", 0);
			_scatter = logic.attributes.GetFloat("ScatterDegrees", FIREANGLE);
			
			foreach(BulletShooterView bullet in _bulletShooters){
								
				//store the direction of the bullet shooters
				
				Quaternion q = bullet.transform.parent.rotation;
				// The parent's rotation is cleared while the shooter is read and restored
				// afterwards, so the scene is left as it was.
				bullet.transform.parent.rotation = Quaternion.Euler(0,0,0);
				
				string bulletName = bullet.transform.name;
				if(!_bulletShooterMaxTimes.ContainsKey(bulletName)){
					_bulletShooterMaxTimes[bulletName] = 1;
					_bulletShooterOriginalDirection[bulletName] = bullet.transform.localRotation;
				}else{
					_bulletShooterMaxTimes[bulletName]++;
				}
				
				bullet.transform.parent.rotation = q;
			}
		}
		
		public override void FireUpdate ()
		{
			base.FireUpdate ();
			
			if(!CheckFire( ))return;
			
			_bulletShooterNTimes = new Dictionary<string, int>();
			bool doBulletMuzzle = false;
			foreach(BulletShooterView bullet in _bulletShooters){
				
				string bulletName = bullet.transform.name;
				doBulletMuzzle = false;
				
				if(!_bulletShooterNTimes.ContainsKey(bulletName)){
					_bulletShooterNTimes[bulletName] = 0;
					doBulletMuzzle = true;
				}else{
					_bulletShooterNTimes[bulletName]++;
				}
				
				float bulletIncX = 0 + _bulletShooterNTimes[bulletName];
				float max = _bulletShooterMaxTimes[bulletName];
				
				
				// Slot mapping for member number n: 0→0, 1→1, 2→-1, 3→2, 4→-2. The next line
				// shifts every slot by -0.5 when the group size is even. So three shooters at 10
				// degrees fan to 0, 10 and -10, and two shooters fan to -5 and +5.
				if(bulletIncX%2 != 0){
					bulletIncX = (bulletIncX+1)/2;
				}else{
					bulletIncX = -bulletIncX/2;
				}
				bulletIncX+=((max%2)-1)/2;
				
				Quaternion tempRotation = Quaternion.Euler(0, myShip.shipGameObject.transform.rotation.eulerAngles.y,0 );
				
				Vector3 vector = tempRotation.eulerAngles;
				
				vector+=new Vector3(0 , 0 + bulletIncX*_scatter, 0);
				
				if(_directionError != 0f){
					vector.y+=Random.Range(-_directionError, _directionError);
				}
	
				alreadyPlayedSound = !doBulletMuzzle;
				Bullet b = bullet.Fire(ToTeam.ENEMY);
				if(b == null) continue;
				
				b.SetStartPosition(bullet.transform.position);
				b.SetStartRotation(Quaternion.Euler(vector));
				
				if(doBulletMuzzle){
					b.MuzzleFlash();
					b.muzzle.transform.rotation = bullet.transform.rotation;
				}
			}
		}
	}

}
