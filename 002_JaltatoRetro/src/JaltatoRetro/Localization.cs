using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// Texts of the current language, read from Resources/Localization/&lt;Language&gt;.xml:
	/// &lt;Localization&gt;&lt;Text Key="..."&gt;text&lt;/Text&gt;...&lt;/Localization&gt;. English is loaded
	/// until SetLang picks another language. A key with no text is shown as it is.
	/// </summary>
	public class Localization
	{
		private const string DEFAULT_LANGUAGE = "English";
		
		protected Dictionary<string, string> _texts = new Dictionary<string, string>();
		
		private static Localization _instance;
		
		public static Localization Self
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Localization();
					_instance.SetLang(DEFAULT_LANGUAGE);
				}
				
				return _instance;
			}
		}
		
		/// <summary>
		/// A language without a file keeps the texts already loaded.
		/// </summary>
		public void SetLang(string lang)
		{
			TextAsset file = Resources.Load("Localization/" + lang, typeof(TextAsset)) as TextAsset;
			
			if (file == null)
			{
				Debug.LogWarning("Localization: no texts for language " + lang);
				return;
			}
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(file.text);
			
			_texts = new Dictionary<string, string>();
			
			foreach (XmlNode node in doc.DocumentElement.SelectNodes("Text"))
			{
				_texts[node.Attributes["Key"].Value] = node.InnerText;
			}
		}
		
		public string Get(string key)
		{
			string text;
			
			if (key != null && _texts.TryGetValue(key, out text))
			{
				return text;
			}
			
			return key;
		}
	}
}
