/*
 * When GenericSpawner's rules allow, asks the current LevelLogic for a wave matching
 * waveQueryString and sets it to start at targetPosition, or at this spawner when that is unset.
 */
using System;
using JaltatoRetro;
using UnityEngine;

public class WaveSpawner : GenericSpawner
{
    public String waveQueryString;
    public Transform targetPosition;

    public override void spawnMe()
    {
        Debug.Log("Enter");
        WaveView x =
            LevelLogic.current.SpawnWaveWithQueryString(waveQueryString);
        if (targetPosition == null)
            targetPosition = transform;
        x.startAtPos =true;
        x.startAtPosVector = targetPosition.position;
        Debug.Log("Wave spawned");
    }
}
