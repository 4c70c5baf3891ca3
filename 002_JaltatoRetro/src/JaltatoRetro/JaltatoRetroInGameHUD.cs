/*
 * In-game HUD for a level: a countdown process, a root view that owns the left and right
 * containers plus a hit mask and minimap, and the two containers themselves. The left container
 * subscribes to the player ship's Health, LifeNumber, BombCharge and BombNumber attributes and
 * pushes each change into a player status widget. The right container polls the level and match
 * point stats on every Update and rewrites its labels when the values change. InGameHUD.current
 * holds the live HUD, so Initialize tears down any previous one, and Destroy unhooks the handlers
 * and frees the named GUI groups.
 */
using System;
using telvaTro.GUI3D;
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
	public class HUDTimerCountDown : Process {
		
		
		protected float _time;
		
		/// <summary>
		/// The countdown is registered with ApplicationManager as soon as it is built, so it starts
		/// ticking from construction with the given number of seconds.
		/// </summary>
		public HUDTimerCountDown(int time_) {
			_time = (float)time_;
			ApplicationManager.Run(this);
		}
		
		public float time
		{
			get { return _time; }
		}
		
		public override void Update()
		{
			base.Update();
			
			// Frame time is subtracted and the result clamped at zero. For example, 0.01 left and
			// a 0.016 step gives 0, not -0.006.
			_time -= Time.deltaTime;
			if(_time < 0) {
				_time = 0;
			}
		}
		
		
	
	}
	
	
	public class InGameHUD : IJaltatoRetroView
	{
		
		/// <summary>
		/// Static pointer to the live HUD; MiniMapViewerScript checks it for null and skips its
		/// work when no HUD exists.
		/// </summary>
		public static InGameHUD current;
		
		protected InGameHUD_Container_Left _leftPart;
		protected InGameHUD_Container_Right _rightPart;
		
		protected HUDHitMask _hitMask;
		
		protected HUDMiniMap _miniMap;
		

		
		public InGameHUD ()
		{
		}
		
		
		
		
		
		public void Initialize(){
			
			// The previous HUD is destroyed before the pointer is replaced, so its attribute
			// subscriptions and GUI groups don't carry over.
			if(InGameHUD.current!=null) InGameHUD.current.Destroy();
			InGameHUD.current = this;
			
			_leftPart = new InGameHUD_Container_Left();
			_leftPart.Initialize();
			
			_rightPart = new InGameHUD_Container_Right();
			_rightPart.Initialize();
			
			_hitMask = new HUDHitMask();
			
			_miniMap = new HUDMiniMap();
			
		}
		
		
		/// <summary>
		/// The left container reacts to attribute events rather than polling, so it isn't ticked
		/// here. HUDTimer.current and HUDAttribute.current are not created by Initialize and must
		/// already exist before Update and Destroy run.
		/// </summary>
		public void Update(){
			
			_rightPart.Update();
			_hitMask.Update();
			HUDTimer.current.Update();
			HUDAttribute.current.Update();

			
		}
		
		public void Destroy(){

			// The static pointer is cleared first so per-frame code that checks InGameHUD.current
			// stops using parts that are being torn down.
			InGameHUD.current = null;
			_leftPart.Destroy();
			_rightPart.Destroy();
			_miniMap.Destroy();
			HUDTimer.current.Destroy();
			HUDAttribute.current.Destroy();
			
			if(_hitMask!=null)
				_hitMask.Destroy();
			
			EvilGui.instance().destroyGui("introStep");
			EvilGui.instance().destroyGui("IntroFadeIn");
			EvilGui.instance().destroyGui("IntroBig");
			
			if(DialogueView.current!=null)
			    ApplicationManager.Stop(DialogueView.current);
			
		}
		
		
		
		
		
		
		
	}


	public class InGameHUD_Container_Left : GUI3DContainer
	{
		protected IGUIScale9		_backGround;
		protected GenericLogicShip 	_playerShipLogic;
		protected EvilGuiPlayerStatus _playerStatus;
		protected AttributeLogic 	_playerHealth;
		protected float				_playerHealthMax;
		protected AttributeLogic 	_playerLifeNumber;
		protected AttributeLogic 	_playerBomb;
		protected float 			_playerBombMax;
		protected AttributeLogic 	_playerBombNumber;
		
		/// <summary>
		/// Clamping constants that are already in range just yields 288 and 36.
		/// </summary>
		public static float WIDTH = Mathf.Clamp(288, 100, 400);
		public static float HEIGHT = Mathf.Clamp(36, 32, 64);
		
		public InGameHUD_Container_Left ()
		{
		}
		
		
		/// <summary>
		/// Order matters: the ship must be fetched before InitPlayerPointers. The handlers are then
		/// called by hand with old equal to new, so the widget shows current values before any
		/// change event arrives.
		/// </summary>
		public void Initialize(){
			SetUp();
			
			_playerShipLogic = JaltatoRetroGame.current.logic.player.ship;
			
			_playerStatus = EvilGuiPlayerStatus.create("LGui.energy", 64, 32);		
			
			InitPlayerPointers();
			
			_playerStatus.setShipName(Localization.Self.Get(_playerShipLogic.shipDef.Info.FullName));
			_playerStatus.setSpecialName(Localization.Self.Get(_playerShipLogic.shipDef.Info.Special));
			hLifeValueChanged(_playerLifeNumber.floatValue,_playerLifeNumber.floatValue);
			hBombValueChanged(_playerBomb.floatValue,_playerBomb.floatValue);
			hBombNumberChanged(_playerBombNumber.floatValue,_playerBombNumber.floatValue);

		}
		
		
		protected void InitPlayerPointers() {
			
			// One null check guards all four subscriptions, so calling this twice doesn't add
			// duplicate handlers. Max health is parsed from the definition's value string, while
			// the bomb maximum comes from its max float value.
			if(_playerHealth == null){
				_playerHealth = _playerShipLogic.attributes.GetAttribute("Health");
				_playerHealthMax = float.Parse(_playerHealth.def.valueString);
				_playerHealth.OnValueChange += hHealthValueChanged;
				
				_playerLifeNumber = JaltatoRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber");
				_playerLifeNumber.OnValueChange += hLifeValueChanged;
				
				_playerBomb = _playerShipLogic.attributes.GetAttribute("BombCharge");
				_playerBombMax = _playerBomb. def.maxFloatValue;
				_playerBomb.OnValueChange += hBombValueChanged;
				
				_playerBombNumber = _playerShipLogic.attributes.GetAttribute("BombNumber");
				_playerBombNumber.OnValueChange += hBombNumberChanged;
				
			}
		}
		
		public void hHealthValueChanged(float oldValue, float currentValue) {
			// Health is shown as a fraction of the parsed maximum, e.g. 30 of 120 gives 0.25.
			float percentage = _playerHealth.floatValue / (float)_playerHealthMax;
			_playerStatus.setHealth(percentage);
	
			// Any drop in health counts as a hit. The level stat keeps the timeline time of the
			// first hit, with 0 meaning it is not yet set.
			if(oldValue > currentValue) {
				AttributeLogic originalfirstHitTime = JaltatoRetroStats.Self.GetLevelStat("PlayerFirstHitTime");
				
				if(originalfirstHitTime.floatValue == 0) {
					originalfirstHitTime.floatValue = JaltatoRetro.LevelLogic.current.timeLine.time;
				}
			}
		}
		
		public void hLifeValueChanged(float oldValue, float currentValue) {
			_playerStatus.setShipNum((int)currentValue);
		}

		public void hBombValueChanged(float oldValue, float currentValue) {
			
			if(_playerBomb != null) {
				
				// Bomb charge is shown as a fraction of the definition's maximum, e.g. 50 of 200
				// gives 0.25.
				float percentage = _playerBomb.floatValue / (float)_playerBombMax;
				_playerStatus.setPower(percentage);
			}
			
		}
		
		public void hBombNumberChanged(float oldValue, float currentValue) {
					Int32 bombNumber = (int)_playerBombNumber.floatValue;
			
			_playerStatus.setSpecialNum((int)bombNumber);
			
			if(oldValue < currentValue) {
			}
			
		}
		
		
		
		
		
		
		
		
		public void SetUp(){
			// The container is parented to the current GUI layer and its local transform reset, so
			// it renders at the layer's origin and scale.
			GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localPosition = Vector3.zero;
			GameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			GameObject.transform.localScale = Vector3.one;
			
		}
		
		/// <summary>
		/// Each handler that InitPlayerPointers attached is removed. The null checks cover a
		/// container destroyed before Initialize ran.
		/// </summary>
		public override void Destroy (){
			EvilGui.instance().destroyGui("LGui");
			
			if(_playerHealth!=null){
				_playerHealth.OnValueChange	-= hHealthValueChanged;
			}
			if(_playerLifeNumber!=null){
				_playerLifeNumber.OnValueChange	-= hLifeValueChanged;
			}
			if(_playerBomb!=null){
				_playerBomb.OnValueChange -= hBombValueChanged;
			}
			if(_playerBombNumber!=null){
				_playerBombNumber.OnValueChange	-= hBombNumberChanged;
			}
			
			
			base.Destroy ();
		}
		
	}

	public class InGameHUD_Container_Right : GUI3DContainer
	{
		
		protected AttributeLogic 	_playerPoints;
		protected AttributeLogic 	_globalPoints;
		protected AttributeLogic 	_pointsMultiplier;
		
		protected EvilGuiLabel _levelScore;
		protected EvilGuiLabel _scoreMul;
		protected EvilGuiLabel _scoreLabel;
		
		protected float _lastPoints = 0f;
		
		public InGameHUD_Container_Right ()
		{
		}
		
		public void Initialize(){
			
		    // Global points come from a match stat and the multiplier from a level stat. Level
		    // points are fetched later, on demand, by InitPlayerScorePointers.
		    _globalPoints = JaltatoRetroStats.Self.GetMatchStat("Points");
			_pointsMultiplier = JaltatoRetroStats.Self.GetLevelStat("PointsMultiplier");
			
			InitPlayerScorePointers();
			
		    int defx;
			int defxm;
			// Small screens halve the offsets: the labels start 60 pixels left of centre and the
			// multiplier's right edge sits 122 past that, versus 120 and 244 otherwise.
			if(JaltatoRetroView.IsSmallScreen()) {
				defx = Screen.width / 2 - 60;
				defxm = defx + 122;
			}
			else {			
				defx = Screen.width / 2 - 120;
				defxm = defx + 244;
			}
			
			int defy = 16;
			
			
		    _levelScore = EvilGuiLabel.create("LGui.score", levelScoreString, defx, defy + 4, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
			_levelScore.setSkin("LevelScoreText");
					
			// The initial text XM never equals a string Update builds ("X" plus a number, or
			// empty), so Update overwrites it on its first call.
			_scoreMul = EvilGuiLabel.create("LGui.scoremul", "XM", defxm, defy - 4, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
			_scoreMul.setSkin("ScoreMulText");
			
			_scoreLabel = EvilGuiLabel.create("LGui.scorelabel", globalScoreString, defx, defy + 2, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
			_scoreLabel.setSkin("ScoreLabel");
			
			if(JaltatoRetroView.IsSmallScreen()) {
				_levelScore.setFontSize(32);
			}
			
			
			
		}
		
	
		public void Update(){
			InitPlayerScorePointers();

			float currentPoints = _playerPoints.floatValue;
			
			// Labels are rebuilt when level points change, and the global score label is refreshed
			// inside the same branch.
			if(_lastPoints != currentPoints) {
				string newscorestring = levelScoreString;
				_levelScore.setText(newscorestring);
				_lastPoints = _playerPoints.floatValue;

				_scoreLabel.setText(globalScoreString);	
			}
			
			// The text is "X" plus the value, e.g. 3 gives X3, and is empty at zero or below.
			// Whenever the text changes, the level's max-multiplier stat is raised if it is
			// exceeded.
			string stringMul = _pointsMultiplier.floatValue > 0 ? "X" + _pointsMultiplier.floatValue : string.Empty;				
			if(_scoreMul.text != stringMul) {
				_scoreMul.setText(stringMul);

				AttributeLogic originalPointsMultiplierMax = JaltatoRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier");
				
				if(originalPointsMultiplierMax.floatValue < _pointsMultiplier.floatValue) {
                    originalPointsMultiplierMax.floatValue = _pointsMultiplier.floatValue;
                }
				
			}
			
			
			
		}
		
		protected string globalScoreString {
			get {
			    // Eight-digit zero-padded output: 1234 becomes "score 00001234".
			    return "score " + (string.Format("{0:00000000}", _globalPoints.floatValue));
			}
		}
		
		protected string levelScoreString {
			get {
			     return (string.Format("{0:00000000}", _playerPoints.floatValue));
			}
		}
		
		
		
		


	  	public override void Destroy()
        {
			base.Destroy ();


		}
		
		/// <summary>
		/// Update calls this every frame, but the level Points stat is looked up only while the
		/// field is still null.
		/// </summary>
		protected void InitPlayerScorePointers() {
			PlayerLogicShip _playerShipLogic = JaltatoRetroGame.current.logic.player.ship;
			
			if(_playerPoints == null){
			    _playerPoints = JaltatoRetroStats.Self.GetLevelStat("Points");
			}
		}

	}
	

}
