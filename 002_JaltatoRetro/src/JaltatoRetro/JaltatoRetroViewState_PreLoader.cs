using UnityEngine;

namespace JaltatoRetro
{	
	/// <summary>
	/// Class included in <code>JaltatoRetroView.cs</code>
	/// </summary> 
	public class JaltatoRetroViewState_PreLoader : JaltatoRetroViewState
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JaltatoRetro.JaltatoRetroViewState_PreLoader"/> class.
		/// </summary>
		/// <param name="parentGameView">Parent game view.</param>
		public JaltatoRetroViewState_PreLoader(JaltatoRetroView parentGameView) : base(parentGameView) {}

        /// <summary>
        /// Create view container and change logic state
        /// </summary>
        protected override void SetUpViewContainer()
        {
            _viewContainer = new GameObject();
            _viewContainer.name = "Prelaoder";
            // The preloader goes straight to the main menu; the empty GameObject exists only so
            // the view has a container.
            logic.Change(new JaltatoRetroLogicState_MainMenu(logic.parentGamelogic));
        }

	}
}
