/*
 * An enemy that waits until the player comes within a trigger distance, then shows an optional
 * effect child during a charge delay, then lerps toward the player. Move keeps a phase counter.
 * Phase 0 waits, 1 counts down the charge, and 2 chases while the player stays within 1.3 × the
 * trigger distance. Phase 3 slows down after the player leaves and returns to 0 once the speed has
 * decayed. Start reads these settings from formation attributes.
 */
using UnityEngine;
using JaltatoRetro;
public class CPUMover_RangedSeeker : CPUMover {

	public static Quaternion ROTATION_LEFT = Quaternion.Euler (0f, 0f, 0f);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler (0f, 180f, 0f);
	
	float triggerDistance=5.0f;
	GameObject triggerEffect;
	int phase = 0;
	float elapsed = 0.0f;
	float triggerTime;
	float followSpeed;
	float actualSpeed;
	bool moveIfOutOfRange = false;
	
	
	
	public override void Start ()
	{
		base.gameObject.transform.rotation = (this.formation.horizontalDirection == 1)? ROTATION_RIGHT : ROTATION_LEFT;
		this.triggerDistance = this.formation.attributes.GetFloat("TriggerDistance", 5.0f);
		this.triggerTime = this.formation.attributes.GetFloat("TriggerTime", 2.0f);
		this.followSpeed = this.formation.attributes.GetFloat("FollowSpeed", 1.0f);
		// Only the exact string "true" enables movement while out of range.
		this.moveIfOutOfRange = (this.formation.attributes.GetString("MoveIfOutOfRange", string.Empty) == "true");
		
		string triggerEffectName = this.formation.attributes.GetString("ActivateEffect", string.Empty);
		if (triggerEffectName != string.Empty)
		{
			Transform gt = base.transform.Find(triggerEffectName);
			if (gt != null)
			{
				this.triggerEffect = base.transform.Find(triggerEffectName).gameObject;
			}
		}
		base.Start ();
	}

	public override void Update ()
	{
		if(JaltatoRetroGame.current.paused)
		{
			return;
		}

		base.Update ();
		this.Move ();
	}

	protected virtual void Move ()
	{		
		if (JaltatoRetro.PlayerViewShip.current == null || (GameObject) JaltatoRetro.PlayerViewShip.current.shipGameObject == null)
		{
			return;
		}

		// Uses full 3D distance.
		Vector3 toPlayer = this.gameObject.transform.position - JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position;
		
		if (this.phase == 0)
		{
			if (this.triggerEffect != null && this.triggerEffect.active)
			{
				BelnoTec.SetActiveRecursively(this.triggerEffect,  false);
			}

			if (toPlayer.magnitude < this.triggerDistance)
			{
				this.phase = 1;
				// elapsed is reused as the charge countdown.
				this.elapsed = this.triggerTime;
			}
			
			if (this.moveIfOutOfRange)
			{
				this.linearMoveMe();
			}
		}
		else if (this.phase == 1)
		{
			if (this.triggerEffect != null && !this.triggerEffect.active)
			{
				BelnoTec.SetActiveRecursively(this.triggerEffect,  true);
			}
			
			// The check runs before the decrement, so the phase changes one frame after the
			// countdown reaches zero.
			if (this.elapsed <= 0)
			{
				this.phase = 2;
			}
			this.elapsed -= Time.deltaTime;
		} 
		else if (this.phase == 2)
		{
			if (toPlayer.magnitude <= this.triggerDistance*1.3f)
			{
				// Each frame the seeker covers a fraction speed × deltaTime of the remaining gap,
				// clamped at 1.
				this.moveToTarget(this.followSpeed);
			}
			else
			{
				this.phase = 3;
				this.actualSpeed = this.followSpeed;
			}
		}
		else if (this.phase == 3)
		{
			if (toPlayer.magnitude <= this.triggerDistance*1.3f)
			{
				this.phase = 2;
			}
			else
			{
				// The decay is per frame: starting from followSpeed 1, speed falls to about 0.0097
				// after 13 frames and the seeker returns to phase 0.
				this.actualSpeed *= 0.7f;
				this.moveToTarget(this.actualSpeed);
				if (this.actualSpeed <= 0.010f)
				{
					this.phase = 0;
				}
			}
		}
	}

	public void linearMoveMe ()
	{
		// Steps along x at ship speed in the formation's direction and keeps the view direction
		// and yaw in step.
		float lerpSpeed = (this.formation.shipView.logic.speed * Time.deltaTime * this.formation.horizontalDirection);
		this.myTransform.position = new Vector3(this.myTransform.position.x + lerpSpeed, this.myTransform.position.y, this.myTransform.position.z);
		this.formation.shipView.ChangeDirection( this.formation.horizontalDirection );
		this.myTransform.rotation = (this.formation.horizontalDirection == 1)? ROTATION_RIGHT : ROTATION_LEFT;
	}
	
	public void moveToTarget(float speed)
	{
		base.gameObject.transform.position = Vector3.Lerp(base.gameObject.transform.position, JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position, speed * Time.deltaTime);
	}
	
	public override Vector3 GetStartOffset( )
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX, 0, 0);
	}
}
