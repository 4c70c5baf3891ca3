/*
 * Base class for the game's view states. On Initialize it loads a prefab named after the concrete
 * subclass and then runs the SetMousePointer hook. On Destroy it clears the current GUI3D layer
 * and tears the container down before the base state ends. Update adds frame time to _viewTime
 * before the base update runs, and the logic property lets a view ask the current logic state to
 * change. Static helpers build a full-screen fade overlay or a "Connecting" label and animate them
 * with Easing.
 */
using UnityEngine;
using System;
using JaltatoRetro;
using telvaTro.Factories;
using GUI3D = telvaTro.GUI3D.GUI3DGadget;

namespace JaltatoRetro
{
	public class JaltatoRetroViewState : telvaTro.States.State, IJaltatoRetroView
	{

		/// <summary>
		/// Owning view, used to reach the parent game's logic state machine.
		/// </summary>
		protected JaltatoRetroView _parentGameview;
		protected GameObject _viewContainer;

		/// <summary>
		/// Seconds accumulated by Update; it starts at 0 and is not reset in Initialize.
		/// </summary>
		protected float _viewTime;

		public JaltatoRetroViewState (JaltatoRetroView parentGameView)
		{
			_parentGameview = parentGameView;
		}

		protected JaltatoRetroLogicState logic {
			get {
				// Null when the current logic state is not a JaltatoRetroLogicState.
				return _parentGameview.parentGame.logic.StateManager.Current as JaltatoRetroLogicState;
			}
		}

		public GameObject viewContainer {
			get {
				return _viewContainer;
			}
		}

		public override void Initialize ()
		{
			base.Initialize ();
			SetUpViewContainer ();
			SetMousePointer();
		}

		public override void Update ()
		{
			_viewTime += Time.deltaTime;
			base.Update ();
		}

		public override void Destroy ()
		{
			GUI3D.DestroyCurrentLayer (); 
			UnSetViewContainer ();
			base.Destroy ();
		}

		protected virtual void SetUpViewContainer ()
		{
			// JaltatoRetroViewState_Controls loads the prefab named Controls.
			string statename = this.GetType().Name.Replace (typeof(JaltatoRetroViewState).Name + "_", string.Empty);
			_viewContainer = ResourcesManager.Self.LoadViewStatePrefab (statename);
		}

		protected virtual void UnSetViewContainer ()
		{

			// The container is detached and deactivated first, so it stops showing at once even
			// though Destroy itself is deferred. Its children and then the container are destroyed
			// after that.
			if (_viewContainer != null) {
				_viewContainer.transform.parent = null;
				_viewContainer.active = false;
				for (int i = 0; i < _viewContainer.transform.childCount; i++){
					UnityEngine.Object.DestroyImmediate(_viewContainer.transform.GetChild(i).gameObject);
				}
				UnityEngine.Object.Destroy (_viewContainer);
				UnityEngine.Object.DestroyImmediate (_viewContainer);
				UnityEngine.Object.DestroyImmediate (_viewContainer);
			}
		}


		#region GENERIC FX
		public static Easing GenericFadeIn ()
		{


			// zorder 1000 puts the overlay above most GUI; the connecting label uses 1001 so it
			// sits above the fade.
			EvilGuiPanel fade = EvilGuiPanel.create ("specialFade.blackScreen", -4, -20, Screen.width + 8, Screen.height + 20); //20 pixels of more for a normal to wide viewports.
			fade.setSkin ("IntroFadeIn");
			fade.setColor (new Color (0f, 0f, 0f, 1f));
			fade.zorder	= 1000;
			fade.refresh ();
			fade.Update ();


			// Over 1 s with OutCubic easing, the progress callback replaces the starting black
			// with white at alpha 1 − val, going from opaque to clear. When the easing completes,
			// the specialFade GUI is destroyed.
			Easing fader = Easing.easeFloat (0f, 1f, 1f, EasingType.OutCubic).setOnEasingProgressFloat (delegate(Easing es, float val) {
				if (fade != null) {
					fade.setColor (new Color (1f, 1f, 1f, 1f - val));
				}

			}).setOnEasingComplete (delegate {
				EvilGui.instance ().destroyGui("specialFade");
			});

			return fader;

		}

		public static Easing GenericFadeOut ()
		{

			EvilGuiPanel fade = EvilGuiPanel.create ("specialFade.blackScreen1", -4, -20, Screen.width + 8, Screen.height + 20); //20 pixels of more for a normal to wide viewports.
			fade.setSkin ("IntroFadeOut");
			fade.setColor (new Color (0f, 0f, 0f, 0f));
			fade.zorder	= 1000;
			fade.refresh ();
			fade.Update ();

			// Mirror of GenericFadeIn: alpha follows val, going from clear to opaque over 1 s.
			Easing fader = Easing.easeFloat (0f, 1f, 1f, EasingType.OutCubic).setOnEasingProgressFloat (delegate(Easing es, float val) {
				if (fade != null) {
					fade.setColor (new Color (1f, 1f, 1f, val));
				}

			}).setOnEasingComplete (delegate {
				EvilGui.instance ().destroyGui("specialFade");
			});

			return fader;

		}

		public static void CreateConnectingFeedback ()
		{
			// The label name shares the Waiting prefix that DestroyConnectingFeedback passes to
			// destroyGui. The label fades linearly from alpha 0 to 1 over 1 s.
			EvilGuiLabel	_scoreLabel = EvilGuiLabel.create ("Waiting.score", Localization.Self.Get ("Connecting"), 0, 0, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
			_scoreLabel.setSkin ("karnivore64MiddleOutline");
			_scoreLabel.setColor (new Color (1f, 1f, 1f, 0f));
			_scoreLabel.setFontSize (48);
			_scoreLabel.zorder = 1001;
			Easing.easeFloat (0f, 1f, 1f, EasingType.Linear).setOnEasingProgressFloat (delegate(Easing es, float val) {
				if (_scoreLabel != null) {
					_scoreLabel.setColor (new Color (1f, 1f, 1f, val));
				}
			});
		}


		public static void DestroyConnectingFeedback ()
		{
			EvilGui.instance().destroyGui("Waiting");
		}

		#endregion

		/// <summary>
		/// Empty hook that runs last in Initialize, after the container exists; subclasses override
		/// it.
		/// </summary>
		protected virtual void SetMousePointer ()
		{
		}




	}

}
