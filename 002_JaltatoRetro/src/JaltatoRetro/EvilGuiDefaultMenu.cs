/*
 * Base menu holding the button data, button views, title and panels, with empty IProcess hooks for
 * the platform subclass to fill. Create always builds the PC subclass. It sets buttonList and
 * titleString before calling Initialize, because the PC Initialize reads both of them.
 */
using System.Collections.Generic;
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
	public class EvilGuiDefaultMenu : IEvilGuiDefaultMenu, IProcess
	{
		public List<MenuButton> buttonList;
		public List<EvilGuiDefaultMenuButton> viewButtonList;
		public string titleString;
		public EvilGuiPanel mainPanel;
		public EvilGuiLabel title ;
		/// <summary>
		/// Prefix for every component name the menu and its buttons create; Destroy passes it to
		/// destroyGui.
		/// </summary>
		protected string _guiName = "mainGUI";

		public static IEvilGuiDefaultMenu Create(string titleString, List<MenuButton> buttonList)
		{
			EvilGuiDefaultMenu_PC gui = new EvilGuiDefaultMenu_PC();
			gui.buttonList = buttonList;
			gui.titleString = titleString;
			gui.Initialize();
			return gui;
		}
		
		#region from IProcess
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		public virtual void Initialize()
		{
		}
		
		public virtual void Update()
		{
		}
		public virtual void Destroy()
		{
			
		}
		#endregion
	}	
}
