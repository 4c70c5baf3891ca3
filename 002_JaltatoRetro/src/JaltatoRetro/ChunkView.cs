using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// One 20-unit slice of the level along x. Chunk N lies N chunks after the level's start
	/// chunk; its game object carries the ChunkColliderScript that writes the enter and exit
	/// events of the player and the camera.
	/// </summary>
	public class ChunkView : IJaltatoRetroView, telvaTro.Processes.IProcess
	{
		protected const float WIDTH = 20f;
		
		public ChunkDef Def;
		
		protected Vector3 _position;
		protected GameObject _gameObject;
		
		public static ChunkView CreateFromDef(ChunkDef def)
		{
			ChunkView chunk = new ChunkView();
			chunk.Def = def;
			chunk.Initialize();
			
			return chunk;
		}
		
		public bool ignorePause { get { return false; } }
		
		/// <summary>
		/// Centre of the chunk, at y and z 0.
		/// </summary>
		public Vector3 Position { get { return _position; } }
		
		public void Initialize()
		{
			int startChunk = LevelLogic.current != null ? LevelLogic.current.levelDef.startChunk : 0;
			
			_position = new Vector3((startChunk + int.Parse(Def.ID)) * WIDTH + WIDTH / 2f, 0, 0);
			
			_gameObject = new GameObject("chunk_" + Def.ID);
			_gameObject.transform.position = _position;
			_gameObject.AddComponent<ChunkColliderScript>().chunkView = this;
			
			ApplicationManager.Run(this);
		}
		
		/// <summary>
		/// Only x counts: a chunk spans the whole height of the game area.
		/// </summary>
		public bool IsInside(Vector3 position)
		{
			return position.x >= _position.x - WIDTH / 2f && position.x < _position.x + WIDTH / 2f;
		}
		
		public void Update()
		{
		}
		
		public void Destroy()
		{
			if (_gameObject != null)
			{
				Object.Destroy(_gameObject);
				_gameObject = null;
			}
		}
	}
}
