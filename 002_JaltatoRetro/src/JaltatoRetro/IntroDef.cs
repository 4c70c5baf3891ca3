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
		
		[XmlAttribute("LevelPrefab")]
		public string LevelPrefab;
	}
	
	public class IntroStep
	{
		[XmlAttribute("ID")]
		public string ID;
		
		/// <summary>
		/// FadeIn, TextBig, TextSmall, SplashBar, FadeOut or Pause.
		/// </summary>
		[XmlAttribute("Mode")]
		public string Mode;
		
		[XmlElement("Title")]
		public string Title;
		
		[XmlAttribute("Duration")]
		public float Duration;
		
		[XmlAttribute("ExtraTime")]
		public float ExtraTime;
		
		[XmlAttribute("UserCanSkip")]
		public bool UserCanSkip = true;
		
		/// <summary>
		/// Pause pauses the game when the step starts; Resume resumes it when the step ends.
		/// </summary>
		[XmlAttribute("Pause")]
		public bool Pause;
		
		[XmlAttribute("Resume")]
		public bool Resume;
		
		/// <summary>
		/// True puts the image on the right side of the dialogue panel.
		/// </summary>
		[XmlAttribute("ImageSide")]
		public bool ImageSide;
		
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
