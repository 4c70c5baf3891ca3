/*
 * Player-ship view built from a PlayerLogicShip, with a trail of pod ships, damage and boost
 * visuals, and respawn handling. CreateFromLogic finds the ship-specific subclass by name, tags it
 * "Player" and stores it as the static current ship. addShipToTrail spawns pods driven by a
 * CPUMover_Pod component, and each pod's destroy event removes it from the trail and renumbers the
 * rest. Every Update maps Health to damage nodes, the boost flag to engine particles and FX_white
 * to a material flash. Destroy either ends the ship or, on the respawn path, resets stats and
 * moves the ship to the nearest checkpoint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using telvaTro.Factories;
using Awesomium.Mono;

namespace JaltatoRetro
{
	public class PlayerViewShip : GenericViewShip
	{
		/// <summary>
		/// Ships in spawn order; recalcShipIndex copies each list position into the ship's
		/// trailIndex.
		/// </summary>
		List<GenericViewShip> trail = new List<GenericViewShip>();
		public int trailCount{get{return trail.Count;}}

		/// <summary>
		/// Fetched on the first Update; a positive value of this attribute turns the white flash
		/// on.
		/// </summary>
		protected AttributeLogic whiteAttribute;
		/// <summary>
		/// True while _Sbrillume is set to 1, so the reset to 0 is written once when the flash ends
		/// and not on every frame.
		/// </summary>
		protected bool fxWhite;

		/// <summary>
		/// Damage nodes located in GetPrefab. broken1 shows at 70% health or less, and broken2
		/// shows at 30% or less.
		/// </summary>
		Transform broken1;
		Transform broken2;
		/// <summary>
		/// HyperSpeed engine node; its particle systems are collected into partExtra1.
		/// </summary>
		Transform extra1;

		List<ParticleSystem> partExtra1;

		/// <summary>
		/// Level 0, 1 or 2, recomputed from health on every Update.
		/// </summary>
		int brokeLevel;

		protected static PlayerViewShip _current;

		/// <summary>
		/// When set, Destroy takes the respawn path even with respawn mode 0, and it respawns
		/// without needing a life.
		/// </summary>
		public bool fastRestart = false;

		/// <summary>
		/// Creates the player GenericViewShip from a player logic ship.
		/// </summary>
		/// <returns>The PlayerViewShip created.</returns>
		/// <param name="playerShipLogic">a PlayerLogicShip.</param>
		public static PlayerViewShip CreateFromLogic(PlayerLogicShip playerShipLogic)
		{

			// View class is found by name, e.g. PlayerLogicShip_Dart maps to
			// JaltatoRetro.PlayerViewShip_Dart, so each logic ship needs a matching view class.
			System.Type viewClassType = ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro." + playerShipLogic.GetType().Name.Replace(typeof(PlayerLogicShip).Name,typeof(PlayerViewShip).Name), new JaltatoRetroLocator());
			
			// A missing view class is logged, and null is returned instead of a ship.
			if(viewClassType == null) 
			{
				Trace.LogError("JaltatoRetro." + playerShipLogic.GetType().Name.Replace(typeof(PlayerLogicShip).Name,typeof(PlayerViewShip).Name) + " view class must be defined!");
				return null;
			}
			
            // The found type is built with its parameterless constructor and then given the logic
            // ship.
            PlayerViewShip shipView = System.Activator.CreateInstance(viewClassType) as PlayerViewShip;
            shipView.logic = playerShipLogic;
			
			shipView.collisionTag = "Player";
			// Each call replaces the static current ship, so the newest player ship is the current
			// one.
			_current = shipView;

            return shipView;
		}

		/// <summary>
		/// Gets the current player GenericViewShip
		/// </summary>
		/// <value>The current PlayerViewShip.</value>
		public static PlayerViewShip current {
			get{
				return _current;
			}
		}

		/// <summary>
		/// Adds the ship to trail.
		/// </summary>
		/// <returns>The ship to trail.</returns>
		/// <param name="shipName">Ship name.</param>
		public GenericViewShip addShipToTrail(string shipName)
		{

			// When the Steam interface exists and the account is subscribed to the app with this
			// ID, a 25% roll swaps the requested ship for PodBabyDragon. Random.Range(0, 100) on
			// ints yields 0..99, and 25 of those values are below 25.
			if(Steamworks.SteamInterface != null && Steamworks.SteamInterface.Apps.IsSubscribedApp(new ManagedSteam.SteamTypes.AppID(233980)) && UnityEngine.Random.Range(0, 100) < 25){
				shipName = "PodBabyDragon";
			}

			// The file is read as an EnemyLogicShip, but a definition that yields a
			// FriendlyLogicShip gets a friendly view instead.
			GenericLogicShip shipLogic = GenericLogicShip.CreateFromFile<EnemyLogicShip>(shipName);
			
			GenericViewShip shipView;
			
			if(shipLogic is FriendlyLogicShip)
			{
				shipView = FriendlyViewShip.CreateFromLogic(shipLogic as FriendlyLogicShip);
			}
			else 
			{
				shipView = EnemyViewShip.CreateFromLogic(shipLogic as EnemyLogicShip);
			}

			BelnoTec.SetActiveRecursively(shipView.shipGameObject,false);
			
			// trailCheck keeps destroyed ships out of the trail and renumbers the ships that
			// remain.
			shipView.OnDestroy += trailCheck;

			BelnoTec.SetActiveRecursively(shipView.shipGameObject,true);
			CPUMover moverComponent = shipView.shipGameObject.AddComponent("CPUMover_Pod") as CPUMover;

			moverComponent.myShip = shipView;

			trail.Add(shipView);

			recalcShipIndex();

			return shipView;

		}
		/// <summary>
		/// Recalcs the ship index.
		/// </summary>
		public void recalcShipIndex()
		{
			// Example: three pods get trailIndex 0, 1 and 2. Destroying the middle pod leaves two
			// pods, renumbered 0 and 1.
			int ship_counter = 0;
			foreach(GenericViewShip ship in trail)
			{
				ship.trailIndex = ship_counter;

				ship_counter++;
			}
		}
		/// <summary>
		/// Trails the check.
		/// </summary>
		/// <param name="viewShip">View ship.</param>
		public void trailCheck(GenericViewShip viewShip)
		{
			// Runs through each pod's OnDestroy event. Removing a ship that is not in the list
			// changes nothing, but the indices are still rebuilt.
			trail.Remove(viewShip);
			
			recalcShipIndex();
		}
		
		/// <summary>
		/// Sets the vertical speed.
		/// </summary>
		/// <param name="vspeed">Vspeed.</param>
		public virtual void SetVerticalSpeed(float vspeed)
		{
			// Subclasses read the stored speeds; for example, PlayerViewShip_Dart uses the
			// vertical speed to set its tilt.
			_verticalSpeed = vspeed;
		}
		/// <summary>
		/// Sets the horizontal speed.
		/// </summary>
		/// <param name="hspeed">Hspeed.</param>
		public virtual void SetHorizontalSpeed(float hspeed)
		{
			_horizontalSpeed = hspeed;
		}

		#region OVERRIDEN	
		protected override UnityEngine.GameObject GetPrefab (string shipPrefabName)
		{
			UnityEngine.GameObject shipPRefab = ResourcesManager.Self.LoadViewPlayerShipPreafab(shipPrefabName);

			// When a level with a FirstChunk is loaded, the prefab and the main camera move to
			// that chunk's x and keep their own y and z. That chunk also becomes
			// ChunkColliderScript's current player chunk.
			if(LevelLogic.current != null){
				if(!String.IsNullOrEmpty(LevelLogic.current.levelDef.FirstChunk)){
					Vector3 firstChunk = LevelView.current.GetChunkPositionByID(LevelLogic.current.levelDef.FirstChunk);
					ChunkColliderScript.CurrentPlayerChunk = LevelView.current.chunks[LevelLogic.current.levelDef.FirstChunk];
					shipPRefab.transform.position = new Vector3(firstChunk.x, shipPRefab.transform.position.y, shipPRefab.transform.position.z);
					Camera.main.transform.position = new Vector3(firstChunk.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
				}
			}

			// Either damage node may be absent, and Update null-checks both.
			broken1 = shipPRefab.transform.Find("shipPartsContainer/hull/DMG_AVG");
			broken2 = shipPRefab.transform.Find("shipPartsContainer/hull/DMG_HIGH");

			// HyperSpeed is used without a null check, so the player prefab is expected to have it
			// under shipPartsContainer/hull/Engines.
			extra1 = shipPRefab.transform.Find("shipPartsContainer/hull/Engines/HyperSpeed");
			partExtra1 = new List<ParticleSystem>();
			foreach(ParticleSystem p in extra1.GetComponentsInChildren<ParticleSystem>()){
				partExtra1.Add(p);
			}

			return shipPRefab;

		}
		public override void Destroy ()
		{
			// Set when the ship is destroyed with health still above 0, and passed on to
			// ShipDeath.
			bool destroyNow = false;
			// Respawn mode 0 without fastRestart ends the ship outright. Every other case goes
			// through the respawn path.
			if(JaltatoRetroOptions.currentDifficulty.RespawnMode == 0 && !fastRestart) {
				base.Destroy ();
			} else {
				// With health above 0, the level is flagged for exit and base.Destroy(true) runs
				// before the respawn steps.
				if(logic.health > 0) {
					LevelLogic.current.exitFromLevel = true;
					base.Destroy (true);
					destroyNow = true;
				}
				// The game camera stays paused for RespawnDelay seconds and then resumes.
				GameCameraView.pause = true;
				Easing.easeFloat(0f,1f,JaltatoRetroDef.Self.Config.RespawnDelay,EasingType.Linear).setOnEasingComplete(delegate {
					GameCameraView.pause = false;
				});
				AttributeLogic lives = logic.attributes.GetAttribute("LifeNumber");
				// fastRestart respawns the ship even with no lives left.
				if(lives.floatValue >= 1 || fastRestart){
					ShipDeath(destroyNow);
					// Health and bomb charge go back to their defaults, an empty bomb stock is
					// raised to one, and the level hit count is cleared.
					logic.attributes.GetAttribute("Health").RevertToDef();
					logic.attributes.GetAttribute("BombCharge").RevertToDef();
					if(logic.attributes.GetAttribute("BombNumber").floatValue == 0){
						logic.attributes.GetAttribute("BombNumber").floatValue = 1;
					}
					JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue = 0;
					// The ship stays hidden until the delayed reveal below, and a ship facing left
					// is turned to face right.
					GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject,false);
					if(horizontalDirection == -1) ChangeDirection(1);

					// The candidate spot is the current position shifted along x by the level's
					// ReswpanOffset.
					Vector3 pos = new Vector3(shipGameObject.transform.position.x+LevelLogic.current.levelDef.ReswpanOffset, shipGameObject.transform.position.y, shipGameObject.transform.position.z);

					Vector3 posFinal = pos;
				
					// Picks the _checkpoints child nearest to the candidate by squared distance;
					// with no such object or no children, the candidate itself is used. Example:
					// candidate x 100 with checkpoints at x 80 and 130 (same y and z) gives
					// squared distances 400 and 900, so x 80 wins.
					GameObject chks = GameObject.Find("_checkpoints");
					float bestD = float.MaxValue;
					if(chks != null){
						int child = chks.transform.childCount;
						for(int i = 0; i < child; i++){
							Transform chk = chks.transform.GetChild(i);
							float dist = (chk.position - pos).sqrMagnitude;
							if(dist < bestD){
								posFinal = chk.position;
								bestD = dist;
							}
						}
					}

					shipGameObject.transform.position = posFinal;

					// After 0.5 s the ship is shown, then blinks for 2 s and is left visible. The
					// null checks cover a ship object destroyed in the meantime.
					Easing.easeFloat(0f,1f,0.5f,EasingType.Linear).setOnEasingComplete(delegate {
						if(shipGameObject != null){
							GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject,true);
						}
						// val runs 0..100; the renderer is visible only while (int)(val*10) is a
						// multiple of 10, so the ship blinks.
						Easing.easeFloat(0f,100f,2f,EasingType.Linear).setOnEasingProgressFloat(delegate(Easing ease, float val) {
							if(shipGameObject != null){
								// Example: val 12.04 gives 120, so the ship is visible; val 12.5
								// gives 125, so it is hidden.
								GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject,((int)(val*10)%10 == 0));
							}
						}).setOnEasingComplete(delegate {
							if(shipGameObject != null){
								GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject,true);
							}
						});
					});
				}else {
					// With no lives left, the ship is destroyed for good.
					base.Destroy ();
				}
			}
		}

		protected override void ShipDeath ()
		{
			base.ShipDeath ();
		}

		public override void Update ()
		{
			base.Update ();

			AttributeLogic health = logic.attributes.GetAttribute("Health");

			// Health as a fraction of its maximum. Example: 25 of 100 gives 0.25, which is at or
			// below both thresholds, so the level is 2 and both nodes show. 50 of 100 gives level
			// 1.
			float hp = health.floatValue/health.def.maxFloatValue;
			brokeLevel = 0;
			if(hp <= 0.7) brokeLevel = 1;
			if(hp <= 0.3) brokeLevel = 2;

			// Each node is toggled only when its active flag differs from the state this level
			// wants.
			switch(brokeLevel){
				case 0:
				if(broken1 != null){
					if(broken1.gameObject.active) BelnoTec.SetActiveRecursively(broken1.gameObject,false);
				}
				if(broken2 != null){
					if(broken2.gameObject.active) BelnoTec.SetActiveRecursively(broken2.gameObject,false);
				}
				break;
				case 1:
				if(broken1 != null){
					if(!broken1.gameObject.active) BelnoTec.SetActiveRecursively(broken1.gameObject,true);
				}
				if(broken2 != null){
					if(broken2.gameObject.active) BelnoTec.SetActiveRecursively(broken2.gameObject,false);
				}
				break;
				case 2:
				if(broken1 != null){
					if(!broken1.gameObject.active) BelnoTec.SetActiveRecursively(broken1.gameObject,true);
				}
				if(broken2 != null){
					if(!broken2.gameObject.active) BelnoTec.SetActiveRecursively(broken2.gameObject,true);
				}
				break;
			}

			// Engine particles follow extraSpeedOn: they start while boosting and stop otherwise.
			if(extraSpeedOn && partExtra1 != null){
				foreach(ParticleSystem p in partExtra1){
					if(p != null && !p.isPlaying) p.Play();
				}
			}
			if(!extraSpeedOn && partExtra1 != null){
				foreach(ParticleSystem p in partExtra1){
					if(p != null && p.isPlaying) p.Stop();
				}
			}

			if(whiteAttribute == null){
				whiteAttribute = logic.attributes.GetAttribute("FX_white");
			}

			// A positive FX_white writes _Sbrillume = 1 on every frame it lasts. The first frame
			// after it drops writes 0 back.
			if(whiteAttribute.floatValue > 0){
				fxWhite = true;
				GameObjectFactory.SetGameObjectMaterialFloatRecursive(shipGameObject,"_Sbrillume",1f);
			}else{
				if(fxWhite){
					GameObjectFactory.SetGameObjectMaterialFloatRecursive(shipGameObject,"_Sbrillume",0f);
					fxWhite = false;
				}
			}

		}
		#endregion
		/// <summary>
		/// Bombs up.
		/// </summary>
		public void BombUp()
		{
			// Counts one more charged bomb in the level stats and plays the bomb-up sound.
			var bombCounts = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsCharged");
			bombCounts.floatValue ++;
			JaltatoRetroAudio.Self.PlaySound("v_bombup");
		}
	}
}
