/*
 * Registers keyboard and joystick bindings for movement, fire, bomb, flip and back with the input
 * profile manager, then loads the saved control profile and serves those controls through
 * IJaltatoInputManager. The constructor adds the object both as a service and as a process, so its
 * Update runs every tick. Each Update raises OnChangeDirection on the frame Flip goes down and
 * OnChangeGraphicsStyle on the frame V goes down. MoveVector, FireButtonPressed and
 * BombButtonPressed are not polled here; they are read on demand by callers. Destroy removes the
 * service registration before the base teardown.
 */
using UnityEngine;
using telvaTro.Processes;
using telvaTro.Services;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class JaltatoInputManager_PC : Process, IJaltatoInputManager, IService
	{		
		protected int _doubleTapKey;
		protected float _doubleTapCount;
		
		public InputProfileManager evilInputManager;
		
		/// <summary>
		/// The default keys and joystick buttons are registered before the profile named in
		/// GameOptions is loaded.
		/// </summary>
		public JaltatoInputManager_PC() : base()
		{
			ApplicationManager.Services.Add<IJaltatoInputManager>(this);
			
			ApplicationManager.Processes.Add(this);
			
			evilInputManager = InputProfileManager.Self;
			
			evilInputManager.registerBinding(InputEntry.creatAxis("Vertical",JoyAxis.Joy1Axis2,KeyCode.UpArrow,KeyCode.DownArrow, true));
			evilInputManager.registerBinding(InputEntry.creatAxis("Horizontal",JoyAxis.Joy1Axis1,KeyCode.RightArrow,KeyCode.LeftArrow, false));
			
			evilInputManager.registerBinding(InputEntry.createButton("Fire",KeyCode.X,KeyCode.Joystick1Button16));
			evilInputManager.registerBinding(InputEntry.createButton("Bomb",KeyCode.Z,KeyCode.Joystick1Button17));
			
			evilInputManager.registerBinding(InputEntry.createButton("Flip",KeyCode.Space,KeyCode.Joystick1Button14));
			evilInputManager.registerBinding(InputEntry.createButton("Back",KeyCode.Escape,KeyCode.Joystick1Button10));
			
			evilInputManager.loadProfile(GameOptions.Self.controls_ProfileName);
			// Escape is also the keyboard key bound to Back above, and it is passed to
			// addDeniedKey only after the profile is loaded.
			evilInputManager.addDeniedKey(KeyCode.Escape);
		}
		
		public override void Initialize()
		{
			base.Initialize();
		}
		
		public InputProfileManager getProfileManager()
		{
			return evilInputManager;
		}
		
		public override void Update()
		{
			base.Update();
			
			UpdateDoubleTap();
			UpdateGraphicsStyle();
		}
		
		public override void Destroy()
		{
			ApplicationManager.Services.Remove(this);
			
			base.Destroy();
		}
		
		#region IJaltatoInputManager
		/// <summary>
		/// The Vertical axis goes into x and the Horizontal axis into y, and z is always 0, so
		/// callers must read the components in that order.
		/// </summary>
		public Vector3 MoveVector
		{
			get
			{
				return new Vector3(evilInputManager.getAxis("Vertical"),evilInputManager.getAxis("Horizontal"),0);
			}
		}
		
		/// <summary>
		/// Fire uses getButton and so reports true on every frame the button is held, while Bomb
		/// uses getButtonDown.
		/// </summary>
		public bool FireButtonPressed
		{
			get
			{
				return evilInputManager.getButton("Fire");
			}
		}
		
		/// <summary>
		/// While a level is running and its timeline reads below 2, presses are ignored; at 1.5 a
		/// press returns false. With no current level, only the button-down state counts.
		/// </summary>
		public bool BombButtonPressed
		{
			get
			{
				if(LevelLogic.current != null && LevelLogic.current.timeLine.time < 2f)
				{
					return false;
				}
				return evilInputManager.getButtonDown("Bomb");
			}
		}
		
		public event IJaltatoInputManagerEvent OnChangeDirection;
		public event IJaltatoInputManagerEvent OnChangeGraphicsStyle;
		public event IJaltatoInputManagerEvent OnTap;
		public event IJaltatoInputManagerEventScalar OnSwipe;
		#endregion
		
		#region Input
		
		/// <summary>
		/// Raises OnChangeDirection once, on the frame Flip goes down. The null check means no
		/// subscriber is required.
		/// </summary>
		protected void UpdateDoubleTap()
		{
			if(evilInputManager.getButtonDown("Flip"))
			{
				if(OnChangeDirection != null) OnChangeDirection();
			}
		}
		
		/// <summary>
		/// V is read straight from Unity's Input rather than through the profile manager, so it is
		/// not part of any loaded profile.
		/// </summary>
		protected void UpdateGraphicsStyle()
		{
			if(Input.GetKeyDown(KeyCode.V))
			{
				if(OnChangeGraphicsStyle != null) OnChangeGraphicsStyle();
			}
		}

		#endregion
	}
}
