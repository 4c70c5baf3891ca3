/**
* @file JaltatoRetroGame.cs
* @ingroup JaltatoRetro
*/
using UnityEngine;
using telvaTro.XMLScript;
using telvaTro.Processes;
using telvaTro.Services;
using System;

namespace JaltatoRetro
{
	/**
	* The main JaltatoRetro Class.
	* This class holds an instance of the logic system and an instance of the view system
	* 
	* Just like every other instance of a IProcess, this class have to have Update (fixedUpdate really), Initialize and Destroy methods. This methods are really called inside the current IProcess inside the process calls.
	* 
	*/
	public class JaltatoRetroGame : IProcess, IService
	{
		// temp in here for testing
		private const bool PRELOAD = true;
		private const bool prepre = true; //preload previews
		
		public static bool PRELOAD_DEFS = true;
		public static bool PRELOAD_PREFABS = true;
		public static bool PRELOAD_AUDIO = true;

		// end temp
		public static bool DEBUG = false;
		public static bool GODMODE = false;
		
		public static bool PRELOAD_TEXTURES = false;
		
		/// A flag to inform that the game is being destroyed
		public static bool destroying = false;
		/// Our Lord and Savior the static current instance.
		public static JaltatoRetroGame current;
		
		
		/// The logic instance.
		public JaltatoRetroLogic logic;
		/// The view instance.
		public JaltatoRetroView view;
		
		/// <summary>
		/// This flag always moves together with ApplicationManager.PAUSE_PROCESSES, since every
		/// pause and resume method sets both.
		/// </summary>
		public bool paused = false;
		
		/// A manager for camera filter effects and stuff.
		public CameraManager cameraManager;

		
		/// <summary>
		/// current is assigned before Initialize, so it already refers to this instance while the
		/// camera manager, logic and view are being constructed.
		/// </summary>
		public JaltatoRetroGame()
		{
			current = this;
			
			Initialize();
		}
		#region IProcess methods
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// The script manager is run and this object is registered as the "SR" service before
		/// CameraManager, JaltatoRetroLogic and JaltatoRetroView are created, in that order.
		/// </summary>
		public void Initialize()
		{
			ScriptManager.Locator.AddExternalLocator(new ScriptApplicationManagerLocator());
			ApplicationManager.Run(new ScriptManager("Assets/Resources/Alias.xml"));

			ApplicationManager.Services.Add("SR", this);
			
			cameraManager = new CameraManager();
			logic = new JaltatoRetroLogic(this);
			view = new JaltatoRetroView(this);
		}
		
		/// <summary>
		/// Tester calls this every frame. Logic is always updated before view within the same call.
		/// </summary>
		public void Update()
		{
			
			logic.Update();
			view.Update();
		}
		
		public void Destroy()
		{
			logic.Destroy();
			view.Destroy();
		}
		#endregion
		
		/// <summary>
		/// The string argument is ignored, and unlike Pause, no garbage collection is run.
		/// </summary>
		public void Pause2(string cacca)
		{
			paused =true;
			ApplicationManager.PAUSE_PROCESSES = true;
		}
		public void Resume2(string cacca)
		{
			paused =false;
			ApplicationManager.PAUSE_PROCESSES = false;
		}
		
		
		/// <summary>
		/// Garbage is collected only on the change from running to paused; calling Pause again
		/// while paused just sets the flags again.
		/// </summary>
		public void Pause()
		{
			if(paused == false) 
			{
				GC.Collect();
			}
			
			paused =true;
			ApplicationManager.PAUSE_PROCESSES = true;
		}
		public void Resume()
		{
			paused =false;
			ApplicationManager.PAUSE_PROCESSES = false;
		}
		
		public void Pause_Resume()
		{
			if(paused == true)
			{
				Resume();
			}
			else
			{
				Pause();
			}
		}
		
		
		
		/// <summary>
		/// Unloads unused Unity assets first, then runs a full collection.
		/// </summary>
		public void Garbaggia()
		{
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
		
	}	



	
}
