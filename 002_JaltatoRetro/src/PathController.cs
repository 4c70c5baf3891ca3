/*
 * A path that moves a target of its own when run with Easing.easeController.
 */
using UnityEngine;

public class PathController : PathScript
{
	public Transform target;
}
