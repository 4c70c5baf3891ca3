/*
 * One running tween: a float, a Vector3 or a transform along a path goes from a start to an end
 * value over easeTime seconds, shaped by an EasingType. The fluent set* calls return the easing so
 * calls can be chained. EasingManager advances every easing each frame, also while the game is
 * paused.
 */
using System;
using UnityEngine;

public class Easing
{
	public event Action<Easing, float> onEasingProgressFloat;
	public event Action onEasingComplete;

	public float easeTime;
	public float elapsed;
	internal string group;

	protected EasingType _type;
	protected EasingLoopType _loop = EasingLoopType.None;
	protected float _delay;
	protected bool _backwards;
	internal bool removed;
	protected Action<Easing, Vector3> _onProgressVector3;
	protected Action<Easing> _onRemoved;

	protected float _fromFloat, _toFloat;
	protected Vector3 _fromVector, _toVector;
	protected bool _isVector;

	protected Transform _pathTarget;
	protected CRSpline _spline;
	protected bool _alignWithPath;
	protected Transform _lookAtTarget;
	protected Vector3 _lookAtUp;

	protected Easing(float duration, EasingType type, string easingGroup)
	{
		easeTime = duration;
		_type = type;
		group = easingGroup;
		EasingManager.addEasing(this);
	}

	public static Easing easeFloat(float from, float to, float duration, EasingType type)
	{
		return easeFloat(from, to, duration, type, null);
	}

	public static Easing easeFloat(float from, float to, float duration, EasingType type, string group)
	{
		Easing easing = new Easing(duration, type, group);
		easing._fromFloat = from;
		easing._toFloat = to;
		return easing;
	}

	public static Easing easeVector3(Vector3 from, Vector3 to, float duration, EasingType type)
	{
		Easing easing = new Easing(duration, type, null);
		easing._isVector = true;
		easing._fromVector = from;
		easing._toVector = to;
		return easing;
	}

	/// <summary>
	/// Moves target through the path's points over the path's duration.
	/// </summary>
	public static Easing easePath(Transform target, PathScript path, string group)
	{
		return easePath(target, path.path, path.duration, group);
	}

	/// <summary>
	/// Moves target along a Catmull-Rom spline through the waypoints' current positions.
	/// </summary>
	public static Easing easePath(Transform target, Transform[] waypoints, float duration, string group)
	{
		Vector3[] points = new Vector3[waypoints.Length + 2];
		for (int i = 0; i < waypoints.Length; i++)
		{
			points[i + 1] = waypoints[i].position;
		}
		points[0] = points[1];
		points[points.Length - 1] = points[points.Length - 2];
		if (points.Length < 4)
		{
			points = new Vector3[] { points[0], points[0], points[0], points[0] };
		}
		Easing easing = new Easing(duration, EasingType.Linear, group);
		easing._pathTarget = target;
		easing._spline = new CRSpline(points);
		return easing;
	}

	/// <summary>
	/// Runs the controller's path on its target (the controller's own transform when none is set).
	/// </summary>
	public static Easing easeController(PathController controller)
	{
		Transform target = controller.target != null ? controller.target : controller.transform;
		return easePath(target, controller, null);
	}

	public Easing setOnEasingProgressFloat(Action<Easing, float> handler)
	{
		onEasingProgressFloat = handler;
		return this;
	}

	public Easing setOnEasingProgressVector3(Action<Easing, Vector3> handler)
	{
		_onProgressVector3 = handler;
		return this;
	}

	public Easing setOnEasingComplete(Action handler)
	{
		onEasingComplete = handler;
		return this;
	}

	/// <summary>
	/// Called when the easing is taken away through EasingManager before it ends.
	/// </summary>
	public Easing setOnEasingremoved(Action<Easing> handler)
	{
		_onRemoved = handler;
		return this;
	}

	/// <summary>
	/// Seconds to wait before the first run starts.
	/// </summary>
	public Easing setDelay(float delay)
	{
		_delay = delay;
		return this;
	}

	/// <summary>
	/// Loop restarts from the start after each run, PingPong runs back and forth; the complete
	/// handler is called at the end of every run.
	/// </summary>
	public Easing loopMe(EasingLoopType loopType)
	{
		_loop = loopType;
		return this;
	}

	public Easing alignPathWithSpeed(bool align)
	{
		_alignWithPath = align;
		return this;
	}

	public Easing lookAt(Transform target, Vector3 up)
	{
		_lookAtTarget = target;
		_lookAtUp = up;
		return this;
	}

	/// <summary>
	/// Drops the handlers and stops the easing without calling the removed handler.
	/// </summary>
	public void clear()
	{
		onEasingProgressFloat = null;
		_onProgressVector3 = null;
		onEasingComplete = null;
		_onRemoved = null;
		EasingManager.dropEasing(this);
	}

	internal void notifyRemoved()
	{
		if (_onRemoved != null) _onRemoved(this);
	}

	/// <summary>
	/// Advances by dt seconds; true once the easing has ended for good.
	/// </summary>
	internal bool update(float dt)
	{
		if (_delay > 0f)
		{
			_delay -= dt;
			if (_delay > 0f) return false;
			dt = -_delay;
		}
		elapsed += dt;
		float t = easeTime > 0f ? Mathf.Clamp01(elapsed / easeTime) : 1f;
		apply(ease(_type, _backwards ? 1f - t : t));
		if (t < 1f) return false;

		if (onEasingComplete != null) onEasingComplete();
		if (_loop == EasingLoopType.None || removed) return true;
		elapsed = 0f;
		if (_loop == EasingLoopType.PingPong) _backwards = !_backwards;
		return false;
	}

	protected void apply(float p)
	{
		if (_spline != null)
		{
			if (_pathTarget == null) return;
			_pathTarget.position = _spline.Interp(p);
			if (_alignWithPath)
			{
				Vector3 velocity = _spline.Velocity(p);
				if (velocity != Vector3.zero) _pathTarget.LookAt(_pathTarget.position + velocity);
			}
			if (_lookAtTarget != null) _pathTarget.LookAt(_lookAtTarget, _lookAtUp);
		}
		else if (_isVector)
		{
			if (_onProgressVector3 != null) _onProgressVector3(this, _fromVector + (_toVector - _fromVector) * p);
		}
		else
		{
			if (onEasingProgressFloat != null) onEasingProgressFloat(this, _fromFloat + (_toFloat - _fromFloat) * p);
		}
	}

	/// <summary>
	/// Maps time 0..1 to progress; progress starts at 0 and ends at 1 but Back and Elastic curves
	/// pass outside that range on the way.
	/// </summary>
	protected static float ease(EasingType type, float t)
	{
		switch (type)
		{
			case EasingType.InQuadratic: return t * t;
			case EasingType.InCubic: return t * t * t;
			case EasingType.InQuartic: return t * t * t * t;
			case EasingType.InQuintic: return t * t * t * t * t;
			case EasingType.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EasingType.OutQuartic: return 1f - Mathf.Pow(1f - t, 4f);
			case EasingType.OutQuintic: return 1f - Mathf.Pow(1f - t, 5f);
			case EasingType.InOutCubic: return inOut(t, 3f);
			case EasingType.InOutQuintic: return inOut(t, 5f);
			case EasingType.OutInCubic: return outIn(t, 3f);
			case EasingType.OutInQuartic: return outIn(t, 4f);
			case EasingType.BackInCubic: return backIn(t, 3);
			case EasingType.BackInQuartic: return backIn(t, 4);
			case EasingType.OutBackCubic: return 1f - backIn(1f - t, 3);
			case EasingType.OutBackQuartic: return 1f - backIn(1f - t, 4);
			case EasingType.OutElasticSmall: return outElastic(t, 10f, 1.5f);
			case EasingType.OutElasticBig: return outElastic(t, 6f, 2f);
			case EasingType.InElasticSmall: return 1f - outElastic(1f - t, 10f, 1.5f);
			case EasingType.InElasticBig: return 1f - outElastic(1f - t, 6f, 2f);
			default: return t;
		}
	}

	protected static float inOut(float t, float power)
	{
		if (t < 0.5f) return Mathf.Pow(2f * t, power) * 0.5f;
		return 1f - Mathf.Pow(2f - 2f * t, power) * 0.5f;
	}

	protected static float outIn(float t, float power)
	{
		if (t < 0.5f) return (1f - Mathf.Pow(1f - 2f * t, power)) * 0.5f;
		return 0.5f + Mathf.Pow(2f * t - 1f, power) * 0.5f;
	}

	/// <summary>
	/// Dips below 0 before rising: (s+1)t^n - s t^(n-1).
	/// </summary>
	protected static float backIn(float t, int power)
	{
		const float s = 1.70158f;
		float tn1 = Mathf.Pow(t, power - 1);
		return (s + 1f) * tn1 * t - s * tn1;
	}

	/// <summary>
	/// A cosine swing around 1 that dies away by 2^(-decay t); swings is the number of cycles.
	/// </summary>
	protected static float outElastic(float t, float decay, float swings)
	{
		if (t >= 1f) return 1f;
		return 1f - Mathf.Pow(2f, -decay * t) * Mathf.Cos(2f * Mathf.PI * swings * t);
	}
}
