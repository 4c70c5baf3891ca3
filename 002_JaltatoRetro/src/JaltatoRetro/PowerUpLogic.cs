/*
 * Logic side of a power-up: a definition holder whose Destroy raises OnDestroy for listeners.
 * CreateFromDef does not register it; Initialize must be called to register it with
 * ApplicationManager, as LevelLogic.SpawnPowerUp does. Initialize, Update and Destroy are virtual,
 * and the base Update does nothing.
 */
using telvaTro.Processes;

namespace JaltatoRetro
{
    public class PowerUpLogic : IProcess
    {
        public delegate void PowerUpEvent();
        public event PowerUpEvent OnDestroy;

        protected PowerUpDef _def = null;

        public static PowerUpLogic CreateFromDef(PowerUpDef def_)
        {
            PowerUpLogic logic = new PowerUpLogic();
            logic._def = def_;
            return logic;
        }

        public bool ignorePause { get { return false; } }
        public PowerUpDef def { get { return _def; } }

        public virtual void Initialize()
        {
            ApplicationManager.Run(this);
        }

        public virtual void Update()
        {
        }

        public virtual void Destroy()
        {
            if(OnDestroy != null)
            {
                OnDestroy();
            }
        }
    }
}
