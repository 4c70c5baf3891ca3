using System;
using System.Reflection;
using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// In-game timer label. The level script sets the source (a HUDTimerCountDown, the level
	/// timeline or anything with a float "time" member, or a number); the label shows its time as
	/// minutes and seconds, and nothing while the source is null.
	/// </summary>
	public class HUDTimer
	{
		protected static HUDTimer _current;
		
		public string label = "Timer";
		public object source;
		
		protected EvilGuiLabel _text;
		
		/// <summary>
		/// Created on first use, and again after Destroy.
		/// </summary>
		public static HUDTimer current
		{
			get
			{
				if (_current == null)
				{
					_current = new HUDTimer();
				}
				
				return _current;
			}
		}
		
		public void Update()
		{
			string text = source == null ? string.Empty : label + " " + FormatTime(GetSourceTime());
			
			if (_text == null)
			{
				if (text == string.Empty)
				{
					return;
				}
				
				_text = EvilGuiLabel.create("HUDTimer.label", text, 0, 64, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
				_text.setSkin("ScoreLabel");
			}
			
			if (_text.text != text)
			{
				_text.setText(text);
			}
		}
		
		public void Destroy()
		{
			EvilGui.instance().destroyGui("HUDTimer");
			_text = null;
			
			if (_current == this)
			{
				_current = null;
			}
		}
		
		protected float GetSourceTime()
		{
			Type type = source.GetType();
			
			PropertyInfo property = type.GetProperty("time");
			if (property != null)
			{
				return Convert.ToSingle(property.GetValue(source, null));
			}
			
			FieldInfo field = type.GetField("time");
			if (field != null)
			{
				return Convert.ToSingle(field.GetValue(source));
			}
			
			return Convert.ToSingle(source);
		}
		
		/// <summary>
		/// 75.4 seconds gives "01:15".
		/// </summary>
		protected static string FormatTime(float time)
		{
			int seconds = Mathf.FloorToInt(Mathf.Max(time, 0));
			
			return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
		}
	}
}
