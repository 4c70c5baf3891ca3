/*
 * Wasp enemy view with no overrides, so the factory's name mapping finds a view that behaves as
 * the base enemy view.
 */
using UnityEngine;

namespace JaltatoRetro
{
    public class EnemyViewShip_WaspEnemy : EnemyViewShip
    {}
}
