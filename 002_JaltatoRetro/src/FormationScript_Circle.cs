/*
 * Lays ships on a ring in the X-Z plane at the given radius, each index sitting degree degrees
 * further round from startAngle, all read from template parameters during setup. GetMyPosition
 * adds the mover's start offset and vertical offset to that ring slot, while Rotate advances a
 * phase kept between calls so the ring can spin.
 */
using UnityEngine;

public class FormationScript_Circle : FormationScript {
	
	private float radius;
	private float degree;
	private float startAngle;
	private float direction;
	private float circleAngle;
    
	public override void SetUpFormation() {
		base.SetUpFormation();
		radius = float.Parse(GetTemplateParam("CircleRadius", "3"));
		// The default spacing scales with the radius: radius 3 gives 9 degrees between neighbours.
		degree = float.Parse(GetTemplateParam("CircleDegree", "" + (radius*3)));
		startAngle = float.Parse(GetTemplateParam("CircleAngle", "" + 45));
		direction = float.Parse(GetTemplateParam("CircleDirection", "-1"));
	}
	
	public override Vector3 GetMyPosition() {
		Vector3 offset = GetPositionLookUp(); 
		offset += mover.GetStartOffset() + verticalOffset;
		return offset;
	}
    
	public override Vector3 GetPositionLookUp() {
		float angle = startAngle + index * degree;
		angle*=Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
	}

    public Vector3 Rotate(float speed) {
        // With speed 1 at 60 fps the phase moves about 0.83 degrees a frame, roughly 50 a second;
        // the default direction of -1 makes it decrease.
        circleAngle += speed * direction * Time.deltaTime * 50;
        float angle = startAngle + circleAngle + index * degree;
        angle*=Mathf.Deg2Rad;
        return new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
    }
}
