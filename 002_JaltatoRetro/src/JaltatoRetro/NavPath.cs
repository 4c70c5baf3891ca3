/*
 * Wraps a PathScript's points and measures the path from its second point to its second-to-last
 * point. nearestTransformIndex returns the inner point closest to a given position.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class NavPath
	{

		public PathScript pathScript;
		public float lenght;
		public Transform inPoint1;
		public Transform inPoint2;


		public NavPath(PathScript ps)
		{
			// With fewer than two points, every field keeps its default and pathScript stays null.
			if (ps.path.Length < 2 )
			{
                
				return;
			}
			pathScript = ps;
			inPoint1 = ps.path[1];
			inPoint2 = ps.path[ps.path.Length-2];
			Vector3 dummy = inPoint1.position;
			lenght = 0;
			// Example with four points: i=1 adds 0, the distance from path[1] to itself, and i=2
			// adds the distance from path[1] to path[2].
			for (int i =1; i < ps.path.Length-1; i++)
			{
				lenght += Vector3.Distance(dummy, ps.path[i].position);
				dummy = ps.path[i].position;
			}
		}

		public int nearestTransformIndex(Vector3 position)
		{
			float lastDistance = 1000000000;
			// Returned when there is no inner point, as on a two-point path, or when no point is
			// nearer than 1e9. Ties keep the earlier index.
			int index = 1;
			for (int i =1; i < pathScript.path.Length-1; i++)
			{
				float ds = Vector3.Distance(position, pathScript.path[i].position);
				if (ds < lastDistance)
				{
					lastDistance = ds;
					index = i;
				}
			}
			return index;
		}
	}
}
