/*
 * Shows Steam leaderboards on a panel that rises from below the screen, then fetches entries and
 * draws them as rows. The board name, mode (global, user, friends) and range live in static fields
 * set by setLeaderboardParams, so they outlast any one instance. A "connecting" label doubles as
 * the busy marker: while it exists, mode and board switches are ignored, and it is cleared only
 * after the Steam callback fades it out. The title bar is built on the first result; later
 * switches only update its texts and replace the rows. Destroy sets exiting so pending callbacks
 * stop drawing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ManagedSteam.SteamTypes;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
	public class JaltatoRetroViewState_LeaderBoard : JaltatoRetroViewState
	{
		public bool leaderboardLoading = false;
				
		public EvilGuiPanel pnBg;
		public float _time = 0;
			
		public string _guiName = "LeaderBoardMain";
		
		/// <summary>
		/// These are static so a caller can set them through setLeaderboardParams before this state
		/// is created.
		/// </summary>
		public static string leaderBoardName;
		public static LeaderboardDataRequest leaderBoardRequestType;
		public static int fetchStart;
		public static int fetchEnd;
		
		public bool titleBarOut = false;
		public EvilGuiLabel lbtitle;
		public EvilGuiButton btnGlobal;
		
		public List<EvilGuiPanel> rows;
		
		public bool exiting = false;
		
		EvilGuiLabel connecting;
		
		public static void setLeaderboardParams(string name, LeaderboardDataRequest type, int from, int to)
		{
			leaderBoardName = name;
			leaderBoardRequestType = type;
			fetchStart = from;
			fetchEnd = to;	
		}
		
		public string getLeaderboardTitle()
		{
			string title = leaderBoardName;
			return title;
		}
		
		public string getActualMode()
		{
			switch(leaderBoardRequestType)
			{
			case LeaderboardDataRequest.Global:
				return "Global";
			case LeaderboardDataRequest.Friends:
				return "Friends";
			case LeaderboardDataRequest.User:
				return "You";
				default:
				return "Unknown";
			}
		}
		
		public JaltatoRetroViewState_LeaderBoard(JaltatoRetroView parentGameView):base(parentGameView)
		{
		}
		
		protected override void SetUpViewContainer ()
		{
			// A MainMenu container already in the scene is reused, and _viewContainer is left as
			// it is; a new one is loaded only when none is found.
			if(GameObject.Find("MainMenu(Clone)") == null)
			{
				_viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
			}
		}
		
		public override void Initialize ()
		{	
			JaltatoRetroAudio.Self.PlayMusic("08-So Is Man's Heart");
			
			AccessibilityManager.Self.Clear();
			
			base.Initialize ();
			
			// The first request starts only when the vertical slide-in returned by drawBackground
			// completes.
			drawBackground().setOnEasingComplete(delegate() {
				drawLeaderBoard();
			});
		}
		
		public Easing drawBackground()
		{
			int startposX = Screen.height;
			int finalwidth = 900;
			Easing panelInEasing;
			
			pnBg = EvilGuiPanel.create(_guiName + ".Background", 0, Screen.height, 128, Screen.height, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			pnBg.setSkin("PanelCredits");				
			
			// The width grows from 32 to 900 while y moves from Screen.height to 0, both over one
			// second, so the panel rises from below the screen as it widens.
			Easing.easeFloat(32, finalwidth, 1, EasingType.InOutCubic).onEasingProgressFloat += delegate(Easing es, float val){
				pnBg.w = Mathf.RoundToInt(val); 
			};
			
			panelInEasing = Easing.easeFloat(Screen.height, 0, 1, EasingType.InOutCubic);
			panelInEasing.onEasingProgressFloat += delegate(Easing es, float val) {
				pnBg.y = Mathf.RoundToInt(val); 
			};
			
			return panelInEasing;
		}
		
		public override void Update ()
		{
			_time += Time.deltaTime;
			
			// Input is ignored for the first half second after entering.
			if(_time > .5)
			{
				if(AccessibilityManager.currentKeyb.OnOk())
				{
					NextMode();
				}
				
				if(AccessibilityManager.currentKeyb.OnRight() && !leaderboardLoading)
				{
					OnRight();
				}
		
				if(AccessibilityManager.currentKeyb.OnLeft() && !leaderboardLoading)
				{
					OnLeft();
				}
			}
		}
		
		protected void NextMode()
		{
			// connecting is non-null while a request is pending or its label is still fading out,
			// so presses are dropped then. Every switch restarts the range at entries 0 to 10.
			if(connecting != null) return;
			setLeaderboardParams(leaderBoardName, getNextMode(), 0, 10);
			drawLeaderBoard();
		}
		
		protected void OnLeft()
		{
			if(connecting != null) return;
			setLeaderboardParams(getPrevLeaderboard(), leaderBoardRequestType, 0, 10);
			drawLeaderBoard();
		}

		protected void OnRight()
		{
			if(connecting != null) return;
			setLeaderboardParams(getNextLeaderboard(), leaderBoardRequestType, 0, 10);
			drawLeaderBoard();
		}
		
		
		public override void Destroy()
		{
			Debug.Log("DESTROY");
			exiting = true;
			// The slide-out waits 0.6 s, then moves x from -32 to -pnBg.w over 0.3 s, and only
			// then destroys the panel GUI, the connecting label and the rows; base.Destroy runs at
			// once, before this animation.
			Easing.easeFloat(32, pnBg.w, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val) {
				pnBg.x = - Mathf.RoundToInt(val); 
			}).setOnEasingComplete(delegate(){
				EvilGui.instance().destroyGui(_guiName);
				DestroyResponseGUI();
				DestryLeaderboardsRows();
			}).setDelay(0.6f);
			
			base.Destroy(); 
		}
		
		protected void DestroyResponseGUI()
		{
			EvilGui.instance().destroyGui(_guiName + "_connecting");
			Debug.Log("Destroy Connecting");
		}
		
		protected void DestryLeaderboardsRows()
		{
			EvilGui.instance().destroyGui(_guiName + "_row");
			Debug.Log("Destroy Leaderboard rows");
		}
		
		
		public void drawLeaderBoard()
		{
			if(exiting)
			{
				return;
			}
			
			// Only one request runs at a time: the label is created here, and the Steam query
			// starts after its 0.4 s fade-in, unless the state has begun exiting in the meantime.
			if(connecting == null)
			{
				connecting = EvilGuiLabel.create(_guiName + "_connecting.Connecting", Localization.Self.Get("Leaderboards_Connecting"), 0, 0, pnBg,
									EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
				connecting.setSkin("karnivore64MiddleOutline");
				connecting.setColor(new Color(1, 1, 1, 0));
				connecting.setFontSize(48);
				connecting.zorder += 100;
				
				connecting.appear(0.4f).setOnEasingComplete(delegate(){
					if(!exiting)
					{
						_drawLEaderboard();								
					}
				});
			}
						
		}
		
		public void _drawLEaderboard()
		{
			SteamLeaderboards.getGlobalLeaderboard(leaderBoardName, leaderBoardRequestType, fetchStart, fetchEnd,
				
				delegate(List<SteamLeaderboardEntry> results){
									
					// connecting becomes null only when this fade-out completes, which re-enables
					// mode and board switching.
					Easing ease = connecting.disappear(0.4f);
					if(ease != null)
					{
						ease.setOnEasingComplete(delegate(){
							EvilGui.instance().destroyGui(_guiName + "_connecting"); connecting = null;
						});
					}
					
					if(!exiting)
					{
						drawLeaderboardsRows(results);
					}
				});
		}
		
		
		public void drawLeaderboardsRows(List<SteamLeaderboardEntry> results)
		{
			// On the first result the mode button, the prev and next buttons and the title are
			// built, sliding in from 200 px above (the title from 600), and wired to the same
			// handlers the keyboard uses.
			if(!titleBarOut)
			{
				btnGlobal = EvilGuiButton.create(_guiName + ".globalButton", getActualMode(), 0, 48, 384, 98, pnBg,
				EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
							
				btnGlobal.setSkin("ButtonSelectShip");
				
				btnGlobal.moveFrom(0.4f, btnGlobal.x, btnGlobal.y - 200).setDelay(0.2f);
				
				EvilGuiButton prevButton = EvilGuiButton.create(_guiName + ".prevButton", Localization.Self.Get("Previous"), 0, 32, 280, 128, pnBg);
				prevButton.moveFrom(0.4f, prevButton.x, prevButton.y - 200);
				prevButton.setSkin("ButtonSimpleL");
				
				EvilGuiButton nextButton = EvilGuiButton.create(_guiName + ".nextButton", Localization.Self.Get("Next"), 0, 32, 280, 128, pnBg,
					EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
				nextButton.setSkin("ButtonSimpleR");
				nextButton.moveFrom(0.4f, nextButton.x, nextButton.y - 200);
				
							
				lbtitle = EvilGuiLabel.create(_guiName + ".title", getLeaderboardTitle(), 0, 8, pnBg,
					EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
	
				btnGlobal.registerDelegate( "onMouseUp", delegate(Vector3 arg, EvilGuiComponent cmp) {						
					NextMode();
				} );
					
				//Previous button
				prevButton.registerDelegate( "onMouseUp", 
					delegate(Vector3 arg, EvilGuiComponent cmp) {
						OnLeft();					
				});

				//Next button
				nextButton.registerDelegate( "onMouseUp", 
					delegate(Vector3 arg, EvilGuiComponent cmp) {
						OnRight();					
				});
				
				lbtitle.setSkin("MiddleTitle");
				lbtitle.moveFrom(0.4f, 0, lbtitle.y - 600);
					
				if(!exiting)
				{
					DrawAllRows(results);
				}
				
				titleBarOut = true;
			}
			else
			{
				Debug.Log("Leaderboard: " + getLeaderboardTitle());
				lbtitle.setText(getLeaderboardTitle());
				btnGlobal.labelScript.setText(getActualMode());
				// The old rows slide out first; their GUI is destroyed by name prefix and the new
				// rows are drawn only when the returned easing completes.
				DeleteAllRows().setOnEasingComplete(delegate() {
					EvilGui.instance().destroyGui(_guiName + "_row");
					if(!exiting)
					{
						DrawAllRows(results);
					}
				});
			}
		}
		
		public LeaderboardDataRequest getNextMode()
		{
			// Cycles Global, then User, then Friends, then Global again; any other value falls
			// back to Global.
			if(leaderBoardRequestType == LeaderboardDataRequest.Global)
			{
				return LeaderboardDataRequest.User;
			}
			
			if(leaderBoardRequestType == LeaderboardDataRequest.User)
			{
				return LeaderboardDataRequest.Friends;
			}
			
			if(leaderBoardRequestType == LeaderboardDataRequest.Friends)
			{
				return LeaderboardDataRequest.Global;
			}
			
			return LeaderboardDataRequest.Global;
		}
		
		public void DrawAllRows(List<SteamLeaderboardEntry> results)
		{
			int rowheight = 160;
			int rowwidth = Mathf.RoundToInt(pnBg.w * 0.9f); //inside the panel, 5% from both sides
			int posX = Mathf.RoundToInt(pnBg.w * 0.05f);
			int pos = 0;
			
			rows = new List<EvilGuiPanel>();
			
			foreach( SteamLeaderboardEntry entry in results)
			{		
				// drawRow takes its arguments by position, so rh = posX, rw = rowwidth and starty
				// = rowheight. If pnBg.w is 900, that gives rh 45 and rw 810, and row pos 2 sits
				// at y = 2 * (45 + 4) + 160 = 258.
				EvilGuiPanel row = drawRow(pnBg, entry, posX, rowwidth, pos, rowheight);
				row.appear(0.4f);
				// Each row fades in and rises from one screen height below, delayed 0.2 s per
				// index, so row 3 starts after 0.6 s.
				row.moveFrom(0.8f, row.x, row.y + Screen.height).setDelay(0.2f * pos);		
				rows.Add(row);	
				pos++;
			}
		}
		
		public Easing DeleteAllRows()
		{
			Easing ease = null;
			Debug.Log("rows to delete: " + rows.Count);
			// Reversing makes the bottom row leave first and gives the top row the largest delay,
			// 0.2 * (n - 1) s. The returned ease, the last one assigned, therefore finishes last.
			rows.Reverse();
			int pos2 = 0;
			foreach(EvilGuiPanel row in rows)
			{
				ease = row.moveTo(0.4f, row.x - Screen.width / 2 - 400, row.y).setDelay(0.2f * (pos2++));
			}	
			// The list is emptied, but the panels stay in the GUI until the caller destroys the
			// _row prefix.
			rows.Clear();
			
			// With no rows, a 0.1 s placeholder easing is returned so the caller's completion
			// callback still runs.
			if(ease == null)
			{
				ease = Easing.easeFloat(0, 1, 0.1f, EasingType.Linear);
			}
			
			return ease;
		}

		public EvilGuiPanel drawRow(EvilGuiComponent parent, SteamLeaderboardEntry res, int rh, int rw, int pos, int starty)
		{
			//Random id to make the component names unique
			string randomCode = UnityEngine.Random.Range(0, 1000000).ToString();
			
			// Every part's name starts with _guiName + "_row", the prefix passed to destroyGui
			// when rows are cleared.
			EvilGuiPanel panel = EvilGuiPanel.create(_guiName + "_row" + ".rowPanel" + randomCode, 0, ((pos)*(rh + 4)) + starty, rw, rh, parent,
				EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			  panel.setSkin("LeaderBoardRow");
            //Flag
			int offset = 64;
			// Textures are loaded by the lower-cased country code and ship name, and the retro
			// icon is added only for entries whose retro flag is set.
			EvilGuiImage flgpan = EvilGuiImage.create(_guiName + "_row" + ".FLG" + randomCode,
				(Resources.Load("Textures/Flags/16/" + res.country.ToLower(), typeof(Texture2D)) as Texture2D),
				48 + offset, 0, 16, 16, panel,
				EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
			
            //The ship sprite
			EvilGuiImage shippan = EvilGuiImage.create(_guiName + "_row" + ".SHP" + randomCode,
				(Resources.Load("Textures/micro_" + res.shipUsed.ToLower(), typeof(Texture2D)) as Texture2D),
				72 + offset, 0, 18, 18, panel,
				EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);

            //RETRO sprite

            if (res.retro)
            {
                EvilGuiImage retropan = EvilGuiImage.create(_guiName + "_row" + ".RET" + randomCode,
                (Resources.Load("Textures/Retro", typeof(Texture2D)) as Texture2D),
                98 + offset, 0, 18, 18, panel,
                EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
                
            }
            //position
            EvilGuiLabel lbr = EvilGuiLabel.create(_guiName + "_row" + ".LBR" + randomCode, res.position.ToString(), 740, -2, panel, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Right);
            //player name
            EvilGuiLabel lbn = EvilGuiLabel.create(_guiName + "_row" + ".LBN" + randomCode, res.playerName, 250, -2, panel, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
            //player score
            EvilGuiLabel lbp = EvilGuiLabel.create(_guiName + "_row" + ".LBP" + randomCode, res.playerScore.ToString("N0"), 60, -6, panel, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Right);
			// The score above is formatted with N0, so 1234567 shows as 1,234,567 under an English
			// culture, and its label is then scaled by 1.6.
			lbp.setFontScale(1.6f);
				
			return panel;
		}
		
		/// <summary>
		/// Gets the name of the next leaderboard on GameOptions
		/// </summary>
		/// <returns>
		/// The next leaderboard.
		/// </returns>
		public string getNextLeaderboard()
		{			
			// IndexOf gives -1 for a name not in the list, so the increment picks the first board,
			// and stepping past the end wraps to 0. With [A, B, C] and current C, 2 + 1 = 3 wraps
			// to 0, giving A.
			int i = GameOptions.Self.leaderboardsName.IndexOf(leaderBoardName);
			i++;
			if(i >= GameOptions.Self.leaderboardsName.Count)
			{
				i = 0;
			}
			if(i < 0)
			{
				i = GameOptions.Self.leaderboardsName.Count - 1;
			}
			
			return GameOptions.Self.leaderboardsName[i];
		}
		
		/// <summary>
		/// Gets the previous leaderboard on GameOptions
		/// </summary>
		/// <returns>
		/// The prev leaderboard.
		/// </returns>
		public string getPrevLeaderboard()
		{			
			// From the first board, 0 - 1 = -1 wraps to Count - 1, the last board; an unknown name
			// gives -2, which also goes to the last board.
			int i = GameOptions.Self.leaderboardsName.IndexOf(leaderBoardName);
			i--;
			if(i >= GameOptions.Self.leaderboardsName.Count)
			{
				i = 0;
			}
			if(i < 0)
			{
				i = GameOptions.Self.leaderboardsName.Count - 1;
			}
			
			return GameOptions.Self.leaderboardsName[i];
		}
	}
}
