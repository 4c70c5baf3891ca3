/*
 * Builds the PC layout of the default menu. The layout is a framed main panel with a header title,
 * a logo, and a clipped inner panel holding a scroll panel with one button view per MenuButton.
 * Initialize creates the whole component tree, calls Update once on each new panel, and passes
 * itself to ApplicationManager.Run. Update forwards to every button view. Destroy removes the GUI
 * under the shared name and stops the process.
 */
using System.Collections.Generic;
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
	public class EvilGuiDefaultMenu_PC : EvilGuiDefaultMenu
	{		
		#region from IProcess
		
		public override void Initialize()
		{
			// The panel height works out to Screen.height - 218. At a height of 768, h is 550.
			int margin = 64;
			
			int beginningY = 202;
			int w = 440;
			int h = Screen.height - beginningY - margin + 64 - 16;
			
			mainPanel = EvilGuiPanel.create(_guiName + ".mainPanel",margin,beginningY, w, h);
			mainPanel.setSkin("PanelComplex");
			// The header sits 79 above the main panel's top edge, 32 in from the left, and is 34
			// narrower than the panel.
			EvilGuiPanel headerPanel = EvilGuiPanel.create(_guiName + ".mainPanelHeader",32,-79, w-34, 128,mainPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
			headerPanel.setSkin("PanelComplexHeader");
			title = EvilGuiLabel.create(_guiName + ".mainPanelTitle",Localization.Self.Get(titleString), 70,0, headerPanel, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
			title.setSkin("karnivore32");
			title.setColor(Color.black);
			
			EvilGuiImage logo = EvilGuiImage.create(_guiName + ".logo",((Texture)ResourcesManager.Self.LoadGUITexture("syderarcadelogo")),2,-180, 480,(120), mainPanel, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			
			EvilGuiPanel innerPanel = EvilGuiPanel.create(_guiName + ".innerPanel",22,22, w, h - 16 - 18, mainPanel);
			innerPanel.setSkin("Empty");
			// The clip area is the inner panel's own width and height, starting at its origin.
			innerPanel.setClipArea(0,0,innerPanel.w,innerPanel.h);
			EvilGuiPanel scrollPanel = EvilGuiPanel.create(_guiName + ".scrollPanel",0,(0), w, h - 16 - 18,innerPanel);
			scrollPanel.setSkin("Empty");
			// Button i is placed at y = i * 66 while each button is 72 tall, so neighbouring
			// buttons overlap by 6.
			int yMul = 66;
			
			viewButtonList = new List<EvilGuiDefaultMenuButton>();
			for(int i = 0; i < buttonList.Count; i++)
			{
				EvilGuiDefaultMenuButton button = EvilGuiDefaultMenuButton.Create(scrollPanel, buttonList[i], i, yMul);
				viewButtonList.Add(button);
				button.Refresh();
			}
			
			// The typing effect script is pointed at the title label it was added to.
			TextTypingFxNEWGUIScript script = title.gameObject.AddComponent<TextTypingFxNEWGUIScript>();
			script.tm = title;
			
			
			mainPanel.Update();
			logo.Update();
			innerPanel.Update();
			scrollPanel.Update();
			
			ApplicationManager.Run(this);
		}
		
		public override void Update()
		{
			
			foreach(EvilGuiDefaultMenuButton button in viewButtonList)
			{
				button.Update();
			}
		}
		
		public override void Destroy()
		{
			// The buttons also build their names with the "mainGUI" prefix, and destroyGui
			// receives that same name.
			EvilGui.instance().destroyGui(_guiName);
			ApplicationManager.StopFromDestroy(this);
		}
		#endregion	
	}	
}
