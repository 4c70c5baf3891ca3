using System.Xml;
using System.Xml.Serialization;

namespace JaltatoRetro
{
   	/// <summary>
   	/// List of intro steps shown before a level, plus the sounds played on advance and select.
   	/// </summary>
   	[XmlRoot]
	public class IntroDef
	{		
		[XmlArray("IntroSteps")]
		[XmlArrayItem("IntroStep")]
		public IntroStep[] steps;
		
		[XmlAttribute("AdvanceSfx")]
		public string AdvanceSfx;
		
		[XmlAttribute("SelectSfx")]
		public string SelectSfx;
	}
	
	public class IntroStep
	{
		[XmlAttribute("Image")]
		public string Image;
		
		[XmlElement("Text")]
		public string Text;
		
		[XmlAttribute("TextBubbleX")]
		public float TextBubbleX;
		
		[XmlAttribute("TextBubbleY")]
		public float TextBubbleY;
		
		[XmlAttribute("ImageX")]
		public float ImageX;
		
		[XmlAttribute("ImageY")]
		public float ImageY;
		
		[XmlAttribute("ArrowX")]
		public float ArrowX;
		
		[XmlAttribute("ArrowY")]
		public float ArrowY;
		
		[XmlAttribute("ArrowRotation")]
		public float ArrowRotation;
		
		/// <summary>
		/// When true, the step shows the level title, which GetLevelTitle can read from the raw
		/// level XML.
		/// </summary>
		[XmlAttribute("ShowLevelTitle")]
		public bool ShowLevelTitle;
	}
}
