using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// Frame of the in-game minimap, centred at the top of the screen. Ship markers and the camera
	/// frame place themselves inside it; the particle minimap found in the scene draws the dots.
	/// </summary>
	public class HUDMiniMap
	{
		public static int w = 512;
		public static int h = 128;
		
		/// <summary>
		/// Destroyed (equal to null) while no minimap is shown.
		/// </summary>
		public static EvilGuiPanel frame;
		
		public static particle_minimap miniPart;
		
		public HUDMiniMap()
		{
			frame = EvilGuiPanel.create("HUDMiniMap.frame", (Screen.width - w) / 2, 0, w, h);
			frame.setSkin("PanelMiniFrame");
			
			miniPart = Object.FindObjectOfType(typeof(particle_minimap)) as particle_minimap;
		}
		
		public void Destroy()
		{
			EvilGui.instance().destroyGui("HUDMiniMap");
			miniPart = null;
		}
	}
}
