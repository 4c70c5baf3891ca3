using System.Collections.Generic;

namespace JaltatoRetro
{
	/// <summary>
	/// In-game labels that follow attributes: each "%" in the label's text is replaced by the
	/// attribute's value. Destroy removes them all.
	/// </summary>
	public class HUDAttribute
	{
		protected static HUDAttribute _current;
		
		protected List<string> _formats = new List<string>();
		protected List<AttributeLogic> _attributes = new List<AttributeLogic>();
		protected List<EvilGuiLabel> _labels = new List<EvilGuiLabel>();
		
		/// <summary>
		/// Created on first use, and again after Destroy.
		/// </summary>
		public static HUDAttribute current
		{
			get
			{
				if (_current == null)
				{
					_current = new HUDAttribute();
				}
				
				return _current;
			}
		}
		
		/// <summary>
		/// Labels stack downward from the top of the screen in the order they are added.
		/// </summary>
		public void StartObserve(string stringWithSpecifier, AttributeLogic attribute)
		{
			int index = _labels.Count;
			
			EvilGuiLabel label = EvilGuiLabel.create("HUDAttribute.label" + index, GetText(stringWithSpecifier, attribute), 0, 96 + index * 32, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			label.setSkin("ScoreLabel");
			
			_formats.Add(stringWithSpecifier);
			_attributes.Add(attribute);
			_labels.Add(label);
		}
		
		public void Update()
		{
			for (int i = 0; i < _labels.Count; i++)
			{
				string text = GetText(_formats[i], _attributes[i]);
				
				if (_labels[i] != null && _labels[i].text != text)
				{
					_labels[i].setText(text);
				}
			}
		}
		
		public void Destroy()
		{
			EvilGui.instance().destroyGui("HUDAttribute");
			_formats.Clear();
			_attributes.Clear();
			_labels.Clear();
			
			if (_current == this)
			{
				_current = null;
			}
		}
		
		protected string GetText(string stringWithSpecifier, AttributeLogic attribute)
		{
			return stringWithSpecifier.Replace("%", "" + attribute.floatValue);
		}
	}
}
