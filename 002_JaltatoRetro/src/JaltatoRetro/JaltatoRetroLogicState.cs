/*
 * Base for the game's flow states. Change swaps states through StateManager, links the new state's
 * _previousState (by default this state, through GetPreviousState), and notifies the parent logic.
 * ChangeDelay arms a DelayStateChanger that Update ticks each frame, skipping paused frames. The
 * changer starts a camera screenshot when created and stops it just before building and switching
 * to the next state. Update also calls Back on the Back button or Escape, but only if a previous
 * state was recorded.
 */
using UnityEngine;
using System;
using telvaTro;
using telvaTro.States;
using telvaTro.Events;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicState : State,IJaltatoRetroLogic
	{
		public delegate void JaltatoRetroLogicStateEvent();
		public event JaltatoRetroLogicStateEvent OnBack;

		protected JaltatoRetroLogic _parentGamelogic;
		public JaltatoRetroLogic parentGamelogic
		{
			get
			{
				return _parentGamelogic;
			}
		}

		protected JaltatoRetroLogicState.DelayStateChanger _delayStateChanger = null;
		protected JaltatoRetroLogicState _previousState = null;
		/// <summary>
		/// Only the first successor is kept. Later Change calls leave this field as it is.
		/// </summary>
		protected JaltatoRetroLogicState _nextState = null;

		protected class DelayStateChanger
		{
			protected JaltatoRetroLogicState _parent;
			protected System.Type _nextStateType;
			protected float _delay;

			public DelayStateChanger(JaltatoRetroLogicState parentState, System.Type nextStateType, float delay)
			{
				_parent = parentState;
				_nextStateType = nextStateType;
				_delay = delay;
				CameraManager.Self.StartScreenShot();
			}

			public void Update()
			{
				if (JaltatoRetroGame.current.paused) return;

				// Counts down by frame time. For example, a 2 second delay fires on the first
				// unpaused frame after 2 seconds of play.
				_delay -= Time.deltaTime;
				if (_delay < 0)
				{
					Destroy();
					// The next state type must have a constructor that takes a single
					// JaltatoRetroLogic argument.
					JaltatoRetroLogicState next = (JaltatoRetroLogicState) System.Activator.CreateInstance(_nextStateType, new object[] {_parent.parentGamelogic});
					_parent.Change(next);
				}
			}

			protected void Destroy()
			{
				CameraManager.Self.StopScreenShot();
			}
		}

		public JaltatoRetroLogicState()
		{
			_parentGamelogic = JaltatoRetroGame.current.logic;
		}
		public JaltatoRetroLogicState(JaltatoRetroLogic parentGameLogic)
		{
			_parentGamelogic = parentGameLogic;
		}

		public JaltatoRetroLogicState Change(JaltatoRetroLogicState newState)
		{
			// Keeps a predecessor the new state already has. Otherwise it links the new state to
			// whatever GetPreviousState returns.
			if (newState._previousState == null)
			{
				newState._previousState = GetPreviousState();
			}
			if (_nextState == null)
			{
				_nextState = newState;
			}
			StateManager.Change(newState);
						
			parentGamelogic.DispatchChangeState();
			return newState;
		}

		/// <summary>
		/// The state manager builds the instance, and it must be a JaltatoRetroLogicState or the cast
		/// throws.
		/// </summary>
		public JaltatoRetroLogicState Change(System.Type stateClass)
		{
			IState escooma = StateManager.Change(stateClass);
			JaltatoRetroLogicState retorno = (JaltatoRetroLogicState)escooma;
			if (retorno._previousState == null)
			{
				retorno._previousState = GetPreviousState();
			}
			if (_nextState == null)
			{
				_nextState = retorno;
			}
			parentGamelogic.DispatchChangeState();
			return retorno;
		}

		/// <summary>
		/// PlayerCreation overrides this to return its own predecessor. A state entered from it
		/// then points past it.
		/// </summary>
		public virtual JaltatoRetroLogicState GetPreviousState()
		{
			return this;
		}

		public void ChangeDelay(System.Type stateType, float delay)
		{
			_delayStateChanger = new JaltatoRetroLogicState.DelayStateChanger(this, stateType, delay);
		}

		public override void Update()
		{
			base.Update();

			if (_delayStateChanger != null)
			{
				_delayStateChanger.Update();
			}
			// States entered with no previous link ignore the back input entirely.
			if ((InputProfileManager.Self.getButtonDown("Back")) || (Input.GetKeyDown(KeyCode.Escape)))
			{
				if (_previousState != null)
					Back();
			}
		}

		public virtual void Back()
		{
			JaltatoRetroAudio.Self.PlaySound("Menu_Back");
			if(OnBack!=null)
				OnBack();
		}
	}

}
