/*
 * Lists the campaigns named in the game config as menu buttons, each tagged with its campaign
 * name, plus a Back button. Picking one stores the name through SetLevelFolder, which level
 * selection later reads back with GetLevelFolder to find its level files. The logic is then asked
 * to go to a new game.
 */
using System.Collections.Generic;
using UnityEngine;
using telvaTro.GUI3D;
using JaltatoRetro;

namespace JaltatoRetro
{
    public class JaltatoRetroViewState_MainMenu_CampaignSelection : JaltatoRetroViewState
    {

        protected IEvilGuiDefaultMenu menu;

        protected List<GUI3DTextPrefab> _gameModesBT = new List<GUI3DTextPrefab>();

        private int frame=0;

        public JaltatoRetroViewState_MainMenu_CampaignSelection(JaltatoRetroView parentGameView) : base(parentGameView)
        {

        }

        protected override void SetUpViewContainer()
        {
			GameObject go=GameObject.Find("MainMenu(Clone)");
			// The shared MainMenu container is loaded only if no instantiated copy is already in
			// the scene.
			if(go==null)
            	_viewContainer=ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
        }

        public override void Initialize()
        {
			Screen.showCursor = true;

			Screen.lockCursor = false;
			
			ResourcesManager.Self.DestroyViewLevelPrefab();
			telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
			base.Initialize();

			
			List<MenuButton> buttons=new List<MenuButton>();
			
			foreach(string campaign in JaltatoRetroDef.Self.Config.GamesModes)
			{
				
				MenuButton  btn=MenuButton.create(Localization.Self.Get("GameMode_"+campaign),this.hClickOnGameMode,campaign);
				
				buttons.Add(btn);

			}			
			
buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"),this.hBackNEWGUI));
			
			menu=EvilGuiDefaultMenu.Create(Localization.Self.Get("Title_Select_Campaign"),buttons);

        }


        public override	void Destroy()
        {
			menu.Destroy();
            base.Destroy();

        }

		public void hBackNEWGUI(Vector3 coords,EvilGuiComponent cmp)
		{
			logic.Back();
		}
		
		public void hClickOnGameMode(Vector3 coords,EvilGuiComponent cmp)
		{
		
			// The level folder is set before the logic moves on, and the cast requires logic to be
			// the campaign selection state.
			JaltatoRetroDef.Self.SetLevelFolder(cmp.tagString);
			((JaltatoRetroLogicState_MainMenu_CampaignSelection)this.logic).GoToNewGame();

		}
		public override void Update()
		{
			base.Update ();
			frame++;
			// Only on the second Update is the ship selection transition GUI removed.
			if(frame==2)
			{
				EvilGui.instance().destroyGui("ShipSelectionTransition");
			}
			
		}
    }
}
