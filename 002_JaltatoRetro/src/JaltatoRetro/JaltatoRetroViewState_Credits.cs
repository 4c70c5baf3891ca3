/*
 * Shows scrolling credits. A background panel grows and slides up, and an empty scroller panel
 * holds labels and images stacked by addSection and addImage. Both methods place their item at the
 * shared ypos cursor and then move it down. Initialize starts the cursor at Screen.height so the
 * content begins below the screen, then loops an easing that raises the scroller by the final ypos
 * over 150 seconds. Update accepts OK, Back or Escape after one second and returns to the main
 * menu. Destroy slides both panels apart and only afterwards removes the "Credits" group and calls
 * the base Destroy.
 */
using System;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
    public class JaltatoRetroViewState_Credits : JaltatoRetroViewState
    {
        protected float _time;
        
        /// <summary>
        /// Extra gap added after a section title, on top of the title label's height.
        /// </summary>
        protected int titleSpacing = 110;
        /// <summary>
        /// Gap added after each text block and after each image.
        /// </summary>
        protected int sectionSpacing = 48;
        
        /// <summary>
        /// Layout cursor in scroller coordinates. After Initialize it equals Screen.height plus the
        /// height of all content, and that same value is the scroll distance.
        /// </summary>
        protected int ypos;
        
        protected EvilGuiPanel pnBase;
        
        private EvilGuiPanel pnBg;
        private int pnWidth;
        
        public JaltatoRetroViewState_Credits(JaltatoRetroView parentGameView)
            :base (parentGameView)
        {
        }
        
        public override void Initialize()
        {
            base.Initialize();
            
            JaltatoRetroAudio.Self.PlayMusic("Everything is just for a while");
            
            ypos = Screen.height;
            // Final background width, also reused by the slide-out in Destroy.
            pnWidth = 900;

            pnBg = EvilGuiPanel.create("Credits.Background", 0, Screen.height, 128, Screen.height, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
            pnBg.setSkin("PanelCredits");
            
            // Width eases from 32 to 900 while the y position eases from Screen.height to 0, both
            // over one second.
            Easing.easeFloat(32, pnWidth, 1, EasingType.InOutCubic).onEasingProgressFloat +=
            	delegate(Easing es, float val)
                {
                    pnBg.w = Mathf.RoundToInt(val);
                };
        	
          Easing.easeFloat(Screen.height, 0, 1, EasingType.InOutCubic).onEasingProgressFloat +=
              delegate(Easing es, float val)
              {
                pnBg.y = Mathf.RoundToInt(val);
              };
            
            pnBase = EvilGuiPanel.create("Credits.Scoller", 0, 0, Screen.width, Screen.height);
            pnBase.setSkin("Empty");
            // Placed two above the background so the scrolling items draw over it.
            pnBase.zorder = pnBg.zorder + 2;
            
            AccessibilityManager.Self.Clear();

            // Items stack in call order, since every call reads and then advances ypos; reordering
            // these calls reorders the scroll.
            addImage("jaltatoLogo", ResourcesManager.Self.LoadGUITexture("syderarcadelogo"), 512, 128);
            // An empty title adds only text lines.
            addSection(string.Empty, "a game by");
            
            addImage("logo", ResourcesManager.Self.LoadGUITexture("EvilLogoAlpha"), 130, 150);
            
            addSection("EVIL CREW", 
                "Paolo 'Rook' Bianchi: game design, 3D graphics and feature creep" +
                "\nSergio 'Kite' Rinaldi: coding, bugging and debugging" +
                "\nEnrico 'Pulse' Galli: coding, shaders, pizza & music" +
                "\nTommaso 'Vex' Ferri: coding, planning, cooking" +
                "\nDario Conti: 2D artwork" +
                "\nElena 'Mira' Rossi: copywriting, pragmatism & chocolate" +
                "\nGiorgio 'Byte' Lombardi: website, beer");
            
            addSection("SPECIAL THANKS",
                "Mojang AB for the small cameo" +
                "\ndsign.it" +
                "\nindievault.it"
                );
            
            addSection("ADDITIONAL MUSIC", "Credits music composed by 'Nine Echoes' - www.nineechoes.example" +
                "\nMain Menu music composed by Pietro 'Nox' Villa, arranged by Pulse" +
                "\nEnding music by Ruggero 'Echo' Greco");
            
            addSection("BETA TESTERS",
                "Alberto 'Nova' Amato" +
                "\nQwe" + 
                "\nBruno 'Flux' Barone" + 
                "\nCarlo 'R22' Bellini" + 
                "\nRenzo Cattaneo" +
                "\nOttavio Colombo" +
                "\nGianni 'Nocciola' De Santis" +
                "\nOreste 'Skyrunner' Donati" +
                "\nLorenzo Esposito" +
                "\nRemy Fabbri" +
                "\nMatteo Fabbri" +
                "\nVittorio 'Grindomatic' Bianchi" +
                "\nDario Conti" +
                "\nSimone 'Dailoooo' Gentile" +
                "\nNicolo Guerra" +
                "\nAurelio 'GlYph' Leone" +
                "\nUgo Longo" +
                "\nJeremy Holt" +
                "\nEyvindur" +
                "\nIgnazio 'Corvin' Mancini" +
                "\nFausto 'Hatewill' Marini" +
                "\nSandro 'Gamba' Martini" +
                "\nZibeko" +
                "\nLeopoldo" +
                "\nRaffaele 'Solstice' Moretti" +
                "\nPatrick Whitfield" +
                "\nIvano 'Denbox' Pellegrini" +
                "\nEmilio 'Beetle' Rizzo" +
                "\nArturo 'Balor' Sartori" +
                "\nHenrik 'Bim Bam' Thorvaldsen" +
                "\nErnesto 'Tinywill' Testa" +
                "\nGino 'Drummo' Valentini" +
                "\nElia 'EliZ' Vitale" +
                "\nRodrigo 'Perla' Zanetti" +
                "\nIdris 'Virgil 77' Kola"
            );
            
            addSection("HONORABLE FRIENDS", 
                "Owen 'zetazuzu' Barrow" +
                "\nUmberto 'Cr0W' Farina" +
                "\nOscar Neri" +
                "\nWalter Orlando");
            
            // An empty text adds only the title and no sectionSpacing, because that gap follows
            // text blocks only.
            addSection("made with", string.Empty);
            addImage("unity", ResourcesManager.Self.LoadGUITexture("UnityLogo"), 256, 99);
            addImage("blender", ResourcesManager.Self.LoadGUITexture("BlenderLogo"), 256, 74);
            
            // The scroller moves from y 0 to −ypos, so the last item reaches the top edge as the
            // loop restarts. Speed depends on length: 6000 px of travel runs at 40 px/s.
            Easing.easeFloat(0, ypos, 150, EasingType.Linear).setOnEasingProgressFloat(
            delegate(Easing es, float val)
            {
              pnBase.y = -Mathf.CeilToInt(val);
            }
						).loopMe(EasingLoopType.Loop);
        }
        
        /// <summary>
        /// A title becomes one label followed by a gap of its height + 110. Each text line becomes
        /// one label 38 px below the previous, followed by 48. A 40 px title with three lines uses
        /// 40 + 110 + 3 × 38 + 48 = 312 px. Label names are built from the title, so each section
        /// title gives its own set of names.
        /// </summary>
        public void addSection(string title, string text)
        {
            if (title != string.Empty)
            {
                EvilGuiLabel subtitle = EvilGuiLabel.create("Credits.Title_" + title,
                    title, 
                    0,
                    ypos,
                    pnBase,
                    EvilGuiComponent.Align.Top,
                    EvilGuiComponent.Align.Middle);
                
                subtitle.setSkin("CreditsTitle");
                ypos += subtitle.h+titleSpacing;
                
            }
            
            if (text != string.Empty)
            {
                int count = 0;
                
                // One label per line. An empty line still advances the cursor by 38.
                foreach (string str in text.Split ('\n'))
                {
                    EvilGuiLabel textt = EvilGuiLabel.create("Credits.Text_" + title + (count++), 
                        str, 
                        0,
                        ypos,
                        pnBase,
                        EvilGuiComponent.Align.Top,
                        EvilGuiComponent.Align.Middle);
                    
                    textt.setSkin("CreditsText");
                    
                    ypos += 38;
                }
                
                ypos += sectionSpacing;
            }
        }
        
        /// <summary>
        /// The image is centred horizontally at the cursor, then the cursor moves by h + 48; a 128
        /// px logo moves it 176.
        /// </summary>
        public void addImage(string id, Texture2D image, int w, int h)
        {
            EvilGuiImage img = EvilGuiImage.create("Credits." + id,
                image,
                0,
                ypos,
                w,
                h,
                pnBase,
                EvilGuiComponent.Align.Top,
                EvilGuiComponent.Align.Middle);

            ypos += h + sectionSpacing;
        }
        
        public override void Update()
        {
            base.Update();
            
            // Input is ignored until one second has passed.
            _time += Time.deltaTime;

            if (_time < 1)
            {
                return;
            }
            
            if (AccessibilityManager.currentKeyb.OnOk () || InputProfileManager.Self.getButtonDown("Back") || Input.GetKeyDown (KeyCode.Escape))
            {
                logic.Change(new JaltatoRetroLogicState_MainMenu(JaltatoRetroGame.current.logic));
            }
        }
        
        public override void Destroy()
        {   
            // The background moves left and the scroller moves right over 0.3 s. Teardown and
            // base.Destroy wait for that slide to finish.
            Easing.easeFloat(32, pnWidth, 0.3f, EasingType.InOutCubic).setOnEasingProgressFloat(
            delegate(Easing es, float val)
                {
                    pnBg.x = -Mathf.RoundToInt(val);
                    pnBase.x = Mathf.RoundToInt(val);
                }
            ).setOnEasingComplete(
                delegate()
                {
                    EvilGui.instance().destroyGui("Credits");
                    base.Destroy();

                    return;
                }
            );
        }
        
    }
}
