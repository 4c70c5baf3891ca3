/*
 * Each frame casts rays from the main camera through the bottom-middle, top-middle, left-middle
 * and right-middle viewport points at depth maxZ. It places four spheres where those rays meet the
 * plane y = 0, so sphere needs at least four entries.
 */
using UnityEngine;

public class ViewportTest : MonoBehaviour
{
	public Transform[] sphere;
	public Transform cube1;
	public float maxZ;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 TopLeft = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.0f, maxZ));
		Vector3 BottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.0f, maxZ));
		Vector3 TopRight = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.5f, maxZ));
		Vector3 BottomRight = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 0.5f, maxZ));

		Vector3 cameraPos = Camera.main.transform.position;
		Vector3 Origin = Camera.main.transform.position;

		
		Vector3 point1 = intersectPlane(Origin, TopLeft, Vector3.zero, Vector3.up);
		Vector3 point2 = intersectPlane(Origin, BottomLeft, Vector3.zero, Vector3.up);
		Vector3 point3 = intersectPlane(Origin, TopRight, Vector3.zero, Vector3.up);
		Vector3 point4 = intersectPlane(Origin, BottomRight, Vector3.zero, Vector3.up);
		
		sphere[0].transform.position = point1;
		sphere[1].transform.position = point2;
		sphere[2].transform.position = point3;
		sphere[3].transform.position = point4;
		
	}


	
	
	/// <summary>
	/// Intersects the infinite line through lp1 and lp2 with the plane through p1, and returns the
	/// zero vector when the two are nearly parallel. For example, lp1 (0,10,0) and lp2 (0,5,5)
	/// against y = 0 give d = -5, fac = 2 and the point (0,0,10). fac is not limited to 0..1, so
	/// points behind lp1 are returned too.
	/// </summary>
	public Vector3 intersectPlane(Vector3 lp1, Vector3 lp2, Vector3 p1, Vector3 normal)
	{       
		Vector3 intersection = new Vector3();
		
		Vector3 u = lp2-lp1;
		float d = Vector3.Dot(normal, u);
		
		if (Mathf.Abs(d) > 0.000001f){ // Not parallel
			
			Vector3 w = p1 - lp1;
			float fac = Vector3.Dot(normal, w)/d;
			
			intersection = lp1 + (u * fac);
		}
		return intersection;
		
	}
}
