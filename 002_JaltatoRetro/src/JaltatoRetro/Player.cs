/*
 * Holds the player's global attributes and ship, and tracks through two logic states whether a
 * ship is assigned. Construction creates the attribute group and initializes, which registers the
 * player as a process and enters the empty state. Each Update drives the state manager.
 */
using telvaTro.Processes;
using UnityEngine;
using telvaTro.States;

namespace JaltatoRetro
{
    public class Player : Stateable, IJaltatoRetroLogic, IProcess
    {
        protected PlayerLogicShip _ship = null;
        public AttributesGroupLogic globalAttributes;
     
        public Player()
        {
            globalAttributes = new AttributesGroupLogic();
            Initialize();
        }

        public bool ignorePause { get { return false; } }
        /// <summary>
        /// Every assignment, null included, switches to the has-ship state; this class has no
        /// transition back to the empty state.
        /// </summary>
        public PlayerLogicShip ship { get { return _ship; } set { _ship = value; SetUpShip(); } }
        /// <summary>
        /// Read live from the match's Points stat rather than stored on the player.
        /// </summary>
        public float currentGlobalScore { get { return JaltatoRetroStats.Self.GetMatchStat("Points").floatValue; } }

        public override void Initialize()
        {
            base.Initialize();
            ApplicationManager.Run(this);
            InitializePlayer();
        }

        public void Update()
        {
            StateManager.Update();
        }

        public void Destroy()
        {
        }

        protected void InitializePlayer()
        {
            StateManager.Change(new PlayerLogicState_Empty(this));
        }

        protected void SetUpShip()
        {
            StateManager.Change(new PlayerLogicState_HasShip(this));
        }
    }

    public class PlayerLogicState : telvaTro.States.State, IJaltatoRetroLogic
    {
        protected Player _parentPlayer;
        public PlayerLogicState(Player parentPlayer)
        {
            _parentPlayer = parentPlayer;
        }
    }

    public class PlayerLogicState_Empty : PlayerLogicState
    {
        public PlayerLogicState_Empty(Player parentPlayer) : base(parentPlayer)
        {
        }
    }

    public class PlayerLogicState_HasShip : PlayerLogicState
    {
        public PlayerLogicState_HasShip(Player parentPlayer) : base(parentPlayer)
        {
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
