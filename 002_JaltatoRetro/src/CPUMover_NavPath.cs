/*
 * Moves a ship along a Catmull-Rom spline built from a named level nav path. Start reads the path
 * name and options from the formation's attributes. Each unpaused Update runs Move. On its first
 * pass Move picks an entry point and builds the spline. It then stays one frame in lerpingIn.
 * After that, in splining, it advances a timer, maps the timer to a spline parameter and eases the
 * ship toward that point. Yaw is reset from the formation's horizontal direction every frame, and
 * the parent wave gets an event when the path end is reached.
 */
using UnityEngine;
public class CPUMover_NavPath : CPUMover {

	public static Quaternion ROTATION_LEFT = Quaternion.Euler (0f, 0f, 0f);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler (0f, 180f, 0f);

	public enum navStates
	{
		seeking,
		lerpingIn,
		splining
	}

	public enum startMode
	{
		start,
		nearest,
		end
	}

	public navStates state = navStates.seeking;
	public JaltatoRetro.NavPath navPath;
	public startMode start = startMode.start;
	public bool moveToPlayer = false;
	
	public string navPathName = string.Empty;
	public int direction = 1;
	public float interpolationStep = 0.01f;
	float easeTime;
	float elapsed;
	Vector3[] navPoints;
	CRSpline spline;
	float minDistance = 1e+11f;
	float nearestTime;
	Vector3 nearestPoint = Vector3.zero;
	bool endpointEventFired = false;

	public override void Start ()
	{
		base.gameObject.transform.rotation = (this.formation.horizontalDirection == 1)? ROTATION_RIGHT : ROTATION_LEFT;
		this.navPathName = this.formation.attributes.GetString("NavPath", string.Empty);
		// Only "nearest", which is also the default, selects nearest mode; any other value selects
		// start.
		this.start = (this.formation.attributes.GetString("StartMode","nearest") == "nearest") ? startMode.nearest : startMode.start;
		// Only the exact string "false" turns this off; any other value turns it on.
		this.moveToPlayer = (this.formation.attributes.GetString("MoveToPlayer", "false") == "false") ? false : true;
		base.Start ();
		this.navPath = JaltatoRetro.LevelView.current._navPaths[this.navPathName];
	}

	public override void Update ()
	{
		if(JaltatoRetro.JaltatoRetroGame.current.paused)
		{
			return;
		}

		base.Update ();
		this.Move ();
	}

	public void buildSpline()
	{
		this.navPoints = new Vector3[navPath.pathScript.path.Length];
		int i = 0;
		int j = 0;
		foreach(Transform t in navPath.pathScript.path)
		{
			this.navPoints[i++] = this.navPath.pathScript.path[j++].position;
		}
	
		this.spline = new CRSpline(navPoints);
	}

	/// <summary>
	/// Copies every path point and inserts the given point second: a path A, B, C becomes A, given,
	/// B, C.
	/// </summary>
	public void buildSpline(Vector3 addNavAtStart)
	{
		this.navPoints = new Vector3[navPath.pathScript.path.Length+1];
		int i = 0;
		int j = 0;
		foreach(Transform t in navPath.pathScript.path)
		{
			this.navPoints[i++] = this.navPath.pathScript.path[j++].position;
			if (i == 1)
			{
				this.navPoints[i++] = addNavAtStart;
			}
		}

		this.spline = new CRSpline(navPoints);
	}

	public void startAtStart ()
	{
		// Duration covers the path length plus the detour from the current position to path point
		// 1, at ship speed; e.g. length 20, detour 10 and speed 5 give 6 seconds.
		this.easeTime = (this.navPath.lenght + Vector3.Distance(base.gameObject.transform.position, this.navPath.pathScript.path[1].position))/this.formation.shipView.logic.speed;
		this.state = navStates.lerpingIn;
		this.buildSpline(base.gameObject.transform.position);
	}

	public void startAtNearest ()
	{
		this.buildSpline();

		this.navPath = JaltatoRetro.LevelView.current._navPaths[this.navPathName];
		
		// Samples the spline every interpolationStep from 0 to 1 and keeps the closest sample;
		// minDistance starts huge, so the first sample is always taken at first.
		for (float t=0.0f; t<=1.0f; t+=this.interpolationStep)
		{
			Vector3 curvePoint = this.spline.Interp(t);
			float distance = Vector3.Distance(base.gameObject.transform.position, curvePoint);
			if (distance < this.minDistance)
			{
				this.minDistance = distance;
				this.nearestTime = t;
				this.nearestPoint = curvePoint;
			}
		}
		

		this.easeTime = (this.navPath.lenght)/this.formation.shipView.logic.speed;
		// Starts the timer partway so that the first spline parameter equals the nearest sample;
		// e.g. easeTime 10 s and nearest t 0.3 give elapsed 3 s.
		this.elapsed = this.easeTime * this.nearestTime;
		this.state = navStates.lerpingIn;

	}


	protected virtual void Move ()
	{	
		switch(this.state)
		{
			case navStates.seeking:

				if (this.navPathName == null)
				{
					return;
				}

				if (!JaltatoRetro.LevelView.current._navPaths.ContainsKey(this.navPathName))
				{
					Debug.LogError("NavPath " + this.navPathName + " not found");
					return;
				}
				
				if (this.start == startMode.start)
				{
					this.startAtStart();
				}
				
				// made nearest the default behaviour
				// doesn't matter where he is, nearest will
				// always start off on the spline

				if (this.start == startMode.nearest)
				{
					this.startAtNearest();
				}

			break;

			case navStates.lerpingIn:

				this.state = navStates.splining;

			break;

			case navStates.splining:
				
				// With moveToPlayer, a horizontal direction of -1 runs the timer backward along
				// the path; the clamp below keeps the parameter within 0..1.
				this.elapsed += (this.moveToPlayer)? (Time.deltaTime * this.formation.horizontalDirection) : Time.deltaTime;

				float t = Mathf.Clamp01(this.elapsed/this.easeTime);

				Vector3 splinePoint = this.spline.Interp(t);

				float distance = Vector3.Distance(splinePoint, base.gameObject.transform.position);
				// Lerping by deltaTime/timeToLerp moves the ship about 1.5 × speed × deltaTime
				// toward the point each frame; Lerp clamps the factor, so a point at zero distance
				// is reached exactly.
				float timeToLerp = distance/(this.formation.shipView.logic.speed*1.5f);

				base.gameObject.transform.position = Vector3.Lerp(base.gameObject.transform.position, splinePoint, Time.deltaTime/timeToLerp);

				// The event fires once each time t reaches 1.
				if(t == 1.0f && !this.endpointEventFired)
				{
					this.FireEventToParentWave(this.navPathName + "_ENDPOINT_REACHED");
				}
				// Re-arms whenever t drops back below 1, so running backward and returning to the
				// end fires the event again.
				this.endpointEventFired = t == 1.0f;
			break;
		}
		
		base.gameObject.transform.rotation = (this.formation.horizontalDirection == 1)? ROTATION_RIGHT : ROTATION_LEFT;
	}
	
	public override Vector3 GetStartOffset( )
	{
		// Places the spawn offset at the level's right edge.
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX, 0, 0);
	}
}
