/*
 * Builds and owns the scene side of one level from its LevelLogic: chunk views, rail views,
 * navigation paths, the level prefab, music and a cached list of wave ship views. CreateFromLogic
 * sets the logic first, which builds chunks, preloads pools, computes the game area and subscribes
 * to the logic's destruction. It then publishes the view as current and calls Initialize, which
 * loads the prefab and scans it by transform names. RailView is a running process that hands
 * nearby enemy ships to a rail mover. RailViewNode reads its settings from its name. SplashView
 * shows a one-step intro that ignores pause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JaltatoRetro {
    public class LevelView {
        /// <summary>
        /// Read by RailView.Update, which stops itself when this is null.
        /// </summary>
        public static LevelView current;
		
		
        protected LevelLogic _logic;
        protected GameObject _levelGameObject;
        protected Rect _gameArea;
		protected DialogueView _lastDialogue;

        /// <summary>
        /// Destroyed in Destroy, which skips entries that are already null but does not clear the
        /// list.
        /// </summary>
        public List<GameObject> _objectsToDestroy = new List<GameObject>( );

        /// <summary>
        /// Keyed by ChunkDef.ID; a duplicate ID overwrites the earlier chunk view.
        /// </summary>
        protected Dictionary<String, ChunkView> _chunks = new Dictionary<String, ChunkView>( );
        protected Dictionary<String, RailView> _rails = new Dictionary<String, RailView>( );

        /// <summary>
        /// Keyed by the PathScript's transform name; Dictionary.Add throws on a duplicate name.
        /// </summary>
        public Dictionary<String, NavPath> _navPaths = new Dictionary<string, NavPath>();
		
        /// <summary>
        /// Rebuilt by Update only when some wave view reports a dirty ship list.
        /// </summary>
        protected List<GenericViewShip> _allships=new List<GenericViewShip>();
		
		
        public LevelView() {

        }

        /// <summary>
        /// Order matters: the logic setter must run first, because Initialize reads logic.levelDef
        /// and the chunks it builds.
        /// </summary>
        public static LevelView CreateFromLogic(LevelLogic logic) {
            LevelView r = new LevelView();
            r.logic = logic;
			LevelView.current=r;
            r.Initialize();
            return r;
        }

        /// <summary>
        /// Each set reruns AfterLogicSet, so setting it twice rebuilds chunks and adds a second
        /// OnDestroy subscription.
        /// </summary>
        public LevelLogic logic { get { return _logic; } set { _logic = value; AfterLogicSet(); } }
        public int nChunks { get { return _chunks.Keys.Count; } }
        public Dictionary<String, ChunkView> chunks { get { return _chunks; } }
        public Rect gameArea { get { return _gameArea; } }
        public float LeftEdgeX { get { return _gameArea.x; } }
        public float RightEdgeX { get { return _gameArea.x + _gameArea.width; } }

        public void Initialize() {
            String prefabName = logic.levelDef.PrefabName;
            // Without a prefab, _levelGameObject stays null and the collider, rail and nav-path
            // setups return at once.
            if(!String.IsNullOrEmpty(prefabName)) {
                _levelGameObject = ResourcesManager.Self.LoadViewLevelPreafab(prefabName);
            }


            SetUpColliders();
            SetUpRails();
            SetUpNavPaths();
			
            String bgm = logic.levelDef.Music;
			if (!String.IsNullOrEmpty(bgm)) {
				JaltatoRetroAudio.Self.PlayMusic(bgm);
			}

            // Fresh empty list; it is only filled once Update sees a dirty wave.
            _allships = new List<GenericViewShip>(256);
        }

        protected void AfterLogicSet() {

            foreach(ChunkDef chunkDef in this._logic.levelDef.chunks) {
                ChunkView chunkView = ChunkView.CreateFromDef(chunkDef);
                _chunks[chunkDef.ID] = chunkView;
            }


            if(_logic.levelDef.poolsToPreload != null) {
                foreach(PoolToPreloadDef poolDef in _logic.levelDef.poolsToPreload) {
                    ResourcesManager.Self.prefabPoolManager.PreloadPool(poolDef.prefabPath, poolDef.nInstances);
                }
            }


            // Each chunk is 20 units wide. Example: startChunk 3 with 10 chunks gives x from 60 to
            // 260 (RightEdgeX) and y from -60 to 60.
            _gameArea = new Rect(this._logic.levelDef.startChunk * 20, -60, this._logic.levelDef.chunks.Length * 20, 120);
            _logic.OnDestroy += hLogicDestroyed;
        }

        public void Update() {

            bool changedView = false;

            // The || short-circuits, so once one flag is true the remaining flags are not read.
            foreach(WaveLogic wave in this.logic.waves) {
                if(wave != null && wave.view != null) {
                    changedView = changedView || wave.view.shipsViewDirtyFlag;
                }
            }

            // Rebuilds the whole list from every wave; the dirty flags are not reset here.
            if(changedView) {
                _allships.Clear( );
                foreach(WaveLogic wave in this.logic.waves) {
                    // As in the check above, null waves and waves with no view are skipped.
                    if(wave != null && wave.view != null) {
                        _allships.AddRange(wave.view.shipViews);
                    }
                }
            }

        }


        public void Destroy() {

            foreach(ChunkView chunk in _chunks.Values) {
                ApplicationManager.Stop(chunk);
            }

            foreach(RailView rail in _rails.Values) {
                ApplicationManager.Stop(rail);
            }

            // A dialogue that has ended has already stopped itself.
            if(_lastDialogue != null && ApplicationManager.Processes.Contains(_lastDialogue)) {
                ApplicationManager.Stop(_lastDialogue);
            }
            _lastDialogue = null;

            // Loops over an array copy of the list.
            GameObject[] clonedObjects = _objectsToDestroy.ToArray();
            foreach(GameObject go in clonedObjects) {
                if(go != null) {
                    UnityEngine.Object.Destroy(go);
                }
            }

            JaltatoRetroGame.current.view.DestroyAllSprite();
        }

        public void hLogicDestroyed() {
            Destroy();
        }

        /// <summary>
        /// An unknown ID yields Vector3.zero, which cannot be told apart from a chunk at the
        /// origin.
        /// </summary>
        public Vector3 GetChunkPositionByID(String id) {
            if(_chunks.ContainsKey(id)) {
                return _chunks[id].Position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Returns the live list, which Update clears and refills in place.
        /// </summary>
        public List<GenericViewShip> GetAllEnemyViewShips() {
            return _allships;
        }
		
		/// <summary>
		/// Exact name match; ships without a game object are skipped.
		/// </summary>
		public List<GenericViewShip> GetShipsHavingGameObjectWithName(String shipGameObjectName){
			List<GenericViewShip> result=new List<GenericViewShip>();
			foreach(GenericViewShip viewShip in _allships) {
				if(viewShip.shipGameObject == null) {
					continue;
				}
				if(viewShip.shipGameObject.name == shipGameObjectName) {
					result.Add(viewShip);
				}
			}
			return result;
		}

        public void SetUpColliders() {
            if(_levelGameObject == null) {
                return;
            }
        }

        /// <summary>
        /// A transform whose name contains "collider" marks its whole subtree, since the flag is
        /// passed down. Every marked node with a MeshFilter gets a MeshCollider and an
        /// ObstacleScript.
        /// </summary>
        public void SetUpCollider(Transform transform, bool ignoreTransformName) {
            if(transform.name.Contains("collider") || ignoreTransformName) {
                if(transform.gameObject.GetComponent<MeshFilter>() != null) {
                    transform.gameObject.AddComponent<MeshCollider>();
                    transform.gameObject.AddComponent<ObstacleScript>();
                }
            }

            for(int i = 0 , n = transform.childCount; i < n ; i++) {
                Transform t = transform.GetChild(i);
                SetUpCollider(t, ignoreTransformName || transform.name.Contains("collider"));
            }
        }

        public void SetUpRails() {
            if(_levelGameObject == null) {
                return;
            }
            SetUpRailNodes(_levelGameObject.transform);
        }

        public void SetUpNavPaths( ) {
            if(_levelGameObject == null) {
                return;
            }
			// The default overload searches the root and its active descendants only.
			PathScript[] pathScripts =  _levelGameObject.transform.GetComponentsInChildren<PathScript>();
			foreach(PathScript pathScript in pathScripts) {
                //we recreate all the path points 
                NavPath path = new NavPath(pathScript);
               _navPaths.Add(pathScript.transform.name, path);
			}
		}

        public void SetUpRailNodes(Transform transform) {

            // "rail" is matched case-sensitively, while "trail" is excluded in any case. Example:
            // "rail_3" gives ID "3". A name with no underscore makes infos[1] throw.
            if(transform.name.Contains("rail") && !transform.name.ToLower().Contains("trail")) {
                String[] infos = transform.name.Split('_');
                String ID = infos[1];//railN

                // Transforms sharing an ID are merged into one RailView.
                RailView rail = SetUpRail(ID);

                for(int i = 0 , n = transform.childCount; i < n ; i++) {
                    Transform t = transform.GetChild(i);
                    // Only children named like "node_2_f_s" count; in that example the index is 2
                    // with the flip and stick flags.
                    if(!t.name.Contains("node")) {
                        continue;
                    }
                    String[] nodeinfos = t.name.Split('_');
                    rail.AddNode(RailViewNode.Create(transform.GetChild(i), nodeinfos));
                }

                // Relinks all nodes of the rail gathered so far, so a rail split across several
                // transforms gets linked again after each one.
                rail.InitializeNodeGraph();
            }

            // Recursion continues below rail transforms as well, so nested rails are also found.
            for(int i = 0 , n = transform.childCount; i < n ; i++) {
                Transform t = transform.GetChild(i);
                SetUpRailNodes(t);
            }
        }

        public RailView SetUpRail(String parentRailID) {

            if(_rails.ContainsKey(parentRailID)) {
                return _rails[parentRailID];
            }

            RailView rail = RailView.Create(parentRailID);
            _rails[parentRailID] = rail;
            return rail;
        }
		
		public void ShowDialogue(String introDefFileName){
			// Only one dialogue is kept; showing a new one stops the previous one first.
			if(_lastDialogue!=null){
				ApplicationManager.Stop(_lastDialogue);
				_lastDialogue=null;
			}
			
			_lastDialogue=new DialogueView(introDefFileName);
		}

    }

    /// <summary>
    /// Process that starts running in Create and, each update, moves ships that reach one of its
    /// nodes onto a CPUMover_Rail.
    /// </summary>
    public class RailView : IJaltatoRetroView,telvaTro.Processes.IProcess {
        public String ID;
        protected List<RailViewNode> _nodes = new List<RailViewNode>();

        public RailView() {

        }

        public static RailView Create(String id) {
            RailView rail = new RailView();
            rail.ID = "" + id;
            rail.Initialize();
            return rail;
        }
		
		public bool ignorePause{
			get{
                return false;
			}			
		}

        public void Initialize() {
            ApplicationManager.Run(this);
        }

        /// <summary>
        /// Links node k to the node with index k+1 by scanning all pairs. Example: indices 0, 1 and
        /// 2 chain as 0→1→2, while a gap such as 0 and 2 leaves node 0 with no next.
        /// </summary>
        public void InitializeNodeGraph() {
            foreach(RailViewNode node in _nodes) {
                foreach(RailViewNode node2 in _nodes) {
                    if(node2.index == node.index + 1) {
                        node.next = node2;
                        node2.previous = node;
                    }
                }
            }
        }


        public void Update() {
			
            if(LevelView.current == null) {
                ApplicationManager.Stop(this);
                return;
            }

            if(LevelView.current.logic == null) {
                ApplicationManager.Stop(this);
                return;
            }

            // Waves can opt out of all rails or of this rail's ID; waves without a view have no
            // ships to check.
            foreach(WaveLogic wave in LevelView.current.logic.waves) {
                if(wave.waveDef.ignoreAllRails) {
                    continue;
                }
                if(wave.waveDef.ignoreRails.Contains(this.ID)) {
                    continue;
                }
                if(wave.view == null) {
                    continue;
                }

                foreach(GenericViewShip viewShip in wave.view.shipViews) {
                    RailViewNode closestNode = null;
                    float closestDistance = float.MaxValue;

                    foreach(RailViewNode node in _nodes) {
                        float distance = node.CheckShip(viewShip);
                        // CheckShip returns int.MaxValue for nodes the ship has already passed and
                        // negative values for nodes ahead, so the smallest magnitude belongs to the
                        // nearest node still ahead.
                        if(Mathf.Abs(distance) < Mathf.Abs(closestDistance)) {
                            closestNode = node;
                            closestDistance = distance;
                        }
                    }

                    if(closestNode != null) {

                        // Example: a node 8 units ahead and 5 units higher scores -8 + 0.5 = -7.5,
                        // within 10, so the ship is handed over. Passed nodes score about
                        // int.MaxValue and never qualify.
                        if(Mathf.Abs(closestDistance) > 10) {
                            continue;
                        }

                        CPUMover mover = viewShip.shipGameObject.GetComponent<CPUMover>();
                        // Only an enabled mover that is not already a rail mover is replaced.
                        if(mover != null && mover.enabled && mover.GetType() != typeof(CPUMover_Rail)) {
                            if(mover.formation.lastRail == this) {
                                // Leaves the loop over this wave's ships, so the rest of that wave
                                // is not checked this frame once its formation has already ridden
                                // this rail.
                                break;
                            }

                            // The original mover is disabled, not removed, and the formation
                            // remembers this rail so it is not captured by it again.
                            mover.enabled = false;
                            mover.formation.lastRail = this;

                            CPUMover_Rail railMover = viewShip.shipGameObject.AddComponent<CPUMover_Rail>();
                            railMover.Initialize(mover.formation, this, closestNode);
                        }
						
                    }
                }
            }
        }
        public void Destroy() {

        }

        public void AddNode(RailViewNode node) {
            this._nodes.Add(node);
        }

        public void RemoveNode(RailViewNode node) {
            this._nodes.Remove(node);
        }

    }

    /// <summary>
    /// One node of a rail, configured from its transform name split on '_': the second segment is
    /// the index, and flag segments f, s, e and r set flip, stick, exit and repeat.
    /// </summary>
    public class RailViewNode {
        public Transform transform;
        public String[] infos;
        public int index = 0;
        public bool isStick = false;
        public bool isFlip = false;
        public bool isExit = false;
        public bool isRepeat = false;
        public RailViewNode next;
        public RailViewNode previous;

        public RailViewNode() {

        }
		
        public static RailViewNode Create(Transform transform, String[] infos) {
            RailViewNode node = new RailViewNode();
            node.transform = transform;
            node.infos = infos;
            node.Initialize();
            return node;
        }
		

        public void Initialize() {
            transform.gameObject.AddComponent<RailSplineNodeScript>();
            // int.Parse throws if the second segment is not a number.
            index = int.Parse(infos[1]);

            foreach(String info in infos) {
                if(info.Equals("f")) {
                    isFlip = true;
                }
                if(info.Equals("s")) {
                    isStick = true;
                }
                if(info.Equals("e")) {
                    isExit = true;
                }
                if(info.Equals("r")) {
                    isRepeat = true;
                }
            }

            // The node marker is hidden at runtime.
            transform.gameObject.renderer.enabled = false;
        }

        public void Update() {

        }

        /// <summary>
        /// Horizontal distance measured along the ship's travel direction, plus a tenth of the
        /// vertical gap. Example: horizontalDirection 1, node x 100, ship x 90 gives (10)(-1) =
        /// -10, so the node is ahead. With the ship at x 110 the result is positive, so it becomes
        /// int.MaxValue.
        /// </summary>
        public float CheckShip(GenericViewShip ship) {
            Vector3 viewPos = ship.shipGameObject.transform.position;
            float distance = (transform.position.x - viewPos.x) * (-ship.horizontalDirection);
            if(distance > 0) {
                distance = int.MaxValue;
            }

            distance += (transform.position.y - viewPos.y) / 10.0f;

            return distance;
        }
    }
	
	/// <summary>
	/// Shows a single SplashBar intro step with two texts for a given duration, and stops itself
	/// when the intro ends.
	/// </summary>
	public class SplashView : telvaTro.Processes.Process {
		
		protected IntroView _introView;
		
		public SplashView(String topText, String bottomText, String time){
			// Lets the splash keep updating while the game is paused.
			this._ignorePause=true;
			
			IntroDef introDef=new IntroDef();
			introDef.steps=new IntroStep[]{
				new IntroStep(){
				ID="1",
					Mode="SplashBar",
					Title=topText,
					Text=bottomText,
					Duration=float.Parse(time)
				}
			};
			
			_introView=IntroView.CreateFromDef(introDef);
			_introView.OnEnd+=hIntroEnd;
			
			ApplicationManager.Run(this);
		}
		
		public override void Update(){
			base.Update();
			
			if(_introView!=null){
				_introView.Update();
			}
		}
		
		public override void Destroy (){
			_introView.OnEnd-=hIntroEnd;
			
			if(_introView!=null){
				_introView.Destroy();
			}
			base.Destroy();
		}
		
		/// <summary>
		/// Unsubscribes first, so a second OnEnd cannot stop this process again.
		/// </summary>
		public void hIntroEnd(){
			_introView.OnEnd-=hIntroEnd;
			ApplicationManager.Stop(this);
		}
	}
}
