using UnityEngine;

namespace JaltatoRetro
{
	public class View_JaltatoStickMove : View_StickMove
	{
		public View_JaltatoStickMove () : base()
		{
			// Same focus target as View_JaltatoFireButton.
			FocusTarget = FocusManager.FocusTarget.StickMove;
		}
	}
}
