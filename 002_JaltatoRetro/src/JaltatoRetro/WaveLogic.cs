using System.Collections.Generic;
using telvaTro.Processes;

namespace JaltatoRetro
{
	/// <summary>
	/// Logic of one spawned wave: runs the wave definition's state script, owns the logic of its
	/// ships and the template parameters its formations read. The wave leaves the level once all
	/// its ship views are gone, or when its Duration runs out.
	/// </summary>
	public class WaveLogic : StateScriptableObjectLogic, IJaltatoRetroLogic, IProcess
	{
		public List<GenericLogicShip> shipLogics = new List<GenericLogicShip>();
		
		public WaveView view;
		
		/// <summary>
		/// Formation attribute values given when spawning ("attributeSpeed=3" sets Speed).
		/// </summary>
		public Dictionary<string, string> formationAttributesOverride = new Dictionary<string, string>();
		
		/// <summary>
		/// "key=value;" parameters of the current formation; TemplateParams is parsed from it on
		/// first read and again on ResetTemplateParamsByID only, so values set in between stay.
		/// </summary>
		public string myTemplateParams = string.Empty;
		
		protected Dictionary<string, string> _templateParams;
		protected int _destroyedShipViews = 0;
		protected float _lifeTime = 0f;
		protected bool _destroyed = false;
		
		public static WaveLogic CreateFromXML(string waveFileName)
		{
			WaveLogic logic = new WaveLogic();
			logic.Def = JaltatoRetroDef.Self.GetWaveDef(waveFileName);
			logic.Initialize();
			
			return logic;
		}
		
		public bool ignorePause { get { return false; } }
		
		public WaveDef waveDef { get { return (WaveDef)Def; } }
		
		public Dictionary<string, string> TemplateParams
		{
			get
			{
				if (_templateParams == null)
				{
					ResetTemplateParamsByID();
				}
				
				return _templateParams;
			}
		}
		
		/// <summary>
		/// Ships are created before the state script starts, so its START conditions can reach
		/// them.
		/// </summary>
		public override void Initialize()
		{
			CreateShips();
			
			base.Initialize();
			
			ApplicationManager.Run(this);
		}
		
		/// <summary>
		/// The ship quantity of the wave definition, or one per listed ship without a Qty.
		/// </summary>
		public int GetNumberOfShips()
		{
			ShipRefDef shipRef = waveDef.info.shipRef;
			
			if (shipRef.qty == null)
			{
				return shipRef.ships.Length;
			}
			
			return (int)UnityEngine.Mathf.Round(shipRef.qty.GetCurrentValue());
		}
		
		/// <summary>
		/// Listed ships are used in turn: with "A,B" and four ships the wave is A, B, A, B.
		/// </summary>
		protected void CreateShips()
		{
			string[] ships = waveDef.info.shipRef.ships;
			int numberOfShips = GetNumberOfShips();
			
			for (int i = 0; i < numberOfShips; i++)
			{
				GenericLogicShip shipLogic = GenericLogicShip.CreateFromFile<EnemyLogicShip>(ships[i % ships.Length].Trim());
				shipLogic.Parent = this;
				shipLogic.index = i;
				shipLogics.Add(shipLogic);
			}
		}
		
		public void ResetTemplateParamsByID()
		{
			_templateParams = CommonUtils.GetKeyValueFromCSV(myTemplateParams);
		}
		
		public override void Update()
		{
			base.Update();
			
			_lifeTime += UnityEngine.Time.deltaTime;
			
			float duration = 0f;
			float.TryParse(waveDef.duration, out duration);
			
			// With CheckLifetimeFromPlayerContact the time counts only once the player has seen
			// the wave.
			if (waveDef.durationCheckOnlyIfAlreadyViewed && (view == null || !view.viewedFromPlayer))
			{
				_lifeTime = 0f;
			}
			
			if (duration > 0 && _lifeTime > duration)
			{
				LeaveLevel();
			}
		}
		
		public override void Destroy()
		{
			if (_destroyed)
			{
				return;
			}
			_destroyed = true;
			
			base.Destroy();
			
			if (view != null)
			{
				ApplicationManager.Stop(view);
			}
		}
		
		public void OnShipViewDestroyed(GenericViewShip viewShip)
		{
			_destroyedShipViews++;
			
			if (_destroyedShipViews >= shipLogics.Count)
			{
				LeaveLevel();
			}
		}
		
		protected void LeaveLevel()
		{
			if (_destroyed)
			{
				return;
			}
			
			if (LevelLogic.current != null && LevelLogic.current.waves.Contains(this))
			{
				LevelLogic.current.DestroyWave(this);
			}
			else
			{
				ApplicationManager.Stop(this);
			}
		}
		
		public void Ping(string time)
		{
			foreach (GenericLogicShip ship in shipLogics)
			{
				ship.Ping(time);
			}
		}
		
		public void PingShip(string shipIndex, string time)
		{
			shipLogics[int.Parse(shipIndex)].Ping(time);
		}
		
		public void Target(string boolString, string targetName)
		{
			foreach (GenericLogicShip ship in shipLogics)
			{
				ship.Target(boolString, targetName);
			}
		}
		
		public void TargetShip(string shipIndex, string boolString, string targetName)
		{
			shipLogics[int.Parse(shipIndex)].Target(boolString, targetName);
		}
	}
}
