/*
 * Keeps a level's elapsed play time and answers the level script's timing questions. Update adds
 * frame time unless the game or the timeline is paused. Delay, ExecuteEvery and ExecuteEveryRandom
 * compare that time against integer second values and use per-value or per-slot records to decide
 * when to return true. Most checks are first throttled through GameOptions.skipTime, and Restart
 * resets the time and most records.
 */
using System.Collections.Generic;
using UnityEngine;
namespace JaltatoRetro
{
    public class LevelLogicTimeLine
    {
        protected LevelLogic _level;
        protected float _time = 0.0f;

        public LevelLogicTimeLine(LevelLogic level)
        {
            _level = level;
        }

        /// <summary>
        /// Seconds left before the level's TimeLimit, which turns negative once the limit is
        /// passed.
        /// </summary>
        public float timeMultiplier { get { return _level.levelDef.TimeLimit - _time; } }
        public float time { get { return _time; } }
        
        public bool paused;

        public void Initialize()
        {
        }

        public void Update()
        {
            if (JaltatoRetroGame.current.paused)
            {
                return;
            }

            if (paused)
            {
                return;
            }

            _time += Time.deltaTime;
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Keyed by the integer second value, so a given value fires once until Restart. Different
        /// calls that use the same value share one entry.
        /// </summary>
        protected Dictionary<int, bool> _delayCheckPoints = new Dictionary<int, bool>();
        protected Dictionary<int, bool> _delayCheckPointsAchievements = new Dictionary<int, bool>();
        private float delayLastTime = 0;
        /// <summary>
        /// -1 marks the countdown as not started; the first TimedAchievement call sets it to the
        /// current time.
        /// </summary>
        private float delayLastTimedAchievement = -1;

        /// <summary>
        /// Returns true once per second value, when strictly more than val seconds have passed
        /// since the first call. Checkpoints are keyed only by the value, so a second name with the
        /// same value is never reported, and Restart does not clear them.
        /// </summary>
        public bool TimedAchievement(string val, string name)
        {
            if (delayLastTimedAchievement == -1)
            {
                delayLastTimedAchievement = _time;
                return false;

            }

            int timeToCheck = int.Parse(val);
            if (timeToCheck < _time - delayLastTimedAchievement)
            {   // if not checked already
                if (!_delayCheckPointsAchievements.ContainsKey(timeToCheck))
                {
                    _delayCheckPointsAchievements[timeToCheck] = true;
                    SteamAchievementsManager.ReportAchievement(name);
                    
                    Debug.Log("YEEE! vaiI! " + (_time - delayLastTimedAchievement).ToString() + " - " + name);
                    return true;
                }
            }

            return false;
        }
        

        /// <summary>
        /// Returns true once, on the first unthrottled check after _time exceeds val. For example,
        /// Delay("5") fires at the first allowed poll after 5 seconds and not again until Restart.
        /// </summary>
        public bool Delay(string val)
        {
            if (!GameOptions.Self.skipTime(ref delayLastTime, GameOptions.Self.timer_ScriptDelay))
            {
                return false;
            }

            int timeToCheck = int.Parse(val);
            // First we check if time has elapsed
            if (timeToCheck < _time)
            {   // if not checked already
                if (!_delayCheckPoints.ContainsKey(timeToCheck))
                {
                    _delayCheckPoints[timeToCheck] = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Per-slot arming times, indexed 0 to 49 by the timer argument. They are shared by
        /// ExecuteEvery and ExecuteEveryRandom, so using the same slot number in both makes them
        /// share one timing.
        /// </summary>
        float[] lastTime = new float[50];
        float[] everyLastTime = new float[50];
        public bool ExecuteEvery(string val, string stimer)
        {
            int timer = int.Parse(stimer);
            if (!GameOptions.Self.skipTime(ref everyLastTime[timer], GameOptions.Self.timer_ScriptEvery))
            {
                return false;
            }

            int timeToCheck = int.Parse(val);
            // A slot time of 0 means unarmed, so the first call only arms the slot. A slot armed
            // while _time is still 0 gets armed again on the next call.
            if (lastTime[timer] <= 0.0f)
            {
                lastTime[timer] = _time;
                return false;
            }
            
            // Fires when more than val seconds have passed since the last firing or arming, then
            // restarts the interval from now.
            if (timeToCheck < _time - lastTime[timer])
            {
                lastTime[timer] = _time;
                return true;
            }
            return false;
        }

        float[] timeRange = new float[50];
        float[] everyRandomLastTime = new float[50];

        /// <summary>
        /// Clears Delay checkpoints so they can fire again, and re-arms the ExecuteEvery slots and
        /// the timed achievement countdown. Achievement checkpoints are kept.
        /// </summary>
        public void Restart()
        {
            _time = 0;
            _delayCheckPoints = new Dictionary<int, bool>();
            lastTime = new float[50];
            delayLastTimedAchievement = -1;
        }

        public bool ExecuteEveryRandom(string minVal, string maxVal, string stimer)
        {
            int timer = int.Parse(stimer);
            
            if (!GameOptions.Self.skipTime(ref everyRandomLastTime[timer], GameOptions.Self.timer_ScriptEveryRandom))
            {
                return false;
            }


            if (lastTime[timer] <= 0.0f)
            {
                lastTime[timer] = _time;
                // Unity's integer Random.Range excludes the max, so min 3 and max 6 give 3, 4 or 5
                // seconds. A new interval is drawn each time the slot fires.
                timeRange[timer] = Random.Range(int.Parse(minVal), int.Parse(maxVal));
                return false;
            }
            if (timeRange[timer] < _time - lastTime[timer])
            {
                lastTime[timer] = _time;
                timeRange[timer] = Random.Range(int.Parse(minVal), int.Parse(maxVal));
                return true;

            }
            return false;
        }    
    }
}
