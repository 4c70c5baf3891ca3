/*
 * Makes a pod trail behind the player. It keeps a list of recorded player positions, newest first,
 * and fits a spline through them every frame. It then smoothly damps the pod toward a point on
 * that spline chosen by its trail index. Its x scale is mirrored to face the player's direction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using JaltatoRetro;

public class CPUMover_Pod : CPUMover {
	public static Quaternion ROTATION_LEFT = Quaternion.Euler (0f, 0f, 0f);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler (0f, 180f, 0f);

	protected CPUShooter shooter;
	private float xscale;

	private Vector3 vel = Vector3.zero;
	public Vector3 targetPosition = Vector3.zero;
	public List<Vector3> playerPositions = new List<Vector3>();
	public float distanceThreshold = 8;
	public int maxSegments = 20;
	public float queueDistance = 0.02f;
	public float followTime = 0.3f;

	public override void Start ()
	{
		base.Start ();
		this.xscale = base.transform.localScale.x; 
	}

	public override void Update ()
	{
		if(JaltatoRetroGame.current.paused)
		{
			return;
		}

		base.Update();

		this.Move();
	}

	protected virtual void Move()
	{
		if ((GameObject)JaltatoRetro.PlayerViewShip.current.shipGameObject == null)
		{
			return;
		}

		// The list cap follows the player's trail count plus four; only one oldest point is
		// removed per frame, so a larger shrink takes several frames.
		this.maxSegments = JaltatoRetro.PlayerViewShip.current.trailCount + 4;
		float sign = (JaltatoRetro.PlayerViewShip.current.horizontalDirection == 1)? -1 : 1;
		base.transform.localScale = new Vector3(this.xscale * sign, base.transform.localScale.y, base.transform.localScale.z);

		Transform playerTransform = JaltatoRetro.PlayerViewShip.current.shipGameObject.transform;
		Transform podTransform = base.gameObject.transform;

		if (this.playerPositions.Count == 0)
		{
			this.playerPositions.Add (playerTransform.position);
			// Subtracting a negative z adds it: a player at z 0 seeds points at z 0, 10, 10, 40,
			// 40.
			this.playerPositions.Add (playerTransform.position - new Vector3(0,0,-10));
			this.playerPositions.Add (playerTransform.position - new Vector3(0,0,-10));
			this.playerPositions.Add (playerTransform.position - new Vector3(0,0,-40));
			this.playerPositions.Add (playerTransform.position - new Vector3(0,0,-40));

		}

		// A new point is recorded only after the player moves more than distanceThreshold from the
		// newest one.
		if (Vector3.Distance(this.playerPositions[0], playerTransform.position) > this.distanceThreshold)
		{
			this.playerPositions.Insert(0, playerTransform.position);
		}

		if (this.playerPositions.Count > this.maxSegments)
		{
			this.playerPositions.RemoveAt(this.playerPositions.Count-1);
		}

		CRSpline spline = new CRSpline(this.playerPositions.ToArray());
		float div = (1 - this.queueDistance);
		// Spreads pods along the spline by trail index after a queueDistance gap; e.g. gap 0.02,
		// trail count 4 and index 2 give 0.98/4 × 2 + 0.02 = 0.51.
		float footer = div/JaltatoRetro.PlayerViewShip.current.trailCount * this.myShip.trailIndex + this.queueDistance;
		footer = Mathf.Clamp01( footer );
		// vel keeps SmoothDamp's velocity between frames.
		podTransform.position = Vector3.SmoothDamp(podTransform.position, spline.Interp(footer), ref vel, this.followTime );	
	}
}
