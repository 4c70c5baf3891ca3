/*
 * A path made of waypoint transforms, e.g. for Easing.easePath or a level's nav paths. Left
 * empty, it takes its children in order.
 */
using UnityEngine;

public class PathScript : MonoBehaviour
{
	public Transform[] path;
	public float duration = 1f;

	protected virtual void Awake()
	{
		if (path == null || path.Length == 0)
		{
			path = new Transform[transform.childCount];
			for (int i = 0; i < path.Length; i++)
			{
				path[i] = transform.GetChild(i);
			}
		}
	}
}
