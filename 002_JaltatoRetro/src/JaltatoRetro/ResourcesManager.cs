using System.Collections.Generic;
using UnityEngine;

namespace JaltatoRetro
{
	/// <summary>
	/// Loads the game's assets by name from their folders under Resources. Prefab loaders return a
	/// new instance in the scene, or null when no such prefab exists; textures and audio clips are
	/// loaded once and kept.
	/// </summary>
	public class ResourcesManager
	{
		protected const string PREFABS_FOLDER = "Prefabs/";
		protected const string VIEWSTATES_PREFAB_SUBFOLDER = "ViewStates/";
		protected const string VIEWLEVELS_PREFAB_SUBFOLDER = "ViewLevels/";
		protected const string VIEWPLAYERSHIPS_PREFAB_SUBFOLDER = "ViewPlayerShips/";
		protected const string VIEWENEMYSHIPS_PREFAB_SUBFOLDER = "ViewEnemyShips/";
		public string VIEWBULLETS_PREFAB_SUBFOLDER = "ViewBullets/";
		protected const string VIEWPOWERUPS_PREFAB_SUBFOLDER = "ViewPowerUps/";
		protected const string COMMON_PREFAB_SUBFOLDER = "Common/";
		protected const string COMMON_MOBILE_PREFAB_SUBFOLDER = "CommonMobile/";
		protected const string SPECIALEFFECTS_PREFAB_SUBFOLDER = "Common/SpecialEffects/";
		
		protected const string GUI_TEXTURES_FOLDER = "Textures/GUI/";
		protected const string GENERIC_TEXTURES_FOLDER = "Textures/Generic/";
		protected const string RAMP_TEXTURES_FOLDER = "Textures/Ramps/";
		protected const string MUSIC_FOLDER = "Audio/Music/";
		protected const string SOUNDS_FOLDER = "Audio/Sounds/";
		
		public PrefabPoolManager prefabPoolManager = new PrefabPoolManager();
		
		protected Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		protected GameObject _viewLevel;
		
		private static ResourcesManager _instance;
		
		public static ResourcesManager Self
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ResourcesManager();
				}
				
				return _instance;
			}
		}
		
		public GameObject LoadViewStatePrefab(string name)
		{
			return LoadPrefab(VIEWSTATES_PREFAB_SUBFOLDER + name);
		}
		
		/// <summary>
		/// The level scenery replaces the one loaded before.
		/// </summary>
		public GameObject LoadViewLevelPreafab(string name)
		{
			DestroyViewLevelPrefab();
			_viewLevel = LoadPrefab(VIEWLEVELS_PREFAB_SUBFOLDER + name);
			
			return _viewLevel;
		}
		
		public void DestroyViewLevelPrefab()
		{
			if (_viewLevel != null)
			{
				Object.Destroy(_viewLevel);
			}
			_viewLevel = null;
		}
		
		public GameObject LoadViewPlayerShipPreafab(string name)
		{
			return LoadPrefab(VIEWPLAYERSHIPS_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadViewPlayerShipPreafabForShipSelector(string name)
		{
			return LoadPrefab(VIEWPLAYERSHIPS_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadViewEnemyShipPreafab(string name)
		{
			return LoadPrefab(VIEWENEMYSHIPS_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadViewBulletPrefab(string name)
		{
			return LoadPrefab(VIEWBULLETS_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadViewPowerUpPreafab(string name)
		{
			return LoadPrefab(VIEWPOWERUPS_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadCommonPrefab(string name)
		{
			return LoadPrefab(COMMON_PREFAB_SUBFOLDER + name);
		}
		
		/// <summary>
		/// Mobile builds take the lighter copies from their own folder.
		/// </summary>
		public GameObject LoadCommonPrefab_PlatformDependent(string name)
		{
			MobileDetailController detail = MobileDetailController.instance();
			
			if (detail != null && detail.isMobile)
			{
				return LoadPrefab(COMMON_MOBILE_PREFAB_SUBFOLDER + name);
			}
			
			return LoadPrefab(COMMON_PREFAB_SUBFOLDER + name);
		}
		
		public GameObject LoadSpecialEffectPrefab(string name)
		{
			return LoadPrefab(SPECIALEFFECTS_PREFAB_SUBFOLDER + name);
		}
		
		/// <summary>
		/// Instantiates Prefabs/name.
		/// </summary>
		public GameObject LoadPrefab(string name)
		{
			Object prefab = Resources.Load(PREFABS_FOLDER + name, typeof(GameObject));
			
			if (prefab == null)
			{
				Debug.LogWarning("ResourcesManager: prefab not found: " + PREFABS_FOLDER + name);
				return null;
			}
			
			return Object.Instantiate(prefab) as GameObject;
		}
		
		public Texture2D LoadGUITexture(string name)
		{
			return LoadTexture(GUI_TEXTURES_FOLDER + name);
		}
		
		public Texture2D LoadGenericTexture(string name)
		{
			return LoadTexture(GENERIC_TEXTURES_FOLDER + name);
		}
		
		public Texture2D LoadRampTexture(string name)
		{
			return LoadTexture(RAMP_TEXTURES_FOLDER + name);
		}
		
		/// <summary>
		/// path is the full path under Resources.
		/// </summary>
		public Texture2D LoadTexture(string path)
		{
			return LoadAsset(path, typeof(Texture2D)) as Texture2D;
		}
		
		public AudioClip LoadMusic(string name)
		{
			return LoadAsset(MUSIC_FOLDER + name, typeof(AudioClip)) as AudioClip;
		}
		
		public AudioClip LoadSound(string name)
		{
			return LoadAsset(SOUNDS_FOLDER + name, typeof(AudioClip)) as AudioClip;
		}
		
		/// <summary>
		/// Missing assets are not remembered, so a later call looks again.
		/// </summary>
		protected Object LoadAsset(string path, System.Type type)
		{
			Object asset;
			
			if (_assets.TryGetValue(path, out asset) && asset != null)
			{
				return asset;
			}
			
			asset = Resources.Load(path, type);
			
			if (asset == null)
			{
				Debug.LogWarning("ResourcesManager: asset not found: " + path);
				return null;
			}
			
			_assets[path] = asset;
			
			return asset;
		}
	}
	
	/// <summary>
	/// Instances of prefabs kept for reuse, by Resources path. An instance is free again once its
	/// game object has been deactivated.
	/// </summary>
	public class PrefabPoolManager
	{
		protected Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();
		
		public void PreloadPool(string prefabPath, int nInstances)
		{
			List<GameObject> pool = GetPool(prefabPath);
			
			for (int i = 0; i < nInstances; i++)
			{
				GameObject go = Create(prefabPath);
				
				if (go == null)
				{
					return;
				}
				
				go.active = false;
				pool.Add(go);
			}
		}
		
		/// <summary>
		/// A free instance, activated, or a new one when all are in use; null when the prefab does
		/// not exist.
		/// </summary>
		public GameObject GetOne(string prefabPath)
		{
			List<GameObject> pool = GetPool(prefabPath);
			
			// Instances destroyed elsewhere are dropped.
			pool.RemoveAll(delegate(GameObject g) { return g == null; });
			
			foreach (GameObject go in pool)
			{
				if (!go.active)
				{
					go.active = true;
					return go;
				}
			}
			
			GameObject created = Create(prefabPath);
			
			if (created != null)
			{
				pool.Add(created);
			}
			
			return created;
		}
		
		public void Clear()
		{
			foreach (List<GameObject> pool in _pools.Values)
			{
				foreach (GameObject go in pool)
				{
					if (go != null)
					{
						Object.Destroy(go);
					}
				}
			}
			
			_pools.Clear();
		}
		
		protected List<GameObject> GetPool(string prefabPath)
		{
			if (!_pools.ContainsKey(prefabPath))
			{
				_pools[prefabPath] = new List<GameObject>();
			}
			
			return _pools[prefabPath];
		}
		
		protected GameObject Create(string prefabPath)
		{
			Object prefab = Resources.Load(prefabPath, typeof(GameObject));
			
			if (prefab == null)
			{
				return null;
			}
			
			return Object.Instantiate(prefab) as GameObject;
		}
	}
}
