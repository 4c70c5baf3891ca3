/*
 * Runs one level as a state-driven process and is the object that level scripts call into.
 * CreateFromDef builds it, optionally starting from the level's restart state. Initialize
 * publishes it as LevelLogic.current, creates its timeline and attribute group, and registers it
 * with ApplicationManager. Each Update advances the states and the timeline, and at throttled
 * intervals checks badge and achievement conditions, showing an animated panel for each newly
 * earned badge. The spawn methods create waves and power-ups and keep their logic objects in lists
 * so Destroy can stop them.
 */
namespace JaltatoRetro
{
    public class LevelLogic : StateScriptableObjectLogic, telvaTro.Processes.IProcess
    {
        /// <summary>
        /// Set by Destroy and cleared by Initialize.
        /// </summary>
        public bool destroyed = false;
        public delegate void LogicLevelEvent();
        public event LogicLevelEvent OnDestroy;

        // Restart option:
        public static bool StartNextLevelFromRestartState = false;
        public bool exitFromLevel = false;
        
        protected LevelLogicTimeLine _timeLine = null;
        /// <summary>
        /// Holds every wave spawned through SpawnWavePolymorph until DestroyWave removes it.
        /// AreAllWavesDestroyed counts this list, and Destroy stops each entry.
        /// </summary>
        protected System.Collections.Generic.List<WaveLogic> _waves = new System.Collections.Generic.List<WaveLogic>();
        /// <summary>
        /// Power-ups are added on spawn and never removed by this class. Destroy stops every one
        /// still listed.
        /// </summary>
        protected System.Collections.Generic.List<PowerUpLogic> _powerUps = new System.Collections.Generic.List<PowerUpLogic>();
        
        public AttributesGroupLogic attributes = null;

        /// <summary>
        /// Looks the definition up through JaltatoRetroDef by file path, then builds the level
        /// exactly as CreateFromDef does.
        /// </summary>
        public static LevelLogic CreateFromXML(string xmlFilePath)
        {
            LevelDef def_ = JaltatoRetroDef.Self.GetLevelDef(xmlFilePath);
            return CreateFromDef(def_);
        }

        /// <summary>
        /// The restart state replaces FirstState only when the static restart flag is on and the
        /// level defines a non-empty RestartState. It is assigned before Initialize, so it is in
        /// place when the base initialization runs.
        /// </summary>
        public static LevelLogic CreateFromDef(LevelDef levelDef)
        {
            LevelLogic logic = new LevelLogic();
            logic.Def = levelDef;

            if (StartNextLevelFromRestartState)
            {
                if (!string.IsNullOrEmpty(levelDef.RestartState))
                {
                    logic.FirstState = levelDef.RestartState;
                }
            }

            logic.Initialize();

            return logic;
        }

        public bool ignorePause { get { return false; } }

        public LevelLogicTimeLine timeLine { get { return _timeLine; } }
        public LevelDef levelDef{ get{ return (LevelDef)Def; } }
        public System.Collections.Generic.List<WaveLogic> waves { get{ return _waves; } }

        /// <summary>
        /// Static pointer to the most recently initialized level; script references to
        /// CURRENT_LEVEL resolve to it. Destroy does not clear it.
        /// </summary>
        public static LevelLogic current = null;
        public override void Initialize()
        {
            destroyed = false;
            current = this;
            _timeLine = new LevelLogicTimeLine(this);
            // The level attribute group read by the Attribute* script queries below.
            attributes = AttributesGroupLogic.CreateFromDef(null);

            base.Initialize();

            ApplicationManager.Run(this);
        }

        public override void Update()
        {
            base.Update();
            // skipTime receives the timer field by ref, and the badge conditions are polled only
            // when it returns true, so they are not checked every frame.
            if (GameOptions.Self.skipTime(ref badgeTimer, GameOptions.Self.timer_BadgeCheck))
            {
                checkBadges();                
            }

            if (GameOptions.Self.skipTime(ref achievementTimer, GameOptions.Self.timer_AchievementCheck))
            {
                checkAchievements();                
            }
            
            _timeLine.Update();
        }

        private float badgeTimer = 0.0f;
        private float achievementTimer = 0.0f;        
        /// <summary>
        /// Holds the type names of achievements already earned in this level, plus ids earned
        /// through earnAchievement. An entry is added only on success, so an unsuccessful attempt
        /// is retried on a later call.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> _procressedAndCheckedAc = new System.Collections.Generic.Dictionary<string, bool>();

        /// <summary>
        /// Each call builds a new achievement object and hands it the id. Ids already recorded are
        /// skipped.
        /// </summary>
        public void earnAchievement(string id)
        {
            JaltatoRetroBadgeLogic_Achievement bs = new JaltatoRetroBadgeLogic_Achievement();
            if (!_procressedAndCheckedAc.ContainsKey(id))
            {
                if (bs.earn(id))
                {
                   _procressedAndCheckedAc[id] = true;
                }
            }
        }
        
        /// <summary>
        /// Entries are keyed by type name, so two entries of the same type share one record. Once
        /// either passes, both stop being checked.
        /// </summary>
        public void checkAchievements()
        {
            foreach (JaltatoRetroBadgeLogic bs in JaltatoRetroStats.Self._achievements)
            {
                if (!_procressedAndCheckedAc.ContainsKey(bs.GetType().Name))
                {
                    if (bs.Check())
                    {
                        _procressedAndCheckedAc[bs.GetType().Name] = true;
                    }
                }
            }
        }

        //Badges logic
        private System.Collections.Generic.Dictionary<string, bool> _procressedAndChecked = new System.Collections.Generic.Dictionary<string, bool>();
        /// <summary>
        /// Uses the same polling as checkAchievements, but over the badge list with its own record.
        /// Each newly passed badge is shown with showBadge and is not checked again for this level
        /// instance.
        /// </summary>
        public void checkBadges()
        {
            foreach(JaltatoRetroBadgeLogic bs in JaltatoRetroStats.Self._badgesSum)
            {
                if (!_procressedAndChecked.ContainsKey(bs.GetType().Name))
                {
                    if (bs.Check())
                    {
                        showBadge(bs);
                        _procressedAndChecked[bs.GetType().Name] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Occupancy of the 20 on-screen badge rows, where 1 means taken. showBadge takes a row,
        /// and the fade-out callback frees it through the panel's tagObject.
        /// </summary>
        private int[] badgesSlot = new int[20];

        /// <summary>
        /// Claims and returns the first free row; with rows 0 and 1 taken, it returns 2. When all
        /// 20 rows are taken it returns 0 without claiming, so the new panel shares row 0.
        /// </summary>
        public int getEmptySlot()
        {
            for (int i=0;i<badgesSlot.Length;i++)
            {
                if (badgesSlot[i]==0)
                {
                    badgesSlot[i] = 1;
                    return i;
                }
            }
            
            return 0;
        }

        public void freeSlot(int num)
        {
            badgesSlot[num] = 0;
        }

        /// <summary>
        /// Added to each new panel's zorder and then incremented, so later badges draw above
        /// earlier ones.
        /// </summary>
        private int badgeZorder = 0;

        /// <summary>
        /// Builds a panel with the badge icon, its localized name and GetValueToSum, starting at y
        /// -48. The panel fades in over 0.3 seconds, flashes once that fade ends, and slides to y
        /// 96 + 36 × row over 0.4 seconds, so row 2 lands at 168. On arrival a sound plays; after a
        /// 2 second delay the panel fades out over 0.4 seconds, frees its row and is destroyed.
        /// </summary>
        public void showBadge(JaltatoRetroBadgeLogic badge)
        {
            int Slot = getEmptySlot();

            string badgeid = badge.GetType().Name;
            // The random suffix keeps the names of panels shown at the same time apart, since the
            // name is later used to destroy the matching component.
            int rnd = UnityEngine.Random.Range(0, 10000000);
            UnityEngine.Texture2D iconTex = JaltatoRetroStats.Self.badgesIcons[badgeid];

            var pnl = EvilGuiPanel.create("Badges.pnl"+rnd, 0, -48, 280, 48, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
            pnl.zorder += badgeZorder++;
            // The row is stored on the panel so the completion callback frees the same row it
            // took.
            pnl.tagObject = Slot;
            pnl.setSkin("PanelDark");

            var img = EvilGuiImage.create("Badges."+badgeid, (UnityEngine.Texture)iconTex, 8,8, 32,32, (EvilGuiComponent)pnl);

            var txt = Localization.Self.Get(badgeid)+" +"+badge.GetValueToSum();
            var lab = EvilGuiLabel.create("Badges.lab" + rnd, txt, 56, -3, (EvilGuiComponent)pnl, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
            lab.setSkin("BadgeTextInGame");
            lab.setAlignment(EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);

            Easing.easeFloat(0, 1, 0.3f, EasingType.Linear).setOnEasingProgressFloat(delegate (Easing es, float val)
            {
                if (pnl == null)
                {
                    return;
                }
                      
                pnl.setAlpha(val);

            });

            flashGuiComponent(pnl, 0.1f, 0.1f, 0.3f);


            Easing.easeFloat(pnl.y, 96 + 36 * Slot, 0.4f, EasingType.OutCubic).setOnEasingProgressFloat(delegate (Easing es, float val)
            {
                if (pnl == null)
                {
                    return;
                }

                pnl.y = UnityEngine.Mathf.RoundToInt(val);

            })
                .setOnEasingComplete(delegate()
                {
                    JaltatoRetroAudio.Self.PlaySound("!batchtaken");
                    Easing.easeFloat(1, 0f, 0.4f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate (Easing es, float val)
                    {
                        if (pnl == null)
                        {
                            return;
                        }

                        pnl.setAlpha(val);

                    })
                     .setOnEasingComplete(delegate ()
                     {
                         if (pnl == null)
                         {
                             return;
                         }

                         freeSlot((int)pnl.tagObject);

                         // Destroyed by the panel name, which carries the random suffix, so only
                         // this badge's panel is removed.
                         EvilGui.instance().destroyGuiComponent("Badges", pnl.name);
                     }).setDelay(2.0f);
                })
                ;
        }

        /// <summary>
        /// After delay seconds, eases the component's _Sbrillume material value from 0 to 1 over
        /// timeIn, then after a further 0.2 seconds back to 0 over timeOut. showBadge passes 0.3 as
        /// the delay, so the flash starts as its fade-in ends.
        /// </summary>
        public void flashGuiComponent(EvilGuiComponent cmp, float timeIn, float  timeOut, float  delay)
        {
            Easing.easeFloat(0, 1, timeIn, EasingType.OutQuintic).setOnEasingProgressFloat(delegate (Easing es, float val)
            {
                if (cmp==null)
                {
                    return;
                }

                cmp.setMaterialPropertyFloat("_Sbrillume", val, true);

            }).setOnEasingComplete(delegate ()
            {
                 Easing.easeFloat(1, 0, timeOut, EasingType.OutQuintic).setOnEasingProgressFloat(delegate (Easing es, float val)
                 {
                     if (cmp == null)
                     {
                         return;
                     }

                     cmp.setMaterialPropertyFloat("_Sbrillume", val, true);

                 })
                .setDelay(0.2f);


            }).setDelay(delay);

        }


        /// <summary>
        /// Stops every listed wave and power-up before raising OnDestroy, so handlers see those
        /// processes already stopped, and then runs the base teardown. The lists themselves are
        /// left as they are.
        /// </summary>
        public override void Destroy()
        {
            UnityEngine.Debug.LogError("Destroy!");
            destroyed = true;
            _timeLine.Destroy();
            
            foreach (WaveLogic waveLogic in _waves)
            {
                ApplicationManager.Stop(waveLogic);
            }

            foreach (PowerUpLogic powerUpLogic in _powerUps)
            {
                ApplicationManager.Stop(powerUpLogic);
            }

            if(OnDestroy != null)
            {
                OnDestroy();
            }

            base.Destroy();
        }

        /// <summary>
        /// Every spawn overload ends in SpawnWavePolymorph. An empty string means no start chunk or
        /// no power-up.
        /// </summary>
        public WaveView SpawnWave(string waveFileName)
        {
            return SpawnWaveAtChunk(waveFileName, string.Empty);
        }

        public WaveView SpawnWaveWithPowerUp(string waveFileName, string powerUpToSpawnOnDestroy)
        {
            return SpawnWaveAtChunkWithPowerUp(waveFileName, string.Empty, powerUpToSpawnOnDestroy);
        }

        public void SpawnWaveAtRelativeChunk(string waveFilename, string deltaString)
        {
            SpawnWaveAtRelativeChunkWithPowerUp(waveFilename, deltaString, string.Empty);
        }

        public void SpawnWaveAtRelativeChunkWithPowerUp(string waveFilename, string deltaString, string powerUpToSpawnOnDestroy)
        {
            int resultChunk = GetRealativeChunk(deltaString);

            // The clamped chunk index is turned into the string form that chunk ids use.
            SpawnWavePolymorph(waveFilename, string.Empty + resultChunk, powerUpToSpawnOnDestroy);
        }

        public WaveView SpawnWaveAtChunk(string waveFileName, string ChunkID)
        {
            return SpawnWavePolymorph(waveFileName, ChunkID, string.Empty);
        }

        public WaveView SpawnWaveAtChunkWithPowerUp(string waveFileName, string ChunkID, string powerUpToSpawnOnDestroy)
        {
            return SpawnWavePolymorph(waveFileName, ChunkID, powerUpToSpawnOnDestroy);
        }

        /// <summary>
        /// The wave is listed before its view is built, so if view creation throws, the wave stays
        /// in _waves while the error is logged and null is returned. An exception from
        /// CreateFromXML is caught the same way and leaves nothing listed.
        /// </summary>
        public WaveView SpawnWavePolymorph(string waveFileName, string ChunkID, string powerUpToSpawnOnDestroy)
        {
            try
            {
                WaveLogic waveLogic = WaveLogic.CreateFromXML(waveFileName);
                _waves.Add(waveLogic);
                
                WaveView waveView = WaveView.CreateFromLogic(waveLogic);
                waveView.startAtChunkID = ChunkID;
                waveView.powerUpToSpawnOnDestroy = powerUpToSpawnOnDestroy;

                return waveView;
            }
            catch (System.Exception exception)
            {
                UnityEngine.Debug.LogError("Wave: " + waveFileName + " ---> " + exception);
            }
            return null;
        }

        /// <summary>
        /// Spawn Wave with this kind of querystring:
        /// waveDefName=TestWave1.wave.xml&absoluteChunk=0&relativeChunk=1&powerup=doubleshoot
        /// </summary>
        public WaveView SpawnWaveWithQueryString(string queryString)
        {
            System.Collections.Generic.Dictionary<string, string> keyVals = CommonUtils.GetKeyValueFromQueryString(queryString);
            string ChunkID = string.Empty;
            if (keyVals.ContainsKey(WaveDef.ABSOLUTECHUNK))
            {
                ChunkID = keyVals[WaveDef.ABSOLUTECHUNK];
            }
            // A relative chunk is resolved after the absolute one and overrides it when both are
            // given.
            if (keyVals.ContainsKey(WaveDef.RELATIVECHUNK))
            {                
                ChunkID = string.Empty + GetRealativeChunk(keyVals[WaveDef.RELATIVECHUNK]);
            }

            string powerUpToSpawnOnDestroy = string.Empty;
            if (keyVals.ContainsKey(WaveDef.POWERUP))
            {
                powerUpToSpawnOnDestroy = keyVals[WaveDef.POWERUP];
            }

            // The wave name key is required: a query without it throws here, outside
            // SpawnWavePolymorph's catch.
            WaveView waveView = SpawnWavePolymorph(keyVals[WaveDef.WAVEDEFNAME], ChunkID, powerUpToSpawnOnDestroy);

            // Every follow-up setting needs a spawned wave, so a failed spawn returns null with
            // none of them applied.
            if (waveView != null)
            {
                // Only the first formation of the wave definition is adjusted, and the direction
                // override is written into that formation definition object.
                FormationDef formationDef = waveView.logic.waveDef.info.formations[0];
                //Original Script vertical position
                waveView.logic.myTemplateParams = waveView.logic.waveDef.info.formations[0].TemplateParamsString;

                if (keyVals.ContainsKey(WaveDef.FIRSTSTATE))
                {
                    waveView.logic.ChangeState(keyVals[WaveDef.FIRSTSTATE]);
                }

                if (keyVals.ContainsKey(WaveDef.DIRECTION))
                {
                    formationDef.ForceDirection = keyVals[WaveDef.DIRECTION];
                }

                string formationVerticalPositionKey = "formationVerticalPosition";
                if (keyVals.ContainsKey(formationVerticalPositionKey))
                {
                    waveView.logic.TemplateParams["VerticalPosition"] = keyVals[formationVerticalPositionKey];
                }

                // Every key starting with "attribute" becomes a formation attribute override named
                // by the rest of the key, so attributeSpeed=3 sets Speed to "3". Replace removes
                // every occurrence of the word, not just the prefix.
                foreach (string key in keyVals.Keys)
                {
                    if (key.StartsWith("attribute"))
                    {
                        string attributeName = key.Replace("attribute", string.Empty);
                        waveView.logic.formationAttributesOverride[attributeName] = keyVals[key];
                    }
                }

                // A ping key alone pings the whole wave; with a ping-ship key, PingShip gets both
                // values. Targeting below works the same way, with the target name defaulting to
                // empty.
                if (keyVals.ContainsKey(WaveDef.PING))
                {
                    if (keyVals.ContainsKey(WaveDef.PINGSHIP))
                    {
                        waveView.logic.PingShip(keyVals[WaveDef.PINGSHIP], keyVals[WaveDef.PING]);
                    }
                    else
                    {
                        waveView.logic.Ping(keyVals[WaveDef.PING]);
                    }
                }

                if (keyVals.ContainsKey(WaveDef.ISTARGET))
                {
                    string targetName = string.Empty;
                    if (keyVals.ContainsKey(WaveDef.TARGETNAME))
                    {
                        targetName = keyVals[WaveDef.TARGETNAME];
                    }

                    if (keyVals.ContainsKey(WaveDef.ISTARGETSHIP))
                    {
                        waveView.logic.TargetShip(keyVals[WaveDef.ISTARGETSHIP], keyVals[WaveDef.ISTARGET], targetName);
                    }
                    else
                    {
                        waveView.logic.Target(keyVals[WaveDef.ISTARGET], targetName);
                    }
                }
            }

            return waveView;
        }

        /// <summary>
        /// Adds the parsed delta to the player's current chunk id, or to 1 when there is no current
        /// chunk, then truncates toward zero and clamps to the level's chunk indices. With chunk 3
        /// and delta "-1.5", the sum 1.5 becomes 1; with 5 chunks, chunk 3 and delta 10 give 4. The
        /// player's chunk id must parse as a number.
        /// </summary>
        private int GetRealativeChunk(string deltaString)
        {
            float currentChunk = 1;
            if (ChunkColliderScript.CurrentPlayerChunk != null)
            {
                currentChunk = float.Parse(ChunkColliderScript.CurrentPlayerChunk.Def.ID);
            }

            float deltaParam = telvaTro.XMLScript.ScriptUtils.float_Parse(deltaString);
            int resultChunk = (int)(currentChunk + deltaParam);
            resultChunk = UnityEngine.Mathf.Clamp(resultChunk, 0, levelDef.chunks.Length - 1);
            return resultChunk;
        }

        /// <summary>
        /// "random" in any casing first picks a random definition, and a name containing | is then
        /// resolved by GetRandomFrom. The logic is listed and initialized before its view is built.
        /// Any exception is logged and yields null.
        /// </summary>
        public PowerUpView SpawnPowerUp(string powerUpFileName)
        {
            if (powerUpFileName.ToLower()=="random")
            {
                powerUpFileName = PowerUpDef.GetRandom();
            }

            if(powerUpFileName.Contains("|"))
            {
                powerUpFileName = PowerUpDef.GetRandomFrom(powerUpFileName);
            }

            try
            {
                PowerUpDef def = JaltatoRetroDef.Self.GetPowerUpDef(powerUpFileName);
                PowerUpLogic logic = PowerUpLogic.CreateFromDef(def);

                _powerUps.Add(logic);
                logic.Initialize();
                
                PowerUpView view = PowerUpView.CreateFromLogic(logic);
                view.Initialize();
                
                return view;
            }
            catch(System.Exception e)
            {
                Trace.LogError("Error in PowerUp Spawning: "+e);
            }

            return null;
        }

        public PowerUpView SpawnPowerUpOnGameObject(string powerUpFileName, string placeHolderGameObject)
        {
            // A failed spawn returns null here; a missing placeholder still throws.
            PowerUpView powerUpView = SpawnPowerUp(powerUpFileName);
            if (powerUpView == null)
            {
                return null;
            }
            powerUpView._powerUpGO.transform.position = UnityEngine.GameObject.Find(placeHolderGameObject).transform.position;

            return powerUpView;
        }

        public PowerUpView SpawnPowerUpOnTransform(string powerUpFileName, UnityEngine.Transform placeHolderGameObject)
        {
            PowerUpView powerUpView = SpawnPowerUp(powerUpFileName);
            if (powerUpView == null)
            {
                return null;
            }
            powerUpView._powerUpGO.transform.position = placeHolderGameObject.position;
            return powerUpView;
        }


        /// <summary>
        /// Uses the chunk's x position, 0 for y and the parsed vertical offset for z.
        /// </summary>
        public PowerUpView SpawnPowerUpAtChunk(string powerUpFileName, string chunkID, string verticalOffset)
        {
            PowerUpView powerUpView = SpawnPowerUp(powerUpFileName);
            if (powerUpView == null)
            {
                return null;
            }
            powerUpView._powerUpGO.transform.position = new UnityEngine.Vector3(LevelView.current.GetChunkPositionByID(chunkID).x, 0, telvaTro.XMLScript.ScriptUtils.float_Parse(verticalOffset));
            return powerUpView;
        }

        public PowerUpView SpawnPowerUpAtRelativeChunk(string powerUpFileName, string chunkDelta, string verticalOffset)
        {
            PowerUpView powerUpView = SpawnPowerUp(powerUpFileName);
            if (powerUpView == null)
            {
                return null;
            }

            // int.Parse means the delta must be a whole number here, unlike the float delta
            // accepted by the wave methods.
            int delta = int.Parse(chunkDelta);
            // The id is resolved through GetRealativeChunk, so it is clamped and falls back to the
            // default base when there is no current player chunk.
            int chunkID = GetRealativeChunk(string.Empty + delta);
            
            powerUpView._powerUpGO.transform.position = new UnityEngine.Vector3(LevelView.current.GetChunkPositionByID(string.Empty + chunkID).x, 0, telvaTro.XMLScript.ScriptUtils.float_Parse(verticalOffset));
            return powerUpView;
        }

        /// <summary>
        /// Removing the wave from the list is what lets AreAllWavesDestroyed eventually return
        /// true.
        /// </summary>
        public void DestroyWave(WaveLogic waveLogic)
        {
            _waves.Remove(waveLogic);
            ApplicationManager.Stop(waveLogic); 
        }

        public void ShowDialogue(string introDefFileName)
        {
            LevelView.current.ShowDialogue(introDefFileName);
        }

        /// <summary>
        /// Waves whose definition sets ignoreInWavesCount never block this result, and an empty
        /// list returns true.
        /// </summary>
        public bool AreAllWavesDestroyed()
        {
            int count = 0;

            foreach (WaveLogic waveLogic in _waves)
            {
                if (waveLogic.waveDef.ignoreInWavesCount)
                {
                    continue;
                }
                count++;
            }

            return count == 0;
        }
        
        /// <summary>
        /// These are thin script-facing wrappers over the timeline, whose firing rules are
        /// documented in LevelLogicTimeLine.
        /// </summary>
        public bool Delay(string str)
        {
            return timeLine.Delay(str);
        }

        public bool TimedAchievement(string val, string name)
        {
            return timeLine.TimedAchievement(val, name);            
        }

        public bool ExecuteEvery(string str, string timer)
        {
            return timeLine.ExecuteEvery(str, timer);
        }

        public bool ExecuteEveryRandom(string minVal, string maxVal, string stimer)
        {
            return timeLine.ExecuteEveryRandom(minVal, maxVal, stimer);
        }

        public void RestartDelay()
        {
            timeLine.Restart();
        }

        /// <summary>
        /// Compares with exact float equality against the parsed value.
        /// </summary>
        public bool AttributeIs(string attributeName, string valString)
        {
            AttributeLogic attribute = attributes.GetAttribute(attributeName);
            float val = telvaTro.XMLScript.ScriptUtils.float_Parse(valString);
            return attribute.floatValue == val;
        }

        public bool AttributeIsLowerThan(string attributeName, string valString)
        {
            AttributeLogic attribute = attributes.GetAttribute(attributeName);
            float val = telvaTro.XMLScript.ScriptUtils.float_Parse(valString);
            return attribute.floatValue < val;
        }

        public bool AttributeIsGreaterThan(string attributeName, string valString)
        {
            AttributeLogic attribute = attributes.GetAttribute(attributeName);
            float val = telvaTro.XMLScript.ScriptUtils.float_Parse(valString);
            return attribute.floatValue > val;
        }

        /// <summary>
        /// The percentage is a fraction multiplied by the attribute's max. "0.5" with a max of 200
        /// tests below 100, while passing 50 tests against 50 times the max.
        /// </summary>
        public bool AttributeIsLowerThanPercentage(string attributeName, string valPercentage)
        {
            AttributeLogic attribute = attributes.GetAttribute(attributeName);
            AttributeDef def = attribute.def;
            float percentage = telvaTro.XMLScript.ScriptUtils.float_Parse(valPercentage);
            float val = percentage * def.maxFloatValue;
            return attribute.floatValue < val;
        }

        public bool AttributeIsGreaterThanPercentage(string attributeName, string valPercentage)
        {
            AttributeLogic attribute = attributes.GetAttribute(attributeName);
            AttributeDef def = attribute.def;
            float percentage = telvaTro.XMLScript.ScriptUtils.float_Parse(valPercentage);
            float val = percentage * def.maxFloatValue;
            return attribute.floatValue > val;
        }


        public void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
