/*
 * Animates a beam turret's head according to the current state of its logic's state machine. In
 * the first state the head turns smoothly toward the player; in the second it spins; in the third
 * the whole ship sways and drifts left while the head spins faster. The head and barrel transforms
 * are found once during logic setup and reused each frame.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class EnemyViewShip_AmgarrBeamTurret : EnemyViewShip
	{
		protected Transform _head;
		protected Transform _headTurret;
		public override void Initialize()
		{
			base.Initialize();
		}
		
		protected override void SetUpLogic()
		{
			base.SetUpLogic();

			// The prefab must contain this child path, since Update uses the head and its barrel
			// with no null checks.
			this._head = this._shipGameObject.transform.FindChild("shipPartsContainer/hull/head");
            this._headTurret = this._head.transform.FindChild("hturret");            
		
		}
		
		public override void Update()
		{
			base.Update();

			if (PlayerViewShip.current.shipGameObject == null)
			{
				// player ship dont found.
				return;
			}

            // The head's local position is reset to a fixed offset every frame, before any state
            // animation is applied.
            this._head.transform.localPosition = new Vector3(0, 4 ,0);

            StateScriptableObjectState actual = (StateScriptableObjectState)this._logic.StateManager.Current;

            if (actual.Def.ID == "PLAYER_IN_AREA")
            {
                // Slerp by deltaTime times 3 closes about 5 percent of the remaining angle per
                // frame at 60 frames a second.
                Quaternion wantedRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - this._head.transform.position);

                this._head.transform.rotation = Quaternion.Slerp(this._head.transform.rotation, wantedRotation, Time.deltaTime * 3);
            
                this._headTurret.transform.localRotation = Quaternion.Euler(270, 180, 0);
            }

            if (actual.Def.ID == "PLAYER_IN_AREA_2")
            {
                // 1000 degrees per second about the Y axis, about 16.7 degrees per frame at 60
                // frames a second.
                this._head.transform.Rotate(0, (1000) * Time.deltaTime, 0);

                this._headTurret.transform.localRotation = Quaternion.Euler(270, 180, 0);
            }
            if (actual.Def.ID == "PLAYER_IN_AREA_3")
            {
                // Sways with a cosine of game time, 2 degrees a frame at 60 frames a second, and drifts 20 units per second to the left.
                this._shipGameObject.transform.Rotate(0, 120 * Mathf.Cos(Time.time) * Time.deltaTime, 0);
                this._shipGameObject.transform.Translate(-20 * Time.deltaTime, 0, 0);
                
                this._head.transform.Rotate(0, (2000) * Time.deltaTime, 0);

                this._headTurret.transform.localRotation = Quaternion.Euler(270, 180, 0);
            }
			
		}
		
		public override void ChangeDirection (int dir)
		{
			base.ChangeDirection (dir);
		}
	}
}
