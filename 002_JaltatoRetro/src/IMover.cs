/*
 * Contract that exposes a read-only 2D speed vector and accepts an extra 3D force.
 */
using UnityEngine;

public interface IMover {
	Vector2 SpeedVector {get;}
	void ExtraForce(Vector3 extraForce);
}
