/*
 * Holds one current state and forwards Update to it. Each Change overload first destroys the
 * current state, then creates or adopts the new one. It links the new state back to this manager
 * and only then calls Initialize, so the state's Initialize can already reach the manager.
 */
using System;

namespace telvaTro.States
{
	public class StateManager : IStateManager
	{
		public StateManager ()
		{
		}

		#region IStateManager implementation

		public IState Current { get { return _currentState; } }
	
		protected IState _currentState;

		

		public void Update ()
		{
			if (_currentState == null) return;
			_currentState.Update();
		}

		public IState Change<T>() where T : IState
		{
			if (_currentState != null)
				_currentState.Destroy();
			
			_currentState = (IState)Activator.CreateInstance(typeof(T));
			
			//this allows State to manipulate the GameStateManager
			_currentState.StateManager = this;
			
			//throw the GameState init event
			_currentState.Initialize();
			
			return _currentState;
		}

		public IState Change(Type type)
		{
            if (type == null)
            {
                // Covers a null from a failed type lookup, such as
                // ReflectionUtils.GetTypeUsingAssembly returning null.
                throw new ApplicationException("Can't find Type of state");
            }

			if (_currentState != null)
				_currentState.Destroy();
			
			_currentState = (IState)Activator.CreateInstance(type);
			
			//this allows State to manipulate the GameStateManager
			_currentState.StateManager = this;
			
			//throw the GameState init event
			_currentState.Initialize();
			
			return _currentState;
		}

		/// <summary>
		/// The given instance is reused and initialized again. A null argument fails only after the
		/// old state has been destroyed.
		/// </summary>
		public IState Change (IState existingState)
		{
			if (_currentState!=null)
				_currentState.Destroy();
			
			_currentState = existingState;
			_currentState.StateManager = this;
			_currentState.Initialize();
			
			return _currentState;
		}

		public void Destroy () { 
			if (_currentState != null) {
				_currentState.Destroy ();
			}
			_currentState = null;
		}
        /// <summary>
        /// Behaves the same as Destroy: the current state is destroyed and cleared.
        /// </summary>
        public void DestroyCurrent()
        {
            if (_currentState != null)
            {
                _currentState.Destroy();
            }
            _currentState = null;
        }
		#endregion
	}
}
