/*
 * Special weapon that fires on Initialize and on every Update. Bullets fan out by a configurable
 * number of degrees per successful shot. On its first FireUpdate that passes CheckFire, a
 * player-owned weapon also shields the player if unshielded and spawns the configured ships into
 * the player's trail.
 */
using UnityEngine;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class WeaponView_OverseerSpecial : WeaponView
    {
        public WeaponView_OverseerSpecial()
        {
        }
        /// <summary>
        /// Default spread in degrees when the ScatterDegrees attribute is absent.
        /// </summary>
        private static int FIREANGLE = 10;
        /// <summary>
        /// Latch that limits the shield and spawn step to a single run.
        /// </summary>
        public bool spawned = false;
        /// <summary>
        /// Comma-separated ship names read from the SpawnShips attribute.
        /// </summary>
        public string shipsToSpawn;
        protected float _scatter = FIREANGLE;

        public override void Initialize()
        {
            base.Initialize();
            // Attributes are read after base initialization, before the first firing attempt.
            _scatter = logic.attributes.GetFloat("ScatterDegrees", FIREANGLE);
            shipsToSpawn = logic.attributes.GetString("SpawnShips", string.Empty);
            FireUpdate();
        }

        public override void Update()
        {
            FireUpdate();
            base.Update();
        }

        public override void FireUpdate()
        {
            base.FireUpdate();

            if (!CheckFire()) return;
            int i = -1;
            bool firedSomething = false;
            for (int bi = 0; bi < _bulletShooters.Count; bi++)
            {
                BulletShooterView shooter = _bulletShooters[bi];
                Bullet wBullet = shooter.Fire(i);
                if (wBullet == null) continue;
                wBullet.SetStartPosition(shooter.transform.position);
                // With a scatter of 10 and three successful bullets, the yaws are -10°, 0° and
                // 10°.
                wBullet.SetStartRotation(Quaternion.Euler(new Vector3(0, i * _scatter, 0)));
                wBullet.MuzzleFlash();
                i++;
                firedSomething = true;
            }
            // Runs once per weapon even when nothing fired. Non-player owners only set the latch.
            if (!spawned)
            {
                if (myShip is PlayerViewShip)
                {
                    if (!myShip.HasShields())
                        new ShieldLogic_Base("Shield_OverseerBomb").AddToShip(PlayerViewShip.current.logic);
                    // Empty entries are removed, so an empty attribute spawns nothing. Names are
                    // not trimmed, so "A, B" yields " B".
                    string[] ships = shipsToSpawn.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string ship in ships)
                    {
                        GenericViewShip spawnedShip = (myShip as PlayerViewShip).addShipToTrail(ship);
                        // The integer Random.Range excludes its maximum, so the x and z offsets
                        // fall in -10..9. Spawned ships are placed 10 units below the player.
                        spawnedShip.myTransform.position = PlayerViewShip.current.myTransform.position + new Vector3(Random.Range(-10, 10), -10, Random.Range(-10, 10));
                    }
                }
                spawned = true;
            }
        }
    }
}
