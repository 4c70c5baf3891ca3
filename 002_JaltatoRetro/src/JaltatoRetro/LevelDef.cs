using System.Xml.Serialization;

namespace JaltatoRetro
{
	/// <summary>
	/// Level definition: a state script plus the scenery prefab, music, chunks and the pools to
	/// fill before play. Title must stay an XML attribute named Title, because level selection
	/// finds it with a plain text search.
	/// </summary>
	public class LevelDef : StateScriptableObjectDef
	{
		[XmlAttribute("Title")]
		public string Title;
		
		[XmlAttribute("Description")]
		public string Description;
		
		[XmlAttribute("Intro")]
		public string IntroFileName;
		
		[XmlAttribute("Prefab")]
		public string PrefabName;
		
		[XmlAttribute("Music")]
		public string Music;
		
		[XmlAttribute("LeaderBoardTable")]
		public string LeaderBoardTable;
		
		/// <summary>
		/// Index of the chunk where the game area starts; chunks are 20 units wide.
		/// </summary>
		[XmlAttribute("StartChunk")]
		public int startChunk;
		
		/// <summary>
		/// Chunk ID where the player and the camera start; empty keeps the prefab position.
		/// </summary>
		[XmlAttribute("FirstChunk")]
		public string FirstChunk;
		
		[XmlAttribute("RestartState")]
		public string RestartState;
		
		[XmlAttribute("RespawnOffset")]
		public float ReswpanOffset;
		
		/// <summary>
		/// Zero or less keeps the configured life count.
		/// </summary>
		[XmlAttribute("StartLifeQty")]
		public float StartLifeQty;
		
		[XmlAttribute("Survival")]
		public bool Survival;
		
		[XmlAttribute("TimeLimit")]
		public float TimeLimit;
		
		[XmlArray("Chunks")]
		[XmlArrayItem("Chunk")]
		public ChunkDef[] chunks;
		
		[XmlArray("PoolsToPreload")]
		[XmlArrayItem("Pool")]
		public PoolToPreloadDef[] poolsToPreload;
		
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return JaltatoRetroDef.Self.GetLevelDef(defName);
		}
	}
	
	/// <summary>
	/// One 20-unit slice of the level; the ID is its index counted from the level's start chunk.
	/// </summary>
	public class ChunkDef
	{
		[XmlAttribute("ID")]
		public string ID;
	}
	
	/// <summary>
	/// A prefab (Resources path) to instantiate nInstances times into the prefab pool.
	/// </summary>
	public class PoolToPreloadDef
	{
		[XmlAttribute("Prefab")]
		public string prefabPath;
		
		[XmlAttribute("Instances")]
		public int nInstances;
	}
}
