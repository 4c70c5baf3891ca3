/*
 * Builds the view for one MenuButton, a skinned button with a side image panel. It forwards the
 * attached JaltatoButtonNEWGUIScript's OnLeft and OnRight events to the MenuButton's onLeft and
 * onRight handlers. It wires mouse-up to the MenuButton's handler and mouse enter and exit to
 * swapping the side panel's skin. On creation, each button slides in from x = -400, staggered by
 * its index.
 */
using telvaTro.Processes;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class EvilGuiDefaultMenuButton
	{
		public EvilGuiComponent parent;
		public MenuButton buttonLogic;
		public int index;
		public int yMul;

		public EvilGuiButton button;
		protected EvilGuiPanel img;
		public JaltatoButtonNEWGUIScript btScript;
		private string _guiName = "mainGUI";
		
		/// <summary>
		/// Duration of the slide-in, in seconds.
		/// </summary>
		const float _timeForAnimIn = 0.3f;
		
		private float _originalX;
		private float _floatX;
		private GameObject _label;
		
		public static EvilGuiDefaultMenuButton Create(EvilGuiComponent parent, MenuButton buttonLogic, int index, int yMul)
		{
			EvilGuiDefaultMenuButton button = new EvilGuiDefaultMenuButton();
			button.parent = parent;
			button.buttonLogic = buttonLogic;
			button.index =index;
			button.yMul = yMul;
			
			button.Initialize();
			return button;
		}
		
		public void Initialize()
		{
			// For example, index 2 with yMul 66 is placed at y = 132.
			int yV = this.index * yMul;
			string realName = buttonLogic.title;
			// The component name uses the ID when one is set and the title otherwise, so an ID
			// keeps names distinct when titles repeat.
			if(buttonLogic.ID != string.Empty)
			{
				realName = buttonLogic.ID;
			}
			button = EvilGuiButton.create(_guiName + "." + realName,buttonLogic.title, 26,yV, parent.w - 72, 72,parent);
			button.setSkin("ButtonSimpleMenu");
			button.tagString = buttonLogic.tagString;
			
			// The panel's name is the button's name plus "panel"; the rollover handlers rebuild
			// that name from cmp.name to find it.
			img = EvilGuiPanel.create(_guiName + "." + realName + "panel", -40, 0, 64, 72, button, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
			
			img.setSkin("PanelButtonSideMenu");
			
			
			
			btScript = button.gameObject.AddComponent<JaltatoButtonNEWGUIScript>();
			
			// Only the button at y = 0, index 0 when yMul is non-zero, is marked firstSelected.
			if(yV == 0)
			{
				btScript.firstSelected = true ;
			}
			
			// The script events are subscribed only when the MenuButton has the matching handler.
			if(buttonLogic.onLeft != null)
			{
				btScript.OnLeft += new JaltatoButtonNEWGUIScript.JaltatoRetroGUIEvent(hLeft);
			}
			if(buttonLogic.onRight != null)
			{
				btScript.OnRight += new JaltatoButtonNEWGUIScript.JaltatoRetroGUIEvent(hRight);
			}
			
			button.registerDelegate("onMouseUp", buttonLogic.onMouseUp);
			button.registerDelegate("onMouseEnter", new EvilGuiComponent.EvilGuiEvent(hButtonRollover));
			button.registerDelegate("onMouseExit", new EvilGuiComponent.EvilGuiEvent(hButtonRollout));
			
			
			//animate in
			Easing.easeFloat(-400f, button.x, _timeForAnimIn, EasingType.OutCubic).setDelay(0.15f*index).onEasingProgressFloat += delegate(Easing es,float val){
				// Eased values are rounded because button.x takes whole pixels.
				button.x = Mathf.RoundToInt(val);
			};
			// The easing was started with the laid-out x, 26, as its end value, so setting -400
			// afterwards only moves the start. The slide then runs 0.3 s with OutCubic after a
			// delay of 0.15 s per index, so index 2 starts moving 0.3 s in.
			button.x = -400;

			_label = button.labelScript.gameObject;
		}
		
		protected bool _selected ;
		
		/// <summary>
		/// Passes Vector3.zero as coordinates, together with the button component, to the
		/// MenuButton's handler.
		/// </summary>
		public void hLeft()
		{
			if(buttonLogic.onLeft != null)
			{
				buttonLogic.onLeft(Vector3.zero, button);
			}
		}
		
		public void hRight()
		{
			if(buttonLogic.onRight != null)
			{
				buttonLogic.onRight(Vector3.zero, button);
			}
		}

		public void Refresh()
		{
			button. Update();
			img.Update();
		}
		
		#region buttonHandlers
		public void hButtonRollover(Vector3 coords, EvilGuiComponent cmp)
		{
			// Highlights this button's side panel and asks AccessibilityManager to deselect every
			// element but this button's script.
			EvilGui.instance().getComponent<EvilGuiComponent>(cmp.name + "panel").setSkin("PanelButtonSideMenu_selected");
			_selected = true;
			
			AccessibilityManager.Self.DeselectAllElementsExcept(this.btScript);
			Refresh();
		}
		
		/// <summary>
		/// Restores the plain side panel skin and clears the selection flag.
		/// </summary>
		public void hButtonRollout(Vector3 coords, EvilGuiComponent cmp)
		{
			EvilGui.instance().getComponent<EvilGuiComponent>(cmp.name + "panel").setSkin("PanelButtonSideMenu");
			_selected = false;
			Refresh();
		}
		#endregion
		public void Update()
		{
		}
	}
}
