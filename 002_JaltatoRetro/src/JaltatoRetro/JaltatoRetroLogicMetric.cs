/*
 * Turns gameplay moments into GameAnalytics events, building colon-separated event names and
 * sending the resolution as a quality event and everything else as design events. InitGame must
 * run first for each level, since the death, win and lose events append the level name it stores.
 */
using UnityEngine;
namespace JaltatoRetro
{
    public class JaltatoRetroLogicMetric
    {
        /// <summary>
        /// Stored by InitGame and appended to the death, win and lose events.
        /// </summary>
        private string currentLevel;
        private bool first = true;

        protected bool firstTimeState_Game;
        public JaltatoRetroLogicMetric()
        {

        }

        public void InitApplication()
        {
            // Fullscreen at 1920 by 1080 gives F1920x1080; windowed gives W1920x1080.
            string res = (Screen.fullScreen ? "F" : "W") + Screen.width + "x" + Screen.height;
            GA.API.Quality.NewEvent("System:Resolution:" + res);
        }

        public void InitGame(string levelname, string ship)
        {
            GA.API.Design.NewEvent("Player:Ship:" + ship);
            GA.API.Design.NewEvent("Player:Level:" + levelname);
            this.currentLevel = levelname;
            firstTimeState_Game = true;
        }

        public void PlayerShipDestroyed(string ship, long x, long y)
        {
            // Each death sends two events, one keyed by level and one by ship, both placed at x, y
            // with z set to zero.
            GA.API.Design.NewEvent("Player:Die:" + this.currentLevel, new Vector3(x, y, 0f));
            GA.API.Design.NewEvent("Player:ShipDestroyed:" + ship, new Vector3(x, y, 0f));
        }

        public void EnemyShipDestroyed(string ship)
        {

        }
        
        public void PlayerWinsLevel(string ship)
        {
            GA.API.Design.NewEvent("Player:LevelWin:" + this.currentLevel);
        }

        public void PlayerEarnBadge(string badge)
        {
            GA.API.Design.NewEvent("Badge:" + badge);
        }

        public void PlayerDefeatLevel(string ship)
        {
            GA.API.Design.NewEvent("Player:LevelLose:" + this.currentLevel);
        }

        public void GameOver(string ship)
        {
            GA.API.Design.NewEvent("Player:State:GameOver");

        }

        public void Credits()
        {
            GA.API.Design.NewEvent("Player:State:Credits");
        }

        public void EndGame() {
            GA.API.Design.NewEvent("Player:State:EndGame");
        }

        public void LevelPlayTime(string lvlName, float time)
        {
            // N0 rounds to a whole number with culture-dependent group separators, so 83.6 seconds
            // is sent as 84.
            GA.API.Design.NewEvent("Playtime:" + lvlName + ":" + time.ToString("N0"));
        }

        public void AchievementEarned(string name) {
            GA.API.Design.NewEvent("Player:Achievement:" + name);
        }
    }
}
