/*
 * Uses the same grouped fan as the enemy shooter, but the base yaw is each shooter's own world yaw
 * plus the RotationY attribute, and shots go to the PLAYERBOMB team. Initialize counts shooters
 * that share a transform name. Each shot numbers them in list order and offsets them left and
 * right of the base by multiples of ScatterDegrees. The first member of each group flashes the
 * muzzle, turned 180 degrees about y from the shooter.
 */
using UnityEngine;
using System.Collections.Generic;
using JaltatoRetro;

namespace JaltatoRetro {
	public class WeaponView_ShooterDirectionTurret : WeaponView
	{
		
		private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(90,180,0);
		private static Quaternion DIRECTION_LEFT = Quaternion.Euler(270, 0, 0);
		private static int FIREANGLE = 10;
		
		protected float _directionError;
		protected float _frequencyError;
		protected float _scatter = FIREANGLE;
		
		protected Dictionary<string, int> _bulletShooterMaxTimes = new Dictionary<string, int>();
		protected Dictionary<string, Quaternion> _bulletShooterOriginalDirection = new Dictionary<string, Quaternion>();
		
		protected Dictionary<string, int> _bulletShooterNTimes = new Dictionary<string, int>();
		
		public override void Initialize ()
		{
            base.Initialize ();
			_directionError = logic.attributes.GetFloat("DirectionError", 0);
			_scatter = logic.attributes.GetFloat("ScatterDegrees", FIREANGLE);
		
			foreach(BulletShooterView bullet in _bulletShooters){
				
				//store the direction of the bullet shooters
				Quaternion q = bullet.transform.parent.rotation;
				// The parent rotation is cleared during the reading and restored at the end of the
				// loop, leaving the scene orientation as it was.
				bullet.transform.parent.rotation = Quaternion.Euler(0,0,0);
				
				string bulletName = bullet.transform.name;
				if(!_bulletShooterMaxTimes.ContainsKey(bulletName)){
					_bulletShooterMaxTimes[bulletName] = 1;
					
					// For the first shooter of a name, the stored rotation is taken after a local
					// 180-degree yaw and a world 90-degree pitch, and the opposite turns are
					// applied afterwards.
					bullet.transform.Rotate(0,180,0);
					bullet.transform.Rotate(Vector3.right*90, Space.World);
					
					_bulletShooterOriginalDirection[bulletName] = bullet.transform.localRotation;
					
					bullet.transform.Rotate(0,-180,0);
					bullet.transform.Rotate(Vector3.right*-90, Space.World);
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
			
			bool doBulletMuzzle = false;
			
			_bulletShooterNTimes = new Dictionary<string, int>();
			foreach(BulletShooterView bullet in _bulletShooters){
				
				doBulletMuzzle = false;
				
				string bulletName = bullet.transform.name;
				if(!_bulletShooterNTimes.ContainsKey(bulletName)){
					_bulletShooterNTimes[bulletName] = 0;
					doBulletMuzzle = true;
				}else{
					_bulletShooterNTimes[bulletName]++;
				}
				
				float bulletIncX = 0 + _bulletShooterNTimes[bulletName];
				float max = _bulletShooterMaxTimes[bulletName];
				
				
				// Member numbers 0, 1, 2, 3, 4 map to slots 0, 1, -1, 2, -2, then shift by -0.5
				// for even group sizes. Two shooters at 10 degrees give -5 and +5 around the base
				// yaw.
				if(bulletIncX%2 != 0){
					bulletIncX = (bulletIncX+1)/2;
				}else{
					bulletIncX = -bulletIncX/2;
				}
				bulletIncX+=((max%2)-1)/2;
				
				// RotationY is read from the attributes on every shot rather than once in
				// Initialize.
				Vector3 vector = new Vector3(0, 0 + bulletIncX*_scatter + bullet.transform.rotation.eulerAngles.y + logic.attributes.GetFloat("RotationY", 0), 0);
				
				if(_directionError != 0f){
					vector.y+=Random.Range(-_directionError, _directionError);
				}

				alreadyPlayedSound = !doBulletMuzzle;
				Bullet b = bullet.Fire(ToTeam.PLAYERBOMB);
				if(b == null) continue;

				b.SetStartPosition(bullet.transform.position);
				b.SetStartRotation(Quaternion.Euler(vector));

				if(doBulletMuzzle){
					b.MuzzleFlash();
					b.muzzle.transform.rotation = bullet.transform.rotation * Quaternion.Euler(0,180,0);
				}
			}
		}
	}

}
