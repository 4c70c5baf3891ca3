/*
 * Catmull-Rom spline over a copied point array: Interp maps a global t in [0,1] to a segment and a
 * local u and evaluates the cubic, Velocity returns that cubic's derivative, and GizmoDraw
 * previews both in the editor.
 */
using UnityEngine;

[System.Serializable]
public class CRSpline {

	public Vector3[] pts;
	
	public CRSpline(params Vector3[] pts) {
		this.pts = new Vector3[pts.Length];
		System.Array.Copy(pts,this.pts,pts.Length);
	}
	
	public Vector3 Interp(float t) {
	  
		// The first and last points only shape the ends, so n points give n-3 sections and at
		// least four are needed; with 6 points, t=0.5 gives segment 1 with u=0.5, and t=1 clamps
		// to segment 2 with u=1.
		int numSections = pts.Length -3;
		int segment = Mathf.Min(Mathf.FloorToInt( t*numSections), numSections-1);
		float u = t * numSections - segment;
		
		Vector3 a = pts[segment];
		Vector3 b = pts[segment + 1];
		Vector3 c = pts[segment + 2];
		Vector3 d = pts[segment + 3];
		
		return .5f *(               (-a + 3f * b - 3f * c + d) * (u*u*u)
					+ (2f * a - 5f * b + 4f * c - d) * (u*u)
					+ (-a + c) * u
					+ 2f * b
		   );
	}

 	public Vector3 Velocity(float t)
	{
		int numSections = pts.Length - 3;
		int segment = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - segment;

		Vector3 a = pts[segment];
		Vector3 b = pts[segment + 1];
		Vector3 c = pts[segment + 2];
		Vector3 d = pts[segment + 3];
		
		// Derivative of Interp's polynomial with respect to the local u, not t.
		return  1.5f * (-a + 3f * b - 3f * c + d) * (u * u)
				+ (2f * a - 5f * b + 4f * c - d) * u
				+ .5f * c - .5f * a;
	}

    public void GizmoDraw(float t)
	{
		Gizmos.color = Color.white;
		Vector3 lp = Interp(0);
		for (int i = 1; i <= 20; i++)
		{
			float pm = (float)i / 20f;
			Vector3 p = Interp(pm);
			Gizmos.DrawLine(p, lp);
			lp = p;
		}
		
		Gizmos.color = Color.blue;
		Vector3 vp = Interp(t);
		Gizmos.DrawLine(vp, vp+Velocity(t));
	}
}
