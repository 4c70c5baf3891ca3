/*
 * Shows the levels of the current campaign folder as a menu. When a level is picked, it also shows
 * a detail panel with the level's thumbnail, localized title and description, and either a Play or
 * a Locked button. Initialize loads every level text asset under Defs/Levels/<folder> and
 * registers each with JaltatoRetroDef. It then builds one menu button per level, tagged with the
 * level's short name, plus a Back button. Clicking a level button passes that tag to SetLevelGUI,
 * which rebuilds the levelGUI panel group, and the Play button carries the same tag on to
 * hClickOkPlay, which stores it as the chosen level and moves the logic to ship selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using JaltatoRetro;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class JaltatoRetroViewState_LevelSelection : JaltatoRetroViewState
	{
		protected IEvilGuiDefaultMenu menu;
		
		protected EvilGuiImage levelImg;
		
		/// <summary>
		/// Counts Update calls since construction and is never reset, so the transition cleanup in
		/// Update runs only once.
		/// </summary>
		private int frame=0;
		
		public JaltatoRetroViewState_LevelSelection(JaltatoRetroView parentGameView) : base(parentGameView)
		{
			
		}

		
		
		protected override void SetUpViewContainer()
		{
			// Unity names instantiated prefab copies with a (Clone) suffix, so the shared MainMenu
			// container is loaded only when no copy is already in the scene.
			if(GameObject.Find("MainMenu(Clone)")==null)			
				_viewContainer=ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
		}
		
		protected override void UnSetViewContainer()
		{
		}

		public override void Initialize()
		{
			// Level prefab and accessibility entries from the previous state are cleared before
			// the base setup runs.
			ResourcesManager.Self.DestroyViewLevelPrefab();
			AccessibilityManager.Self.Clear();
			base.Initialize();
			
			string lvlFolder=JaltatoRetroDef.Self.GetLevelFolder();
			
			// Set Used Levels
			UnityEngine.Object[] levelFiles = Resources.LoadAll("Defs/Levels/"+lvlFolder, typeof(TextAsset));
			// First pass registers every level of the folder with JaltatoRetroDef before any title
			// or definition is looked up from it.
			for (int i=0;i<levelFiles.Length;++i)
			{
			
				TextAsset asset= levelFiles[i] as TextAsset;
				
				string shortName=asset.name;
				
				
				JaltatoRetroDef.Self.AddLevelNameOfFolder(lvlFolder,shortName);
				
			}
			
			
			List<MenuButton> buttons=new List<MenuButton>();
			
			// Second pass: each button is tagged with the level's short name, which hClickOnThumb
			// reads back from cmp.tagString.
			for (int i=0;i<levelFiles.Length;++i)
			{
			
				TextAsset asset= levelFiles[i] as TextAsset;
				
				string shortName=asset.name;
				
				
				// The title key is taken from the level's own text and then localized for display.
				string titleKey=JaltatoRetroDef.Self.GetLevelTitle(asset.text,shortName);
				string title=Localization.Self.Get(titleKey);
				
				MenuButton btn=MenuButton.create(title,hClickOnThumb,shortName);
				buttons.Add(btn);
			}
			
			// Back is appended last, so it always sits below all level buttons.
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"),hBackNEWGUI));
			
			string campaignName=JaltatoRetroDef.Self.GetLevelFolder();
			
			menu=EvilGuiDefaultMenu.Create(Localization.Self.Get("GameMode_"+campaignName),buttons);
			
			
			// An empty name makes SetLevelGUI return at once, so no detail panel shows until a
			// level is clicked.
			SetLevelGUI(string.Empty);
		}
		
		public override void Update()
		{
			base.Update();
			
			
			++frame;
			// The counter reaches 2 on the second Update after construction, so the ship selection
			// transition GUI is removed exactly once.
			if(frame==2)
			{
				EvilGui.instance().destroyGui("ShipSelectionTransition");
				
			}
			
		}
		
		public override void Destroy ()
		{
			menu.Destroy();
			// Every panel, label and button built in SetLevelGUI is named under the levelGUI
			// prefix passed here.
			EvilGui.instance().destroyGui("levelGUI");
			
			base.Destroy ();
		}
		
		
		
		//  <<< Button events
		
		public void hClickOnThumb(Vector3 coord, EvilGuiComponent cmp)
		{
			SetLevelGUI(cmp.tagString);
		}
		
		
		
		
		
		public void hBackNEWGUI(Vector3 coords, EvilGuiComponent cmp)
		{
			logic.Back();
		}
		
		
		//  Button events >>>
		
		protected void SetLevelGUI(string levelName)
		{
			if(levelName==string.Empty)
				return;
			
			
			// Each click rebuilds the whole group, so the previous level's group is removed first
			// and no duplicate names remain.
			EvilGui.instance().destroyGui("levelGUI");// Destroy pre-existing Evilgui
			
			
			// Get The dimensions
			
			int guiWidth=514;
			
			int guiHeight=210;
			
			// Example on a 1920x1080 screen: x = 1920-514-50 = 1356 and y = 1080-218-100+96 = 858.
			// The outer panel is then placed 12 pixels up and to the left, at (1344, 846).
			int clientXOffset=UnityEngine.Screen.width-guiWidth-50;
			
			int clientYOffset=UnityEngine.Screen.height-218-100+96;
			
			EvilGuiPanel levelGui=EvilGuiPanel.create("levelGUI.dxInnerPanel",guiWidth,guiHeight-1,clientXOffset-12,clientYOffset-12);
			levelGui.setSkin("Empty");
			// The clip area matches the panel's own 514 by 209 size. The 1920x1200 thumbnail
			// created below is centered in that area.
			levelGui.setClipArea(0,0,levelGui.w,levelGui.h);
			
			string thumbName=JaltatoRetroDef.Self.GetLevelFolder()+"/"+levelName;
			Texture2D levelImage=ResourcesManager.Self.LoadTexture("Textures/LevelThumbs/"+thumbName);
			
			// Level image
			levelImg=EvilGuiImage.create("levelGUI.levelImg",levelImage,0,0,1920,1200,levelGui,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
			
			// Black background with title and description
			EvilGuiPanel frame=EvilGuiPanel.create("levelGUI.frame",guiWidth-5,guiHeight-6,clientXOffset,clientYOffset);
			// The frame is at image zorder +5 and the dark text panel at +1, so both sit above the
			// thumbnail and the frame sits on top.
			frame.setSkin("PanelMiniFrame");frame.zorder=levelImg.zorder+5;
			
			EvilGuiPanel panelDark=EvilGuiPanel.create("levelGUI.panelDark",32,88,levelGui.w-32*2,148,levelGui,EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Left);
			panelDark.setSkin("PanelDark");panelDark.zorder=levelImg.zorder+1;
			
			EvilGuiLabel description=EvilGuiLabel.create("levelGUI.levelDesc",
        	                                             Localization.Self.Get(JaltatoRetroDef.Self.GetLevelDef(levelName).Description),
														 16,54,
														 panelDark);
			description.setSkin("geo24");
			
			string titleString=Localization.Self.Get(JaltatoRetroDef.Self.GetLevelDef(levelName).Title);
			EvilGuiLabel title=EvilGuiLabel.create("levelGUI.levelTitle",
        	                                       titleString,
			                                       16,16,
			                                       panelDark);
			title.setSkin("karnivore28");
			
			
			// A locked level gets a button with no mouse delegate, so only unlocked levels can
			// reach hClickOkPlay.
			if(!JaltatoRetroStats.Self.IsLocked(levelName))
			{
				// Play button
				EvilGuiButton btn=EvilGuiButton.create("levelGUI.playButton",Localization.Self.Get("Play"),32,32,levelGui.w-32*2,48,levelGui,EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Left);
				btn.setSkin("ButtonDark");btn.tagString=levelName;
				btn.registerDelegate("onMouseUp",hClickOkPlay);
				
				
				
				JaltatoButtonNEWGUIScript btnScript=btn.gameObject.AddComponent<JaltatoButtonNEWGUIScript>();
				btnScript.firstSelected=true;
				
			}
			else
			{
				// Lock button
				EvilGuiButton btn=EvilGuiButton.create("levelGUI.lockButton",Localization.Self.Get("Locked"),32,32,levelGui.w-32*2,48,levelGui,EvilGuiComponent.Align.Bottom,EvilGuiComponent.Align.Left);
				btn.setSkin("ButtonDark");btn.tagString=levelName;
			}
		}
		
		
		
		public void hClickOkPlay(Vector3 coord, EvilGuiComponent cmp)
		{
			string levelName=cmp.tagString;
			
			// The chosen level is stored in a static field on the game logic state before
			// switching to ship selection.
			JaltatoRetroLogicState_Game.LEVELNAME=levelName;
			
			// The state comes from the game's state manager rather than this view's logic field.
			// It must be a JaltatoRetroLogicState, or the cast throws.
			JaltatoRetroLogicState state2=(JaltatoRetroLogicState)JaltatoRetroGame.current.logic.StateManager.Current;
			state2.Change(new JaltatoRetroLogicState_ShipSelection(state2.parentGamelogic));
		}
	}
}
