/*
 * Presents one wave: it builds a view ship for each logic ship, keeps them in a list, and gives
 * them movement by attaching a formation script chosen by reflection from the formation's template
 * name. CreateFromLogic links view and logic both ways before Initialize, which reads the logic
 * and registers the wave with ApplicationManager so that Update runs each frame. Every tenth
 * update it checks whether any ship lies within the screen rectangle. Ship destruction events
 * shrink the list and are forwarded to the logic, and Destroy breaks the logic link, can spawn a
 * power-up and fades out the remaining ships.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using telvaTro;
using telvaTro.States;
using telvaTro.Processes;

namespace JaltatoRetro {

    public class WaveView : IProcess {

        protected WaveLogic _logic;
        protected List<GenericViewShip> _shipsViews = new List<GenericViewShip>();
        /// <summary>
        /// Set whenever the ship list is built or grows; reading shipViews clears it, so a reader
        /// sees each change only once.
        /// </summary>
        public bool shipsViewDirtyFlag = false;
        
        public string startAtChunkID = string.Empty;
		public string powerUpToSpawnOnDestroy = string.Empty;
        public Vector3 mainTarget = Vector3.zero;
        public Vector3 mainStart = Vector3.zero;
		protected bool IsOnLeftEdgeFlag = false;
		protected bool IsOnRightEdgeFlag = false;
        protected bool IsOnScreenFlag = false;
        public Rect customFlipRect = new Rect(0, 0, 0, 0);

        public bool startAtPos = false;
        public Vector3 startAtPosVector = new Vector3();

		public int updateCount = 0;
		protected Vector3 _lastShipPosition = Vector3.zero;

		public int numberOfShipReachedFormation = 0;
		public bool viewedFromPlayer = false;
        protected bool firstFormation = true;
        public string lastFormationName = null;

        /// <summary>
        /// Captured once in Initialize from the game view and not re-read afterwards.
        /// </summary>
        Rect screenRect;
        GenericViewShip ship;

        public WaveView () 
        {
            
        }

        public static WaveView CreateFromLogic (WaveLogic waveLogic)
        {
            WaveView wave = new WaveView();
            // Both links are set before Initialize, which reads logic to build the ships.
            wave.logic = waveLogic;
            waveLogic.view = wave;
            wave.Initialize();
            return wave;
        }
        
        public bool ignorePause
        {
            get { return false; }
        }
        
        public WaveLogic logic
        {
            get { return _logic; }
            set { _logic = value; }
        }

        public List<GenericViewShip> shipViews
        {
            get { shipsViewDirtyFlag = false; return _shipsViews; }
        }

        public void Initialize()
        {
            int numberOfShips = logic.GetNumberOfShips();
            for (int i = 0; i < numberOfShips; i++)
            {
                // Indices past the logic list or holding null are skipped, so the view list can be
                // shorter than the ship count and its positions need not match logic indices.
                if (i >= logic.shipLogics.Count)
                    continue;
                if (logic.shipLogics[i] == null)
                    continue;

                GenericViewShip viewShip;
                GenericLogicShip shipLogic = logic.shipLogics[i];
                if (shipLogic is FriendlyLogicShip)
                {
                    viewShip = FriendlyViewShip.CreateFromLogic(shipLogic as FriendlyLogicShip);
                }
                else
                {
                    // defaulting to enemy
                    viewShip = EnemyViewShip.CreateFromLogic(shipLogic as EnemyLogicShip);
                }
                // Ships stay inactive until a formation is set, which activates them.
                BelnoTec.SetActiveRecursively (viewShip.shipGameObject, false);
                _shipsViews.Add(viewShip);
                viewShip.OnDestroy += OnShipViewDestroyed;
            }

            shipsViewDirtyFlag = true;

            // A random start in 0..4 puts different waves' every-tenth-update checks on different
            // frames.
            updateCount = UnityEngine.Random.Range(0, 5);
            screenRect = JaltatoRetroGame.current.view.screenRect;

            ApplicationManager.Run (this);
        }

		public GenericViewShip addShip()
		{
			ShipRefDef shipRef = logic.waveDef.info.shipRef;
			string[] enemie_ships = shipRef.ships;
			// Only the first ship type listed in the wave's ship reference is used, and the new
			// ship's index is the logic count before the add.
			string enemie_ship1 = enemie_ships[0];
            Debug.Log("Bomb: create " + enemie_ship1);
            GenericLogicShip shipLogic = GenericLogicShip.CreateFromFile<EnemyLogicShip>(enemie_ship1);
            shipLogic.Parent = logic;
            shipLogic.index = logic.shipLogics.Count;
            logic.shipLogics.Add(shipLogic);
            GenericViewShip viewShip;
                
            if (shipLogic is FriendlyLogicShip)
            {
                viewShip = FriendlyViewShip.CreateFromLogic(shipLogic as FriendlyLogicShip);
            }
            else
            {
                // defaulting to enemy
                viewShip = EnemyViewShip.CreateFromLogic(shipLogic as EnemyLogicShip);
            }

			BelnoTec.SetActiveRecursively (viewShip.shipGameObject, false);
            _shipsViews.Add(viewShip);
            viewShip.OnDestroy += OnShipViewDestroyed;
            shipsViewDirtyFlag = true;

			// Reuses the formation from the last SetFormation call; the new ship is activated and
			// given its own formation script here because the ships already placed keep theirs.
			FormationDef formation = logic.waveDef.info.GetFormatioByName(lastFormationName);

			BelnoTec.SetActiveRecursively (viewShip.shipGameObject, true);

			Type fType = ReflectionUtils.GetTypeUsingAssembly("FormationScript_" + formation.TemplateName, this);

			FormationScript fs = viewShip.shipGameObject.AddComponent(fType) as FormationScript;
			fs.def = formation;
			fs.wave = this;
			fs.SetUpAttributes();
			fs.shipView = viewShip;
			fs.index = viewShip.logic.index;

			fs.movement = formation.MovementName;
			viewShip.formation = fs;
			fs.SetUpFormation();

			// Update indexes
			int count = 0;
			foreach(GenericViewShip tmpship in _shipsViews)
			{
				if(lastFormationName == "protector")
					Debug.LogWarning("Ci sono!");
				if (tmpship != null && tmpship.formation != null)
				{
					if(lastFormationName == "protector")
						Debug.LogWarning(lastFormationName + " Add: Riassegno index: " + count);
					tmpship.formation.index = count;
					tmpship.logic.index = count++;
				}
			}

			return viewShip;
		}
        
        public void Update()
        {
			updateCount++;
			// IsOnScreenFlag is cleared and recomputed only on this check; between checks it keeps
			// the last result.
			if(updateCount % 10 == 0)
			{
				IsOnScreenFlag = false;
				int numberOfShip = _shipsViews.Count;
				for (int i = 0; i < numberOfShip; i++)
				{
					ship = _shipsViews[i];
					if (ship.shipGameObject == null)
						continue;
					// Recorded for every ship with a live GameObject, so after the loop it holds
					// the position of the last such ship in list order, which Destroy uses to
					// place the power-up.
					_lastShipPosition = ship.myTransform.position;
					// Every ship is cast to EnemyViewShip here; FriendlyViewShip derives from it, so
					// the cast holds for every ship a wave makes.
					if (screenRect.Contains (((EnemyViewShip)ship).pos2D))
					{
						viewedFromPlayer = true;
						// viewedFromPlayer stays true from the first sighting on, but IsOnScreen
						// reports true only once more than 100 updates have passed.
						IsOnScreenFlag = updateCount > 100;
					}
				}
			}
        }

        public void Destroy()
        {
            if (logic != null)
            {
                logic.view = null;
            }
            
			if(powerUpToSpawnOnDestroy != string.Empty)
			{
				PowerUpView spawningPowerUpView = LevelLogic.current.SpawnPowerUp (powerUpToSpawnOnDestroy);
				if (spawningPowerUpView != null && spawningPowerUpView._powerUpGO != null)
				{
					spawningPowerUpView._powerUpGO.transform.position = _lastShipPosition;
					// Height is forced to 0 while x and z keep the last ship position.
					spawningPowerUpView._powerUpGO.transform.position = new Vector3(spawningPowerUpView._powerUpGO.transform.position.x, 0, spawningPowerUpView._powerUpGO.transform.position.z);
				}
			}
            foreach (GenericViewShip viewShip in _shipsViews)
            {
                viewShip.FadeOut();
            }
        }
        
        public void SetFormation (string formationName)
        {
            // The default blend time is 2.
            SetFormationWithSpeed(formationName, "2");
        }

        public void SetFormationWithSpeed (string formationName, string formationBlendTimeStrings)
        {
            float formationBlendTime = float.Parse(formationBlendTimeStrings);
            IsOnLeftEdgeFlag = false;
            IsOnRightEdgeFlag = false;
            FormationDef formation = logic.waveDef.info.GetFormatioByName(formationName);
            // A missing formation is logged and the current formation scripts are left as they are.
            if(formation == null)
            {
                Trace.LogError(formationName + " not found in wave " + logic.waveDef.ID + " xml");
                return;
            }
            lastFormationName = formationName;
            logic.myTemplateParams = formation.TemplateParamsString;
            // Template parameters are reset by ID only when switching from an earlier formation,
            // not on the first one.
            if (!firstFormation)
            {
                logic.ResetTemplateParamsByID();
            }

            Type type = ReflectionUtils.GetTypeUsingAssembly("FormationScript_" + formation.TemplateName, this);
            // The old scripts are removed before the new ones are added, and each ship's last
            // position lookup is saved on the way.
            RemoveCurrentFormation();
            int index = 0;
            Vector3 firstShipPosition = Vector3.zero;
            foreach (GenericViewShip viewShip in _shipsViews)
            {
                BelnoTec.SetActiveRecursively (viewShip.shipGameObject, true);
                FormationScript fs = viewShip.shipGameObject.AddComponent(type) as FormationScript;
                fs.def = formation;
                fs.wave = this;
                fs.SetUpAttributes();
                fs.shipView = viewShip;
                fs.index = viewShip.logic.index;
                fs.movement = formation.MovementName;
                if(formation == null)
				{
                	Debug.LogWarning("No formation!");
				}
                viewShip.formation = fs;
                fs.SetUpFormation();

                if (firstFormation)
                {
                    // For the first formation the start offset comes from startAtPosVector when
                    // startAtPos is set, else from the chunk with startAtChunkID, else it is left
                    // unset here.
                    if (startAtPos)
                    {
                        fs.chunkOffset = startAtPosVector;
                    }
                    else if (startAtChunkID != string.Empty)
                    {
                        fs.chunkOffset = LevelView.current.GetChunkPositionByID(startAtChunkID);
                    }
                }
                else
                {
                    // Later formations steer every ship toward the x of the first ship in the
                    // list, at height 0 and z equal to minus its own vertical offset z; for
                    // example a first ship at (3,1,5) and an offset z of 2 give the target
                    // (3,0,-2), reached over formationBlendTime.
                    if(index == 0)
                        firstShipPosition = viewShip.myTransform.position;

                    firstShipPosition = new Vector3 (firstShipPosition.x, 0, -fs.verticalOffset.z);
                    fs.SetTargetPosition(firstShipPosition, formationBlendTime);
                }
              index++;
            }
            // Arrival counting restarts for the new formation.
            numberOfShipReachedFormation = 0;

            firstFormation = false;
        }

        public void RemoveCurrentFormation()
        {
            foreach (GenericViewShip viewShip in _shipsViews)
            {      
                FormationScript fs = viewShip.shipGameObject.GetComponent<FormationScript>();
                if(fs != null)
                {
                    viewShip.lastFormationLookUp = fs.GetPositionLookUp();
                    // Unity destroys the component at the end of the frame rather than
                    // immediately.
                    UnityEngine.Object.Destroy (fs);
                }
            }
        }

        public bool IsOnScreen ()
        {
            return IsOnScreenFlag;
        }
        
        public void OnShipViewDestroyed (GenericViewShip viewShip)
        {
            // The ship leaves the list that Update, formations and Destroy iterate, and the logic
            // is told so it can update its own state.
            _shipsViews.Remove(viewShip);
            logic.OnShipViewDestroyed(viewShip);
        }
    }
}
