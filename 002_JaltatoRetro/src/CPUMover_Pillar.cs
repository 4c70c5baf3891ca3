/*
 * Raises a pillar enemy out of the water and lowers it again, based on the player's horizontal
 * distance, using four states. Move checks the states in sequence within one call, so a change
 * made in one block is acted on by the next block in the same frame. While submerged the pillar is
 * held at y -77, and emerging eases it up to -38. Emerged holds it there with the ignore flag
 * cleared and its named weapon resumed, and submerging eases it back down. Easing completion
 * callbacks advance the state, and the ease field keeps one easing alive per transition.
 */
using UnityEngine;
public class CPUMover_Pillar : CPUMover {

	public static Quaternion ROTATION_LEFT = Quaternion.Euler (0f, 0f, 0f);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler (0f, 180f, 0f);

	public enum PillarStates
	{
		emeging = 1,
		emerged = 2,
		submerging = 3,
		submerged = 4,
	}

	public PillarStates state = PillarStates.submerged;

	float triggerDistance;
	ParticleSystem energy;
	Animation anim;
	GameObject splash;
	ParticleSystem splashParticles;
	Easing ease;
	bool splashed=false;

	float upDownTime = 0.5f;

	public override void Start ()
	{
		base.gameObject.transform.rotation = (this.formation.horizontalDirection == 1)? ROTATION_RIGHT : ROTATION_LEFT;
		this.triggerDistance = this.formation.attributes.GetFloat("TriggerDistance", 5.0f);
		this.upDownTime = this.formation.attributes.GetFloat("PillarUpDownTime", 0.500f);
		// These child paths are fixed, so Start expects this exact prefab layout with a
		// ParticleSystem and an Animation on these children.
		this.energy = ((ParticleSystem) base.gameObject.transform.FindChild("shipPartsContainer/pillarbones/body/coreparticles").GetComponent(typeof(ParticleSystem)));
		this.anim = ((Animation) base.gameObject.transform.FindChild("shipPartsContainer").GetComponent(typeof(Animation)));
		// Move keeps the splash just below the pillar at y -11 every frame.
		this.splash = JaltatoRetro.ResourcesManager.Self.LoadCommonPrefab("SpecialEffects/rising_water_splash_20m");
		this.splashParticles = ((ParticleSystem)this.splash.GetComponent(typeof(ParticleSystem)));
		this.energy.Stop();
		base.Start ();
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

	protected virtual void Move ()
	{
		if((GameObject) base.gameObject == null)
		{
			return;
		}

		if ((GameObject) JaltatoRetro.PlayerViewShip.current.shipGameObject == null)
		{
			return;
		}

		// Uses only x and z, so height differences never affect triggering.
		Vector2 toPlayer = new Vector2(base.gameObject.transform.position.x, base.gameObject.transform.position.z) - 
				new Vector2(JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position.x, JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position.z);
		
		if (this.splash != null)
		{
			this.splash.transform.position = new Vector3(base.gameObject.transform.position.x, -11, base.gameObject.transform.position.z);
		}

		if (this.state == PillarStates.submerged)
		{
			this.ease = null;
		
			this.formation.shipView.logic.shipDef.ignore = true;
		
			if (this.energy.isPlaying)
			{
				this.energy.Stop();
			}

			if (this.anim.isPlaying)
			{
				// Once lets the running clip play to its end and stop instead of looping.
				this.anim.wrapMode = WrapMode.Once;
			}
			this.formation.shipView.logic.PauseWeapon("Gray_PillarSeeker");
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, -77, base.gameObject.transform.position.z);

			// Rising needs the player within triggerDistance, but sinking needs 1.3 × that (e.g. 5
			// and 6.5), so the pillar does not flicker at the boundary.
			if (toPlayer.magnitude <= this.triggerDistance)
			{
				this.state = PillarStates.emeging;
			}
		}

		if (this.state == PillarStates.emeging)
		{
			// splashed makes the delayed sound and splash start once per rise rather than on every
			// emerging frame; it is cleared when the rise completes.
			if (!this.splashed)
			{
				// A 0.3 second easing from 0 to 1 serves only as a delay before the sound and
				// splash particles.
				Easing.easeFloat(0, 1, 0.3f, EasingType.Linear).setOnEasingComplete( delegate() {
					JaltatoRetro.JaltatoRetroAudio.Self.PlaySound("!pillarupfull");
					if (this.splashParticles != null)
					{
						this.splashParticles.Play();
					}
				});
			}

			this.splashed = true;
			
			
			this.formation.shipView.logic.shipDef.ignore = true;

			if (!this.energy.isPlaying)
			{
				this.energy.Play();
			}
			
			if (!this.anim.isPlaying)
			{
				this.anim.wrapMode = WrapMode.Loop;
				this.anim.Play();
			}
			this.formation.shipView.logic.PauseWeapon("Gray_PillarSeeker");
			// Created once per rise; the submerged block nulls ease beforehand, so a fresh easing
			// runs each time.
			if (this.ease == null)
			{
				this.ease = Easing.easeFloat(-77, -38, this.upDownTime, EasingType.InOutQuintic).
				setOnEasingProgressFloat( (Easing es, float val) => {
					// Callbacks may run after the object is gone, hence this check.
					if ((GameObject) base.gameObject != null)
					{
						base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, val, 
									base.gameObject.transform.position.z);
					}
				}).
				setOnEasingComplete( delegate() {
					this.state = PillarStates.emerged;
					this.splashed = false;
				});
			}
		}

		if (this.state == PillarStates.emerged)
		{
			// Clearing ease here lets the submerging block create its easing in the same frame the
			// state switches.
			this.ease = null;

			this.formation.shipView.logic.shipDef.ignore = false;

			if (!this.energy.isPlaying)
			{
				this.energy.Play();
			}
			
			if (!this.anim.isPlaying)
			{
				this.anim.wrapMode = WrapMode.Loop;
				this.anim.Play();
			}
			this.formation.shipView.logic.ResumeWeapon("Gray_PillarSeeker");

			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, -38, base.gameObject.transform.position.z);
			
			if (toPlayer.magnitude > this.triggerDistance*1.3f)
			{
				this.state = PillarStates.submerging;
			}
		}

		if (this.state == PillarStates.submerging)
		{
			this.formation.shipView.logic.shipDef.ignore = true;
			
			if (this.energy.isPlaying)
			{
				this.energy.Stop();
			}

			if (this.anim.isPlaying)
			{
				this.anim.wrapMode = WrapMode.Once;
			}

			this.formation.shipView.logic.PauseWeapon("Gray_PillarSeeker");

			if (this.ease == null)
			{
				// The splash sound plays once, when the descent easing is created.
				JaltatoRetro.JaltatoRetroAudio.Self.PlaySound("!splash");
				this.ease = Easing.easeFloat(-38, -77, this.upDownTime, EasingType.InOutQuintic).
					setOnEasingProgressFloat( (Easing es, float val) => { 
							if ((GameObject) base.gameObject != null)
							{
								base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, val, 
										base.gameObject.transform.position.z);
							}
						}).
					setOnEasingComplete( delegate() {
						this.state = PillarStates.submerged;
					});
			}

		}
	}

	public override Vector3 GetStartOffset( )
	{
		return new Vector3(JaltatoRetro.LevelView.current.RightEdgeX, 0, 0);
	}
}
