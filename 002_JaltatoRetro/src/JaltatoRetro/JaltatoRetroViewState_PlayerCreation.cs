using UnityEngine;

namespace JaltatoRetro
{	
	/// <summary>
	/// Class included in <code>JaltatoRetroView.cs</code>
	/// </summary> 
	public class JaltatoRetroViewState_PlayerCreation : JaltatoRetroViewState
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="JaltatoRetro.JaltatoRetroViewState_PlayerCreation"/> class.
		/// </summary>
		/// <param name="parentGameView">Parent game view.</param>
		public JaltatoRetroViewState_PlayerCreation(JaltatoRetroView parentGameView) : base(parentGameView) {}

        /// <summary>
        /// Draws main text
        /// </summary>
		public override void Initialize()
		{
			base.Initialize();
		}
		
		/// <summary>
		/// Capture keys to go to main menu
		/// </summary>
		public override void Update()
		{
            base.Update();

            // Ignores input for the first half second so the key or click that opened this screen
            // does not skip it at once.
            if (_viewTime > 0.5f)
            {
                if (Input.GetKeyDown(KeyCode.Return) || Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    ((JaltatoRetroLogicState_PlayerCreation)logic).GoToShipSelection();
                }
            }
		}
	}
}
