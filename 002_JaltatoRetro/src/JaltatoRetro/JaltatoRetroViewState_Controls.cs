using UnityEngine;
using JaltatoRetro;
using System.Collections.Generic;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	/// <summary>
	/// Jaltato retro view state_ controls.
	/// </summary>
	public class JaltatoRetroViewState_Controls : JaltatoRetroViewState
	{

		private IEvilGuiDefaultMenu menu;

		public JaltatoRetroViewState_Controls (JaltatoRetroView parentGameView) : base (parentGameView)
		{
		}
		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public override void Initialize ()
		{
			// Accessibility entries are cleared before the base setup so the menu starts from an
			// empty list.
			AccessibilityManager.Self.Clear ();
			base.Initialize ();
			
			List<MenuButton> items = new List<MenuButton> ();
			items.Add (MenuButton.create (Localization.Self.Get ("Menu_Controls_Keyboard"), hConfigureKeyboard));
			items.Add (MenuButton.create (Localization.Self.Get ("Menu_Controls_Controller"), hConfigureController));
			items.Add (MenuButton.create (Localization.Self.Get ("Menu_Back"), hBackNEWGUI));
			
			menu = EvilGuiDefaultMenu.Create (Localization.Self.Get ("Menu_Controls"), items);
		}
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public override void Destroy ()
		{
			// Base Destroy releases the view container and GUI layer.
			menu.Destroy ();
			base.Destroy ();
		}
		/// <summary>
		/// Hs the configure keyboard.
		/// </summary>
		public void hConfigureKeyboard (Vector3 coords, EvilGuiComponent cmp)
		{
			AccessibilityManager.Self.Clear ();
			// Cleared before the state change so the next screen starts with an empty
			// accessibility list.
			logic.Change (new JaltatoRetroLogicState_Controls_Define (JaltatoRetroGame.current.logic));
		}
		/// <summary>
		/// Hs the configure controller.
		/// </summary>
		public void hConfigureController (Vector3 coords, EvilGuiComponent cmp)
		{
			AccessibilityManager.Self.Clear ();
			logic.Change (new JaltatoRetroLogicState_Controls_DefineController (JaltatoRetroGame.current.logic));
		}
		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			base.Update ();
			// Back input or Escape returns to the main menu.
			if (InputProfileManager.Self.getButtonDown ("Back") || Input.GetKeyDown (KeyCode.Escape)) {
				back ();
			}
		}
		/// <summary>
		/// Returns to the main menu.
		/// </summary>
		public void back ()
		{
			logic.Change (new JaltatoRetroLogicState_MainMenu (JaltatoRetroGame.current.logic));
		}
		/// <summary>
		/// hBacks the NE wGUI.
		/// </summary>
		public void hBackNEWGUI (Vector3 coords, EvilGuiComponent cmp)
		{
			back ();
		}
	}
}
