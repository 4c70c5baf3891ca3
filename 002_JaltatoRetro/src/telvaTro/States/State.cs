/*
 * A state that can also run as a process, with empty lifecycle hooks for subclasses. StateManager
 * assigns itself to the StateManager property before calling Initialize, and ignorePause is always
 * false.
 */
using telvaTro.Processes;

namespace telvaTro.States
{
	public class State : IProcess, IState
	{
		public State ()
		{
		}

		#region implemented abstract members of IProcess
		public virtual void Initialize ()
		{
		}

        public bool ignorePause {
		    get {
                return false;
		    }
		}

		public virtual void Update ()
		{
		}
				
				
		public virtual void Destroy ()
		{
		}

		#endregion


		#region IState implementation

		public IStateManager StateManager { get { return _stateManager; } set { _stateManager = value; } }
		
		protected IStateManager _stateManager;
		

		#endregion
	}
}
