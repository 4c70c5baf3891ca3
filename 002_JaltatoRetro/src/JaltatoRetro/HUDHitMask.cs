using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// Full-screen red flash when the player's health drops; it fades out in half a second.
	/// </summary>
	public class HUDHitMask
	{
		protected const float FADE_TIME = 0.5f;
		
		protected AttributeLogic _playerHealth;
		protected EvilGuiImage _mask;
		protected float _alpha = 0f;
		
		public HUDHitMask()
		{
			_playerHealth = JaltatoRetroGame.current.logic.player.ship.attributes.GetAttribute("Health");
			_playerHealth.OnValueChange += hHealthValueChanged;
		}
		
		public void hHealthValueChanged(float oldValue, float newValue)
		{
			if (newValue < oldValue)
			{
				_alpha = 1f;
			}
		}
		
		public void Update()
		{
			if (_alpha <= 0f)
			{
				return;
			}
			
			if (_mask == null)
			{
				_mask = EvilGuiImage.create("HUDHitMask.mask", ResourcesManager.Self.LoadGUITexture("hitmask"), 0, 0, Screen.width, Screen.height);
			}
			
			_alpha = Mathf.Max(0f, _alpha - Time.deltaTime / FADE_TIME);
			_mask.setAlpha(_alpha);
		}
		
		public void Destroy()
		{
			_playerHealth.OnValueChange -= hHealthValueChanged;
			EvilGui.instance().destroyGui("HUDHitMask");
			_mask = null;
		}
	}
}
