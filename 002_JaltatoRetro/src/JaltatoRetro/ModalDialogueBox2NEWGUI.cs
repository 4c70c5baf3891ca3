/*
 * The same two-choice modal built with EvilGui: a 640x280 middle-aligned window holding a label
 * and two bottom-aligned buttons, each with a JaltatoButtonNEWGUIScript. Every component name
 * starts with "Modal.", so Destroy removes them all with destroyGui("Modal"). The window is
 * created off-screen with its renderers hidden. After a short delay it slides to x=0 and becomes
 * visible.
 */
using UnityEngine;
using telvaTro.GUI3D;
using System.Xml.Serialization;


namespace JaltatoRetro
{
	public class ModalDialogueBox2NEWGUI
	{
	
		public EvilGuiButton opt1Button;
		public EvilGuiButton opt2Button;
		public EvilGuiWindow window;
		public EvilGuiLabel text;


		public ModalDialogueBox2NEWGUI(string msg,string opt1,string opt2)
		{
			GUI3DGadget.InitializeScreen3D();
			// This starts the window off-screen to the left. On a 1024-wide screen xpos =
			// -(512+320) = -832.
			int xpos=-(Screen.width/2+320);
			window=EvilGuiWindow.create("Modal.modalWindow",string.Empty,xpos,0,640,280,true,null,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			window.setSkin("ModalWindow");

			text=EvilGuiLabel.create("Modal.modalText",msg,0,-80,window,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			text.setSkin("ModalWindowText");
			
			opt1Button=EvilGuiButton.create("Modal.modalBt1",opt1,32,32,200,128,window,
				EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Left);
			opt1Button.setSkin("ButtonSimple");
			opt1Button.gameObject.AddComponent<JaltatoButtonNEWGUIScript>().firstSelected=true;
			
			opt2Button=EvilGuiButton.create("Modal.modalBt2",opt2,32,32,200,128,window,
				EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Right);
			opt2Button.setSkin("ButtonSimple");
			opt2Button.gameObject.AddComponent<JaltatoButtonNEWGUIScript>();
			window.Update();
			


			EnableRenderers(false);
			
			// The 0-to-1 ease over 0.1 s serves only as a delay; its value is unused.
			Easing.easeFloat(0,1,.1f,EasingType.Linear).setOnEasingComplete(()=>{

				// Each progress tick rounds the eased value into window.x and re-enables the
				// renderers. The slide takes 0.5 s from xpos to 0.
				Easing.easeFloat(xpos,0,.5f,EasingType.InOutQuintic).setOnEasingProgressFloat((Easing es,float val)=>{
					
					if (window!=null)
					{
						window.x=Mathf.RoundToInt(val);
						EnableRenderers(true);
					}
				});
			});
		}

		protected void EnableRenderers(bool toggled)
		{
			
			window.panelScript.renderer.enabled=toggled;
			opt1Button.panelScript.renderer.enabled=toggled;
			opt1Button.labelScript.renderer.enabled=toggled;
			opt2Button.panelScript.renderer.enabled=toggled;
			opt2Button.labelScript.renderer.enabled=toggled;
			text.renderer.enabled=toggled;
		
		}
		public void Destroy()
		{
			EvilGui.instance().destroyGui("Modal");
		}
	}
}
