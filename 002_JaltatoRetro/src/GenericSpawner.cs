/*
 * Base spawner that chooses when to spawn and then calls the virtual spawnMe, which subclasses
 * override. A spawn is attempted at start or on trigger enter, exit or stay, but only for
 * colliders carrying UserShipMover. Each attempt is gated by a remaining count and a cooldown, and
 * may set a static phase string shared by every spawner.
 */
using System;
using JaltatoRetro;
using UnityEngine;

public class GenericSpawner : MonoBehaviour
{
    public enum SpawnMethod
    {
        SpawnAtStart,
        SpawnOnTriggerEnter,
        SpawnOnTriggerExit,
        SpawnOnTriggerStay
    };
    public SpawnMethod whenToSpawn;
    public float spawnCooldown;
    public int spawnCount;

    protected float coolDown;

    public Color gizmoColor = Color.green;

    public String changePhaseIfTriggered = String.Empty;

    public static String phase = "default";

	// Use this for initialization
	void Start () {
	    if (whenToSpawn == SpawnMethod.SpawnAtStart)
	    {
	        _spawnMe();
	    }
        
    }
	
	// Update is called once per frame
	void Update () {
	    // The cooldown keeps falling below zero while idle; only whether it is at or below zero
	    // matters.
	    coolDown -= Time.deltaTime;
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter");
        if (whenToSpawn == SpawnMethod.SpawnOnTriggerEnter &&
            other.gameObject.GetComponent<UserShipMover>() != null)
        {
            _spawnMe();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (whenToSpawn == SpawnMethod.SpawnOnTriggerExit &&
            other.gameObject.GetComponent<UserShipMover>() != null)
        {
            _spawnMe();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (whenToSpawn == SpawnMethod.SpawnOnTriggerStay &&
            other.gameObject.GetComponent<UserShipMover>() != null)
        {
            _spawnMe();
        }
    }

    public void _spawnMe()
    {
        // spawnCount -1 means unlimited and 0 blocks all spawns; a count of 2 allows two spawns,
        // then stops.
        if (this.spawnCount == -1 || spawnCount > 0)
        {
            // The cooldown starts at 0, so the first attempt passes. With spawnCooldown 2 and
            // SpawnOnTriggerStay, a ship staying inside spawns about every 2 seconds.
            if (this.coolDown <= 0f)
            {
                // With -1 the count is left as is, so spawns stay unlimited.
                if (spawnCount > 0) spawnCount--;
                spawnMe();
                if (changePhaseIfTriggered != String.Empty)
                {
                    // This sets the shared static phase for all spawners.
                    phase = changePhaseIfTriggered;
                }
                this.coolDown = spawnCooldown;
            }
        }
    }

    /// <summary>
    /// Does nothing here; subclasses put the actual spawn in their override.
    /// </summary>
    public virtual void spawnMe()
    {
        
    }

    void OnDrawGizmos()
    {
        Gizmos.color = this.gizmoColor;
        Gizmos.DrawSphere(transform.position, 10.0f);
    }
}
