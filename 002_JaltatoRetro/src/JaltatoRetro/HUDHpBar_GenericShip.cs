using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// Health bar drawn above a ship whose definition sets HpBar; its width follows the share of
	/// the starting health left.
	/// </summary>
	public class HUDHpBar_GenericShip
	{
		protected const int WIDTH = 64;
		protected const int HEIGHT = 6;
		
		protected static int _count = 0;
		
		protected GenericLogicShip _ship;
		protected AttributeLogic _health;
		protected EvilGuiImage _bar;
		protected string _guiID;
		
		public HUDHpBar_GenericShip(GenericLogicShip ship)
		{
			_ship = ship;
			_health = ship.attributes.GetAttribute("Health");
			_guiID = "HpBar" + (_count++);
			_bar = EvilGuiImage.create(_guiID + ".bar", ResourcesManager.Self.LoadGUITexture("emptybar"), 0, 0, WIDTH, HEIGHT);
		}
		
		public void Update()
		{
			if (_bar == null || _ship.view == null || _ship.view.shipGameObject == null)
			{
				return;
			}
			
			float max = _health.originalFloatValue > 0 ? _health.originalFloatValue : 1f;
			Vector3 screenPos = Camera.main.WorldToScreenPoint(_ship.view.shipGameObject.transform.position);
			
			_bar.w = Mathf.RoundToInt(WIDTH * Mathf.Clamp01(_health.floatValue / max));
			_bar.x = (int)screenPos.x - WIDTH / 2;
			_bar.y = Screen.height - (int)screenPos.y - 32;
		}
		
		public void Destroy()
		{
			EvilGui.instance().destroyGui(_guiID);
			_bar = null;
		}
	}
}
