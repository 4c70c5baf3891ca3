/*
 * Holds the scene container taken from the current view state. Once a level logic is supplied, it
 * also holds the LevelView built from it and forwards Update and Destroy to that view. The most
 * recently constructed instance is exposed through the static current and container.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace JaltatoRetro
{
	public class GameSceneView : IJaltatoRetroView
	{
        protected static GameSceneView _current;
        protected GameObject _sceneContainer;
        protected LevelView _levelView;

        /// <summary>
        /// Takes the container of whatever view state is current, which has to be a
        /// JaltatoRetroViewState, and makes this the static current.
        /// </summary>
        public GameSceneView()
        {
            _current = this;
            JaltatoRetroViewState vs = (JaltatoRetroViewState) JaltatoRetroGame.current.view.StateManager.Current;
            _sceneContainer = vs.viewContainer;
        }

        public static GameSceneView Create()
        {
            GameSceneView v = new GameSceneView();
            return v;
        }

        public static GameSceneView current { get { return _current; } }
        /// <summary>
        /// Only valid after an instance exists. Before that, _current is null and this getter
        /// throws.
        /// </summary>
        public static Transform container { get { return _current._sceneContainer.transform; } }
        

        public void Update()
        {
            // Does nothing until InitializeViewFromLevelLogic has supplied a level view.
            if (_levelView != null)
            {
                _levelView.Update();
            }
        }

        public void Destroy()
        {
            // Unity defers the actual destruction of the container GameObject to the end of the
            // frame.
            GameObject.Destroy(_sceneContainer);
            if (_levelView != null)
            {
                _levelView.Destroy();
            }
        }

        public void InitializeViewFromLevelLogic(LevelLogic levelLogic)
        {
            _levelView = LevelView.CreateFromLogic(levelLogic);
        }
	}
}
