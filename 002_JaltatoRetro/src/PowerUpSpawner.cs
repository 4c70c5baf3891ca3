/*
 * Spawns its power-up at most once, placed on this transform through the current LevelLogic.
 */
using System;
using JaltatoRetro;
using UnityEngine;

public class PowerUpSpawner : GenericSpawner
{
    public String powerupString;
    public bool spawned;

    public override void spawnMe()
    {
        if (spawned == false)
        {
            spawn();
        }
    }

    public void spawn()
    {
        if (this.spawned)
        {
            return;
        }

        // With no live LevelLogic, a 0.1 s easing acts as a timer to retry, repeating until one
        // exists.
        if (
            LevelLogic.current == null ||
            LevelLogic.current.destroyed
            )
        {
            Easing.easeFloat(0, 1, 0.1f, EasingType.Linear).setOnEasingComplete(() => spawn());
            return;
        }
        
        JaltatoRetro.PowerUpView pwup = LevelLogic.current.SpawnPowerUpOnTransform(powerupString, transform);
        // The destroyer is given the view it belongs to.
        if (pwup != null) pwup._powerUpGO.AddComponent<PowerupDestroyer>().pwup = pwup;
        Debug.Log("Spawning!");
        this.spawned = true;
    }
}
