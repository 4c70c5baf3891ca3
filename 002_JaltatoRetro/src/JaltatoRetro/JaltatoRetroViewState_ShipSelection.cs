/*
 * Runs the ship-picking screen. Initialize loads one preview model per name in the configured
 * comma-separated ship list and lines them up along x. It then starts the camera far away with a
 * wide field of view and builds the title, the next/previous buttons and the stats footer. Update
 * runs each frame: it steers the camera toward the ship at _selectedIndex and reads keyboard
 * input, while Back and Forward wrap the index and push the new ship to the logic state and the
 * footer labels. Confirming sets _readyGo, after which Update launches the ship and calls
 * StartGame after four seconds, and EasingOut slides the GUI away and fades to black. Destroy
 * detaches the handlers, removes the GUIs and ship objects, and leaves a black full-screen panel
 * behind.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class JaltatoRetroViewState_ShipSelection : JaltatoRetroViewState
	{
		
		IJaltatoInputManager _input;
		
		/// <summary>
		/// Preview objects are kept in the same order as _playerShipsNames, so one index addresses
		/// both the model and its config name.
		/// </summary>
		protected List<GameObject> _shipsGOs = new List<GameObject>();
		protected string _selectedShipGUI    = "SelectedShipGUI";
		protected string[] _playerShipsNames;
		/// <summary>
		/// _selectedIndex stays in 0.._nOfShips-1 because Back and Forward wrap it.
		/// _oldSelectedIndex holds last frame's value so Update can notice a change.
		/// </summary>
		protected int _nOfShips, _selectedIndex, _oldSelectedIndex;
		protected float _animStep, _animStepEnd;
		/// <summary>
		/// Set by hTap and never cleared. Once set, it blocks navigation and confirmation and
		/// switches Update into the launch animation.
		/// </summary>
		protected bool _readyGo;
		protected string _guiName = "shipSelector";

		// ships properties
		protected PlayerViewShip _playerShipView;
		protected EvilGuiLabel shipName;
        /// <summary>
        /// Keyed by the localized stat caption. DrawShipInfo fills it and UpdateShipInfo reads it,
        /// so both must use identical keys.
        /// </summary>
        private Dictionary<string, EvilGuiLabel> labels = new Dictionary<string, EvilGuiLabel>();
		protected EvilGuiPanel pnl;
		protected EvilGuiLabel titleLabel;
		protected EvilGuiButton titleBG;
		protected EvilGuiButton btPrev;
		protected EvilGuiButton btNext;
		protected EvilGuiPanel mainPanel;
		protected EvilGuiPanel rightPanel;
		protected EvilGuiImage portrait;
		protected EvilGuiButton okButton;

		/// <summary>
		/// Each current* value chases its wanted* value through SmoothDamp. vlook, vpos and vFov
		/// hold the damping velocities between frames.
		/// </summary>
		private Vector3 currentTarget;
		private Vector3 wantedTarget;
		private Vector3 vpos;
		private Vector3 vlook;

		private Vector3 currentPos;
		private Vector3 wantedPos;
		/// <summary>
		/// A random offset added to the browsing camera position, renewed whenever the selection
		/// changes.
		/// </summary>
		private Vector3 randomPos;

        private float currentFov;
		private float wantedFov;
		private float vFov;
		private float wantedFovTime;

		private bool arriving;

		private float currentAngle;
		private float wantedAngle;

		/// <summary>
		/// v1 is the damping velocity for currentAngle.
		/// </summary>
		private float v1, v2, v3;

		private Vector3 _newCameraPos;
		/// <summary>
		/// Set when Update calls StartGame itself, so the fade completion in EasingOut does not
		/// call it again.
		/// </summary>
		private bool started = false;
		/// <summary>
		/// Makes the launch camera framing in Update get picked once.
		/// </summary>
		private bool choosen = false;

		// LIGHTS
		protected GameObject lightGO;

		// focus
		protected Transform _selecteShipHangarGOT;

		public JaltatoRetroViewState_ShipSelection(JaltatoRetroView parentGameView) : base(parentGameView){ }

		// ##################################$ PARENT CLASS METHODS $ ######################################
		protected override void SetUpViewContainer ()
		{
			GameObject go;
			// destroy the old menu
			go = GameObject.Find("MainMenu(Clone)");
			// DestroyImmediate takes effect at once rather than at the end of the frame, so the
			// object is already gone when the base call runs.
			GameObject.DestroyImmediate(go);

			// setup the view container after we deleted MainMenu, so the view container will not destroy MainMenus
			base.SetUpViewContainer();
		}
		// Sets up the view stuff for this state
		public override void Initialize ()
		{
			// Removes panels left by the previous state, including the black
			// "ShipSelectionTransition" panel that Destroy in this class creates.
			EvilGui.instance().destroyGui("ShipSelectionTransition");
			EvilGui.instance().destroyGui("LevelOutroTransition");  // transition

			GUIGameFadeInScript.IsLose = false;
			ResourcesManager.Self.DestroyViewLevelPrefab();

			base.Initialize();

			// A back request from the logic state leads to EasingOut(true) and then to the main
			// menu. Destroy removes this subscription.
			logic.OnBack  += hGoToPreviousState;

			_input = ApplicationManager.Services.Get<IJaltatoInputManager>() as IJaltatoInputManager;
			_input.OnSwipe += hSwipe;

			


			// One ship per comma-separated entry; for example, "A,B,C" gives three ships with
			// indices 0 to 2. Entries are not trimmed, so any spaces become part of the name
			// passed to GetShipDef.
			_playerShipsNames = JaltatoRetroDef.Self.Config.PlayerShipsString.Split(',');
			_nOfShips = _playerShipsNames.Length;

			// create ships gos
			float angleDelta = (360 / (_nOfShips));
			int counter = 0;
			
			float z_axis = 51f;
			// With z_axis 51 and three ships, xdelta is -51/4 = -12.75, so the ships sit at x =
			// -12.75, -25.5 and -38.25, all at y 8.2 and z 0.
			float xdelta = -(z_axis / (_playerShipsNames.Length + 1)) ;
			Vector3 baseShipScreenCoords = new Vector3(xdelta, 8.2f, 0f);
			
			foreach (string s in _playerShipsNames)
			{
				GenericShipDef def = JaltatoRetroDef.Self.GetShipDef(s);

				GameObject go = ResourcesManager.Self.LoadViewPlayerShipPreafabForShipSelector("ShipSelector_"+def.PrefabName + "2");
				go.transform.position = baseShipScreenCoords;
				go.transform.eulerAngles = new Vector3(0f, 45f, 0f);
				
				baseShipScreenCoords += new Vector3(xdelta, 0, 0);

				_shipsGOs.Add(go);
				
				Animation anim = go.GetComponentInChildren<Animation>();

				// The pad idle animation plays only when the model has an Animation component with
				// a clip named pad_idle.
				if (anim && anim.animation["pad_idle"] != null)
				{
					anim.Play("pad_idle");
				}
				
				counter++;
			}



			QuadFaderScript.CreateFadeIn();

			// camera
			currentPos = new Vector3(-100, 50, -300);
			// The camera starts far off and wide. Update then damps the field of view toward 40
			// with a smoothing time of 5.
			currentFov = 140;

			wantedFov = 40f;
			wantedFovTime = 5f;

			Camera.main.transform.position = currentPos;
			Camera.main.fov = currentFov;
			// /camera

			arriving = true;

			// gui
			int y = 032;

		// The title starts 100 px above its final y of 32, and the easing below moves it into
		// place over 0.3 s. Clicking it confirms the current ship.
		titleBG = EvilGuiButton.create(_guiName + ".titleBG", Localization.Self.Get("Select Ship"), 0, (int)(y-100), 430, 96, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			titleBG.setSkin("ButtonSelectShip");
			titleBG.zorder = titleBG.zorder;
			titleBG.registerDelegate("onMouseUp",hSelectShip);

			// next button
			int xOff = 1000;
		// Next and Previous start at x 1000, well off to the side of the title, and ease to 408
		// after a 0.2 s delay.
		btNext = EvilGuiButton.create(_guiName + ".next", Localization.Self.Get("Next"), (int)xOff, 0, 300, 128, titleBG, EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left);
			btNext.setSkin("ButtonSimpleR");
			btNext.registerDelegate("onMouseUp",hNext); 
			btNext.zorder -= 3;

			btPrev = EvilGuiButton.create(_guiName + ".prev", Localization.Self.Get("Previous"), (int)xOff, 0 , 300, 128, titleBG, EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Right);
			btPrev.setSkin("ButtonSimpleL");
			btPrev.registerDelegate("onMouseUp", hBack);
			btPrev.zorder = btNext.zorder - 3;
			// /nect button
			
			CreateSelecteShipGUI();

			// easing
			Easing.easeFloat( (float)(y-100), (float)y, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                                          {
				if (titleBG != null) {titleBG.y = (int)val;}
			});
			
			Easing.easeFloat( -50f, -5f, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                                          {
				if (titleLabel != null) {titleLabel.y = (int)val;}
			});
			
			// A 0..1 easing with no progress handler serves only as a 0.2 s delay before the
			// buttons slide in.
			Easing.easeFloat( 0f, 1f, 0.2f, EasingType.Linear)
				.setOnEasingComplete(delegate{
					Easing.easeFloat(xOff, 408, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
					                                                                        {
						if (btNext != null) {btNext.x = (int)val;}
						if (btPrev != null) {btPrev.x = (int)val;}
					});
				});
			
		Easing.easeFloat( (float)(y-100), (float)y, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                                          {
				if (titleBG != null) {titleBG.y = (int)val;}
			});
		}

		// This one is the most important function the same method MonoBehaviour's Update
		public override void Update ()
		{
			base.Update();
			
			GameObject selGO = _shipsGOs[_selectedIndex];
			// A new offset in ±5 x, ±2.5 y and ±7.5 z is drawn only on the frame the selection
			// changes, so the camera settles on a fresh spot per ship.
			if (_selectedIndex != _oldSelectedIndex)
			{
				// different randomness
				float m = 5;
				randomPos = new Vector3(Random.Range(-m,m),Random.Range(-m/2f,m/2f),Random.Range(-m*1.5f,m*1.5f));
			}
			_oldSelectedIndex = _selectedIndex;

			wantedTarget = _shipsGOs[_selectedIndex].transform.position;
			
			if (!_readyGo)
			{
				// While browsing, the camera sways on sin/cos of time/5 (a period of about 31 s).
				// It sits 5 units left of and 15 in z from the ship, and 4 units higher per index,
				// so later ships are seen from higher up.
				wantedPos = new Vector3(_shipsGOs[_selectedIndex].transform.position.x - 5f + Mathf.Sin(Time.time/5f),
				                        _shipsGOs[_selectedIndex].transform.position.y + 5f + _selectedIndex * 4f,
				                        _shipsGOs[_selectedIndex].transform.position.z + 15f + Mathf.Cos(Time.time/5f) ) + randomPos;
			}
			else
			{
				// On launch, one of four framings is picked once, since the integer Random.Range
				// excludes its maximum and gives 0..3. This overrides the framing set by hTap. The
				// fourth framing is a fixed world point rather than one relative to the ship.
				if (!choosen)
				{
					int rnd = Random.Range(0,4);
					if (rnd == 0)
						_newCameraPos = _shipsGOs[_selectedIndex].transform.position + new Vector3(-40, 0, 40);
					else if(rnd == 1)
						_newCameraPos = _shipsGOs[_selectedIndex].transform.position + new Vector3(20, -5, 40);
					else if(rnd == 2)
					{
						_newCameraPos = _shipsGOs[_selectedIndex].transform.position + new Vector3(-100, 0, -20);
						wantedFov = 30;
						wantedFovTime = 4f;
					}
					else if(rnd == 3)
					{
						_newCameraPos = new Vector3(-60f, -5, 100);
						wantedFov = 50;
					}

					wantedPos = _newCameraPos;

					choosen = true;
				}

				// While launching, the chosen ship is switched to flight_idle each frame, if that
				// clip exists.
				Animation anim = _shipsGOs[_selectedIndex].GetComponentInChildren<Animation>();
				if (anim && anim.animation["flight_idle"] != null)
				{
					anim.Play("flight_idle");
				}
			}
				
			// make camera follow shipselection
			currentFov = Mathf.SmoothDamp( currentFov, wantedFov, ref vFov, wantedFovTime);
			
			// The look target damps in 0.5 s and the position in 2 s, so the view direction
			// settles before the camera stops moving.
			currentTarget = Vector3.SmoothDamp( currentTarget, wantedTarget, ref vlook, 0.5f);
			currentPos = Vector3.SmoothDamp( currentPos, wantedPos, ref vpos, 2f);

			Camera.main.transform.position = currentPos;
			// The camera aims one unit below the ship's pivot.
			Camera.main.transform.LookAt(currentTarget + new Vector3(0,-1,0));

			Camera.main.fov = currentFov;
			// / make camera follow shipselection

			// input
			if (AccessibilityManager.currentKeyb.OnLeft())
			{
				Back();
			}

			bool btnNext =AccessibilityManager.currentKeyb.OnRight();

			if (btnNext	) 
			{
				Forward();
			}

			// OK is accepted only after _viewTime passes 0.5 and before a launch has started. The
			// engines are lit before hTap begins the launch.
			if (!_readyGo && _viewTime > 0.5f && AccessibilityManager.currentKeyb.OnOk())
			{
				// turn on lights
				ShipSelEngineController eng = _shipsGOs[_selectedIndex].GetComponent<ShipSelEngineController>();
				eng.TurnOn();

				hTap();
			}

			if (_readyGo)
			{
				_animStepEnd += Time.deltaTime;

				// The ship moves along its local -right at a speed of (t+1)^3, where t is
				// _animStepEnd. That gives 1 unit/s at t=0, 8 at t=1 and 64 at t=3, so the ship
				// accelerates sharply.
				_shipsGOs[_selectedIndex].transform.position -= _shipsGOs[_selectedIndex].transform.right * Time.deltaTime * (_animStepEnd+1f)*(_animStepEnd+1f)*(_animStepEnd+1f);
				// The pitch target is -35 degrees for the first 1.5 s and -90 after that.
				if (_animStepEnd <= 1.5f)
				{
					wantedAngle = -35;
				}
				else
				{
					wantedAngle = -90;
				}

				// After 4 s, StartGame is called here and started is set. The early return skips
				// this frame's rotation.
				if (_animStepEnd > 4f)
				{
					JaltatoRetroLogicState_ShipSelection logic = (JaltatoRetroLogicState_ShipSelection) this.logic;
					logic.StartGame();

					started = true;

					return;
				}

				currentAngle = Mathf.SmoothDamp(currentAngle, wantedAngle,ref v1, 1f);

				_shipsGOs[_selectedIndex].transform.eulerAngles =  new Vector3(currentAngle ,
				                                                               _shipsGOs[_selectedIndex].transform.eulerAngles.y,
				                                                               _shipsGOs[_selectedIndex].transform.eulerAngles.z);
				// The ship also rolls slowly, at 2 degrees per second about its local z axis.
				_shipsGOs[_selectedIndex].transform.localEulerAngles =  new Vector3(_shipsGOs[_selectedIndex].transform.localEulerAngles.x,_shipsGOs[_selectedIndex].transform.localEulerAngles.y,_shipsGOs[_selectedIndex].transform.localEulerAngles.z - Time.deltaTime *2f);
			}
		}
		// Destroys the View state, and all the gui bound to it.
		public override void Destroy ()
		{
			JaltatoRetroGame.current.view.DestroyAllSprite(); 

			
			// Detaching from the input service and the logic state stops them calling into this
			// instance after teardown.
			_input.OnSwipe -= hSwipe;
			_input.OnTap -= hTap;

			logic.OnBack  -= hGoToPreviousState;

			// destroy my own dictionary
			labels.Clear();

			// destroy the gui
			EvilGui.instance().destroyGui(_guiName);

			// _guiName holds the title, buttons and black fade panel. _selectedShipGUI holds the
			// footer, stat rows and portrait.
			EvilGui.instance().destroyGui(_selectedShipGUI);

			foreach (GameObject go in _shipsGOs)
			{
				GameObject.Destroy(go);
			}

			// This black panel outlives the state and covers the screen edges with margin.
			// Initialize removes a panel with this name.
			EvilGuiPanel tempPanel = EvilGuiPanel.create("ShipSelectionTransition.plane",-4,-20,Screen.width+8,Screen.height+20);
			tempPanel.setSkin("IntroFadeIn");
			tempPanel.setColor(Color.black);
			tempPanel.zorder = 1000;
			tempPanel.Update();

			base.Destroy();
		}
		
		
		// ################################## $ CUSTOM METHODS $ ######################################
		protected void Back()
		{
			// Navigation is ignored once the launch has started.
			if (_readyGo) return;

			_selectedIndex --;
			if (_selectedIndex <0)
			{
				// Wraps below zero to the last ship; with 3 ships, 0 becomes 2.
				_selectedIndex = _nOfShips-1;
			}
			
			SelectLogicShip();

			JaltatoRetroAudio.Self.PlaySound("Menu_Move");
		}
		protected void Forward()
		{
			if (_readyGo) return;

			_selectedIndex ++;
			// Wraps past the last ship back to 0.
			if (_selectedIndex > _nOfShips-1)
			{
				_selectedIndex = 0;
			}
			
			SelectLogicShip();

			JaltatoRetroAudio.Self.PlaySound("Menu_Move");
		}

		protected void SelectLogicShip()
		{
			// Only the footer and the logic state are refreshed here. The camera follows in Update
			// by comparing _selectedIndex with _oldSelectedIndex.
			UpdateSelecteShipGUI();
		}

		// ---------------

		protected void UpdateSelecteShipGUI()
		{
			
			string selShipName = _playerShipsNames[_selectedIndex];

			JaltatoRetroLogicState_ShipSelection logic = (JaltatoRetroLogicState_ShipSelection) this.logic;

			// The logic state receives the config name, not the localized name.
			logic.ChangePlayerShip(selShipName);

			
			GenericShipDef selShipDef = JaltatoRetroDef.Self.GetShipDef(selShipName);
			
			string selShipDefName = selShipDef.Name;
			
			selShipDefName = Localization.Self.Get(selShipDefName);

			// These captions must equal the keys DrawShipInfo stored; a caption that differs is
			// not in the dictionary, and the lookup throws KeyNotFoundException.
			UpdateShipInfo(Localization.Self.Get("Speed"),Localization.Self.Get(selShipDef.Info.Speed) );
			UpdateShipInfo(Localization.Self.Get("Armor"),Localization.Self.Get(selShipDef.Info.Armor) );
			UpdateShipInfo(Localization.Self.Get("Weapon"),Localization.Self.Get(selShipDef.Info.Weapon) );
			UpdateShipInfo(Localization.Self.Get("Special"),Localization.Self.Get(selShipDef.Info.Special) );
			
			string shipname = Localization.Self.Get(selShipDef.Info.FullName);
			
			shipName.setText(shipname);
			// Restarts the typing effect with the new name.
			shipName.gameObject.GetComponent<TextTypingFxNEWGUIScript>().restart(shipname);
		}

		

		protected void CreateSelecteShipGUI()
		{
			// Builds the footer for the ship at _selectedIndex, which is 0 on the first call from
			// Initialize.
			string selShipName = _playerShipsNames[_selectedIndex];
			
			JaltatoRetroLogicState_ShipSelection logic = (JaltatoRetroLogicState_ShipSelection) this.logic;
			
			logic.ChangePlayerShip(selShipName);


			GenericShipDef selShipDef = JaltatoRetroDef.Self.GetShipDef(selShipName);

			string selShipDefName = selShipDef.Name;

			selShipDefName = Localization.Self.Get(selShipDefName);

			
			//ship name
			EvilGui.instance().destroyGui(_selectedShipGUI);

			// base for the footer
			int x = 032;
			int height = 188;
			// The footer is 188 px high and sits 32 px above the bottom edge, split into two
			// halves. On a 1280x720 screen, width is 1216, so each panel is 608 wide at y 500.
			int y = Screen.height -height  - 32 ;
			int width = Screen.width - 64 ;

			// dif is 1.2 times the screen height, clamped to 200..1024. At 720 that gives 864, and
			// at 1000 the 1200 is clamped to 1024. The portrait is dif/2 wide and dif tall, offset
			// up by 0.37 dif.
			int dif = Mathf.Clamp(Mathf.FloorToInt(Screen.height* 1.2f),200,1024);

			int ww = dif/2;

			// portrait
		portrait= EvilGuiImage.create(_selectedShipGUI + ".portraitImage", ResourcesManager.Self.LoadGUITexture("characters/ferrant"), -20, -Mathf.FloorToInt(dif*0.37f), ww, dif, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);

			// left panel
			 mainPanel = EvilGuiPanel.create(_selectedShipGUI + ".footerMainPanel",x, y, width/2 , height);
			mainPanel.setSkin("PanelComplex");
			
			//	EvilGuiPanel header <<< this one has name!!!
			EvilGuiPanel header = EvilGuiPanel.create(_selectedShipGUI + ".footerMainHeader",32, -79 , width- 34, 128, mainPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
			header.setSkin("PanelComplexHeader");

			rightPanel = EvilGuiPanel.create(_selectedShipGUI + ".footerRightPanel",x + width/2, y, width/2 , height);
			rightPanel.setSkin("PanelSimple");

			// Each panel gets two rows, with index 0 and 1 setting their vertical slots.
			DrawShipInfo(mainPanel,Localization.Self.Get("Speed"),Localization.Self.Get(selShipDef.Info.Speed) ,0);
			DrawShipInfo(mainPanel,Localization.Self.Get("Armor"),Localization.Self.Get(selShipDef.Info.Armor) ,1);
			
			DrawShipInfo(rightPanel,Localization.Self.Get("Weapon"),Localization.Self.Get(selShipDef.Info.Weapon) ,0);
			DrawShipInfo(rightPanel,Localization.Self.Get("Special"),Localization.Self.Get(selShipDef.Info.Special) ,1);

			shipName = EvilGuiLabel.create(_selectedShipGUI + ".footerMainPanelTitle", Localization.Self.Get(selShipDef.Info.FullName),70,0 ,header,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left);
			shipName.setSkin("karnivore32");
			shipName.setColor(Color.black);

			shipName.gameObject.AddComponent<TextTypingFxNEWGUIScript>();

			// The portrait slides from x -20 to 24 over 1 s.
			Easing.easeFloat( -20 , 24, 1, EasingType.OutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                             {
				if (portrait != null) {portrait.x = (int)val;}
			});
			
			
			// Both panels rise from 256 px below their final y over 0.3 s.
			Easing.easeFloat( y + 256, y, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                             {
				if (mainPanel != null) {mainPanel.y = (int)val;}
				if (rightPanel != null) {rightPanel.y = (int)val;}
			});
		}

		protected void DrawShipInfo(EvilGuiComponent parent, string key, string val, int index)
		{
			Color c = Color.white;
			// The colour comes from the localized value: poor is red, average is orange and good
			// is green. Any other text, including a translation of those words, stays white.
			switch (val) 
			{
				case "poor"   : c = new Color(237f/255f,  28f/255f,  36f/255f);	break;
				case "average": c = new Color(255f/255f, 170f/255f,  85f/255f);	break;
				case "good"   : c = new Color(102f/255f, 170f/255f,   0f/255f); break;
			}

			// Rows are 75 px apart starting at 26, so index 0 is at y 26 and index 1 at 101. Each
			// row is 70 high, inset 25 px on both sides of the parent.
			EvilGuiPanel pnl = EvilGuiPanel.create(_selectedShipGUI + "." + key + "_" + index, 25 , (index* 75) + 26, parent.w - 50, 70,parent,EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left); 
			pnl.setSkin("PanelDark");
			
			// name
			EvilGuiLabel name = EvilGuiLabel.create(_selectedShipGUI + "." + key + "_" + index + "_Label",key,16,-4 ,pnl, EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left); 
			
			name.setSkin("karnivore28");
			name.setFontSize(22);
			name.setAlignment(EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left);
			name.setColor(new Color(0, 169.0f/255.0f, 236.0f/255.0f));
			
			// value
			EvilGuiLabel value = EvilGuiLabel.create(_selectedShipGUI + "." + key + "_" + index + "_Value",val,-90,-4 ,pnl, EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle); 
			
			value.setSkin("karnivore28");
			value.setFontSize(20);
			value.setAlignment(EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			value.setColor(c);
			
			// A repeated key replaces the earlier entry, so only the last label drawn for a
			// caption gets updated later.
			this.labels[key] = value;
			value.gameObject.AddComponent<TextTypingFxNEWGUIScript>();

		}
		/// <summary>
		/// Uses the same colour mapping as DrawShipInfo but only changes the existing label.
		/// </summary>
		protected void UpdateShipInfo(string key, string val)
		{
			Color c = Color.white;
			switch (val) 
			{
				case "poor"   : c = new Color(237f/255f,  28f/255f,  36f/255f);	break;
				case "average": c = new Color(255f/255f, 170f/255f,  85f/255f);	break;
				case "good"   : c = new Color(102f/255f, 170f/255f,   0f/255f); break;
			}

			labels[key].setColor(c);
			EvilGuiLabel value = labels[key];

			value.setText(val);
			value.gameObject.GetComponent<TextTypingFxNEWGUIScript>().restart(val);

		}

		// event handlers
		public void hBack(Vector3 coords, EvilGuiComponent sender)
		{
			Back();
		}
		
		public void hNext(Vector3 coords, EvilGuiComponent sender)
		{	
			Forward();
		}
		public void hSwipe(float val)
		{
			// A value of zero moves neither way.
			if (val < 0)
			{
				Back();
			}
			if (val > 0)
			{
				Forward();
			}
		}

		/// <summary>
		/// Confirms like OK, but without the 0.5 s wait and without turning on the engines.
		/// </summary>
		public void hSelectShip(Vector3 coords, EvilGuiComponent sender)
		{
				hTap();
				return;		
		}
		public void hTap()
			{
			if (_readyGo) return;
			_readyGo = true;
			
			// Update replaces this framing on its next frame, because choosen is still false. For
			// the first two framings it picks, the field of view of 30 set here remains.
			_newCameraPos = _shipsGOs[_selectedIndex].transform.position + new Vector3(-100, 0, -20);
			wantedPos = _newCameraPos;
			
			wantedFov = 30;
			wantedFovTime = 4f;

			JaltatoRetroAudio.Self.PlaySound("Menu_Select");
			// false sends the fade completion toward StartGame rather than the main menu.
			EasingOut(false);
		}
		public void hGoToPreviousState()
		{
			EasingOut(true);
		}

		protected bool _easedOut = false;

		protected void EasingOut(bool prev_or_next_state)
		{
			// Only the first of a confirm or a back request takes effect; the other is ignored
			// afterwards.
			if (_easedOut) return;
			
			_easedOut = true;


			// The offsets accumulate every frame and grow with val. At val 0.5, m is -15, so the
			// title moves 15 px up per frame, the panels 15 down and the portrait 30 left.
			Easing.easeFloat( 0f, 1f, 4, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
			                                                                             {
				if (pnl != null) {pnl.y += (int)(val) *10;}

				int m = -(int)(val * 30);

				if (titleLabel != null) {titleLabel.y += m;}
				if (titleBG != null) {titleBG.y += m;}

				if (mainPanel != null) {mainPanel.y -= m;}
				if (rightPanel != null) {rightPanel.y -= m;}

				if (portrait != null) {portrait.x += m*2;}

			});

			// black fade out
			EvilGuiPanel blackScreen;
			// The panel starts fully transparent and is drawn above the rest of the GUI via zorder
			// +1000.
			blackScreen = EvilGuiPanel.create(_guiName + ".blackScreen",-4,-10,Screen.width+8,Screen.height+20);
			blackScreen.setSkin("IntroFadeIn");
			blackScreen.setColor(new Color(0,0,0,0));
			blackScreen.zorder += 1000;
			
			
			// Alpha runs from -1 to 1 over 4 s. On this symmetric curve it passes 0 at the 2 s
			// midpoint, so the visible fade occupies the second half.
			Easing easing = Easing.easeFloat(-1f, 1f, 4f, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es, float val) 
			{
				if (blackScreen != null) {blackScreen.setColor(new Color(0,0,0,val));}
			});
			if (prev_or_next_state)
			{
				easing.setOnEasingComplete(delegate()
				{
					// After the fade, GenericFadeIn runs first and then the logic state returns to
					// the main menu.
					GenericFadeIn();
					JaltatoRetroLogicState_ShipSelection logic = (JaltatoRetroLogicState_ShipSelection) this.logic;
					logic.BackToMainMenu();
				});
			}
			else
			{
				easing.setOnEasingComplete(delegate()
				                         {
						// Update's own 4 s launch timer may already have called StartGame; started
						// prevents a second call.
						if (!started)
						{
							JaltatoRetroLogicState_ShipSelection logic = (JaltatoRetroLogicState_ShipSelection) this.logic;
							logic.StartGame();
						}
				});

			}
		}
	}
}
