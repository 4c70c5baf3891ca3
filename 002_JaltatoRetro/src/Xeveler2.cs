/*
 * Builds a scrolling scenery layer from a text config. LoadCFG parses simple rules (one prefab
 * with random ranges), combined rules (named lists of simple rules) and a level block that assigns
 * rules to chunk ranges and sets lighting, fog and camera effects. Start runs a fixed order:
 * quality scale, parsing, loadLevel to fill the per-chunk rule lists, camera effects, and then
 * myPopulateAllScene, which rolls positions, rotations and scales for 100 chunks; each prefab's
 * results are then instantiated one by one or merged by EvilCombineChildren. Afterwards Update
 * shifts the layer against the camera's x for a parallax offset, and FixedUpdate reapplies effects
 * when the main camera or the quality level changes. The parse methods share the fields
 * currentLine, subcmd and par.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Xeveler2 : MonoBehaviour
{
	/// <summary>
	/// One spawn rule filled from a &gt;SIMPLERULE block; each Min/Max pair is a range sampled per
	/// object with Random.Range, and a single number in the config sets both ends.
	/// </summary>
	class simpleRuleClass
	{
		public string prefabName;
		
		/// <summary>
		/// Objects per chunk, already multiplied by globalQuality when parsed; values below 1
		/// become a chance of one object in myPrecalculateChunk.
		/// </summary>
		public float rateMin;
		public float rateMax;
		
		/// <summary>
		/// Range for the y position, set by .DEPTH.
		/// </summary>
		public float hMin;
		public float hMax;
		
		public float scaleMin;
		public float scaleMax;
		
		public float zrangeMin;
		public float zrangeMax;

		/// <summary>
		/// Euler angle ranges in degrees, combined by Quaternion.Euler per object.
		/// </summary>
		public float rotateXMin;
		public float rotateXMax;
		public float rotateYMin;
		public float rotateYMax;
		public float rotateZMin;
		public float rotateZMax;
		
		public Vector4 colorVariation;
		public Vector4 baseColor;
	}
	
	/// <summary>
	/// Settings of the &gt;LEVEL block; the three rule lists are parallel, so entry i names a
	/// combined or simple rule placed in chunks from ruleStart[i] up to but not including
	/// ruleEnd[i].
	/// </summary>
	class levelClass
	{
		public List<string> combinedRuleNames;
		public List<int>    ruleStart;
		public List<int>    ruleEnd;
		
		public Transform background;
		public string    backgroundName;
		
		public Transform cameraAddOnPrefab;
		public string    cameraAddOnPrefabName;
		
		public Color ambientLight;
		public Color ambientLightMobile;
		public float fogEnd;
		public float fogStart;
		/// <summary>
		/// fogEnabled, cameraOrtographicSort and colcor_enabled are floats read as flags: only a
		/// value of exactly 1 turns them on.
		/// </summary>
		public float fogEnabled;
		public Vector4 fogColor;
		/// <summary>
		/// 0 unless set, 2 after .FORCEALLCOLLIDERSON and 1 after .FORCEALLCOLLIDERSOFF; passed
		/// unchanged to EvilCombine.
		/// </summary>
		public int forceAllColliders;
		
		/// <summary>
		/// Created once in Start rather than per &gt;LEVEL block, so its entries accumulate across
		/// blocks.
		/// </summary>
		public List<string> doNotCombinePrefabs;
		
		public float glow_glowintensity;
		public float glow_bluriterations;
		public float glow_blurspread;
		
		public float bloom_intensity;
		public float bloom_bluriterations;
		public float bloom_blurspread;
		public float bloom_threshold;
		public float bloom_usealphamask;
		
		public float cameraOrtographicSort;
		public float colcor_enabled;
	}
	
	/// <summary>
	/// Index i of each list describes one instance; myPrecalculateChunk appends to all three
	/// together, so the lengths stay equal.
	/// </summary>
	public class myParametersPerObj
	{
		public List<Vector3> positions;
		public List<Vector3> scales;
		public List<Quaternion> rotations;
	}
	
	public TextAsset cfgFile;
	public TextAsset cfgFileMobile;
	/// <summary>
	/// Parallax factor for Update: 0 keeps the layer moving with the camera, 1 leaves it fixed in
	/// world x.
	/// </summary>
	public float distMUL;
	
	/// <summary>
	/// Chunk i spans x from i*chunkWidth to (i+1)*chunkWidth.
	/// </summary>
	public float chunkWidth = 100;
	public int maxVertPerMesh = 3000;
	public int maxVertPerMeshMobile = 500;
	public float offsetX;
	
	/// <summary>
	/// When non-zero, chunk i reseeds Random with seed*i so each chunk's layout repeats.
	/// </summary>
	public int seed;
	
	Transform myTransform;
	string cfgString;
	string currentLine;
	string subcmd;
	string par;
	string currentLevel;
	
	Dictionary<string,simpleRuleClass> simpleRules;
	Dictionary<string,List<string> > combinedRules;
	levelClass level;
	/// <summary>
	/// Indexed by chunk; a null slot means no rules there. It has 1024 slots, so level ranges must
	/// end at or below 1024; a rule placed twice in a chunk is rolled twice.
	/// </summary>
	List<simpleRuleClass>[] levelSimpleRulesPerChunk;
	/// <summary>
	/// Gathers every instance of a prefab across all chunks, so each prefab is combined in a single
	/// pass.
	/// </summary>
	Dictionary<string, myParametersPerObj> objectsPerPrefabName;
	Dictionary<string, Object> prefabsObjsPerName;
	
	float curXPos;
	
	/// <summary>
	/// Spreads the parsed level's rules over the chunk array, then spawns the background and camera
	/// add-on. The name passed in is only normalised and stored in currentLevel; placements come
	/// from whatever the parsed &gt;LEVEL block left in level, so LoadCFG must run first.
	/// </summary>
	public void loadLevel( string _levelName)
	{
		_levelName = _levelName.Trim().ToUpper();
			
		for (int i = 0; i < level.combinedRuleNames.Count; i++)
		{	
			int start = level.ruleStart[i];
			int end   = level.ruleEnd[i];
			
			string specRuleName = level.combinedRuleNames[i].ToUpper().Trim();
			
			List<string> levelRules = null;
			
			// A name that is not a combined rule is treated as a single simple rule.
			combinedRules.TryGetValue(specRuleName, out levelRules);

			if (levelRules == null)
			{
				levelRules = new List<string>();
				levelRules.Add(specRuleName);
			}
		
			foreach (string individualRuleName in levelRules)
			{
				simpleRuleClass rule = null;
			
				simpleRules.TryGetValue(individualRuleName, out rule);
				
				// A missing simple rule is warned about and skipped, and the remaining rules still
				// apply.
				if (rule == null)
				{
					Trace.LogWarning("SimpleRule " + individualRuleName + " not found!");
					continue;
				}
				
				// For the entry "TREES 0,3", rule TREES is added to chunks 0, 1 and 2.
				for (int j = start; j < end; j++)
				{			
					List<simpleRuleClass> chunkRules = levelSimpleRulesPerChunk[j];
					if (chunkRules == null)
					{
						chunkRules = new List<simpleRuleClass>();
						levelSimpleRulesPerChunk[j] = chunkRules;
					}
					
					chunkRules.Add(rule);
				}				
			}
		}

		
		
		// copy background object
		Object templateBackgroundObject = Resources.Load(level.backgroundName);
		currentLevel = _levelName;
		// Parented under the layer, so the background scrolls with the parallax offset.
		GameObject go = Instantiate(templateBackgroundObject) as GameObject;
		go.transform.parent = myTransform;
		// At quality level 5 no add-on is loaded, cameraAddonObject stays null, and FixedUpdate
		// skips it as well.
		if (QualitySettings.GetQualityLevel()!=5)
			cameraAddonObject = Resources.Load(level.cameraAddOnPrefabName);
		
		if(cameraAddonObject != null) {
			
			GameObject go2 = Instantiate(cameraAddonObject) as GameObject;
			level.cameraAddOnPrefab = go2.transform;
			
			level.cameraAddOnPrefab.parent = myCamTransform;
		}
		
		
	}


	void Start()
	{
		System.DateTime tm1 = System.DateTime.Now;
		
		myCam = Camera.main;
		myCamTransform = myCam.transform;		
		
		int quality = QualitySettings.GetQualityLevel();
		// Levels outside 0-5 leave globalQuality at 0. This must run before LoadCFG, because .RATE
		// multiplies by globalQuality at parse time.
		switch(quality)
		{
			case 0: globalQuality = 0.25f; break;
			case 1: globalQuality = 0.5f; break;
			case 2: globalQuality = 0.75f; break;
			case 3: globalQuality = 1.0f; break;
			case 4: globalQuality = 1.0f; break;
			case 5: globalQuality = 0.2f; break;
		}
		if (debug)
			Trace.Log("Xeveler globalQuality=" + globalQuality);
		
		myTransform = transform;
		simpleRules = new Dictionary<string, simpleRuleClass>();
		combinedRules = new Dictionary<string, List<string> >();
		level = new levelClass();
		level.doNotCombinePrefabs = new List<string>();
		levelSimpleRulesPerChunk = new List<simpleRuleClass>[1024];
		objectsPerPrefabName = new Dictionary<string, myParametersPerObj>();
		myTransform.position = Vector3.zero;
		prefabsObjsPerName = new Dictionary<string, Object>();
		
		// The scene must contain an object with this name carrying a MobileDetailController, or
		// the component lookup fails.
		GameObject tempGO = GameObject.Find("_MobileDetailController");
		MobileDetailController tempMDC = (MobileDetailController)tempGO.GetComponent(typeof(MobileDetailController));
		
		if (tempMDC.isMobile)
		{
			// On mobile, the mobile config is used when assigned; otherwise the desktop config is
			// used.
			if (cfgFileMobile != null)
			{
				LoadCFG(cfgFileMobile);	
				loadLevel(cfgFile.name);
			}
			else
			{
				LoadCFG(cfgFile);	
				loadLevel(cfgFile.name);
			}
		}
		else
		{
			LoadCFG(cfgFile);	
			loadLevel(cfgFile.name);
		}
			
		// Runs after parsing, because it reads the level values that parsing fills.
		myCameraSetEffects();
		
		realDist = myCamTransform.position.x + offsetX;
		fakeDist = realDist * distMUL;
		
		myPopulateAllScene();
		
		EvilCombineChildren evilCombine = new EvilCombineChildren();
		
		foreach (KeyValuePair<string, myParametersPerObj> kvp in objectsPerPrefabName)
		{
			GameObject go = Resources.Load(kvp.Key) as GameObject;
		
			if (level.doNotCombinePrefabs.Contains(kvp.Key.ToUpper().Trim()))
			{
				for (int i = 0; i < kvp.Value.positions.Count; i++)
				{
					// World pose is set before parenting; assigning transform.parent keeps the
					// world pose, and the layer is still at the origin here.
					GameObject go1 = Instantiate(go) as GameObject;
					go1.transform.position   = kvp.Value.positions[i];
					go1.transform.rotation   = kvp.Value.rotations[i];
					go1.transform.localScale = kvp.Value.scales[i];
					go1.transform.parent = transform;
				}				
			}
			else
			{
				// Vertex cap per merged mesh, lower on mobile.
				int mvpm;
				if (MobileDetailController.instance().isMobile)
					mvpm = maxVertPerMeshMobile;
				else
					mvpm = maxVertPerMesh;
				evilCombine.EvilCombine(transform, kvp.Key, kvp.Value.scales, kvp.Value.rotations, kvp.Value.positions, mvpm, false, level.forceAllColliders);
			}			
		}
		
		
		System.DateTime tm2 = System.DateTime.Now;
		System.TimeSpan td = tm2 - tm1;
	}

	void myCameraSetEffects()
	{
		myQuality = QualitySettings.GetQualityLevel();
		
		// Quality levels 0, 1 and 5 use the mobile ambient colour.
		if (myQuality< 2 || myQuality == 5)
		{
			RenderSettings.ambientLight = level.ambientLightMobile;
		}
		else
		{
			RenderSettings.ambientLight = level.ambientLight;
		}
			
		RenderSettings.fog = level.fogEnabled == 1 ? true : false;
		RenderSettings.fogColor = level.fogColor;
		RenderSettings.fogEndDistance = level.fogEnd;
		RenderSettings.fogStartDistance = level.fogStart;
		
		if(level.cameraOrtographicSort == 1)
		{
			Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
			if (debug)
				Debug.Log("Xeveler: CameraOrtographicSort -> ON");
		}
		else
		{
			Camera.main.transparencySortMode = TransparencySortMode.Perspective;
			if (debug)
				Debug.Log("Xeveler: CameraOrtographicSort -> OFF");
		}
		
		// Each effect component on the camera is optional; iteration counts are stored as floats
		// and truncated to int.
		GlowEffect glow = myCam.GetComponent<GlowEffect>();
		if (glow != null)
		{
			glow.glowIntensity = level.glow_glowintensity;
			glow.blurIterations = (int)level.glow_bluriterations;
			glow.blurSpread = level.glow_blurspread;
			
		}
		
		BloomAndFlares bloom = myCamTransform.GetComponent<BloomAndFlares>();
		if (bloom != null)
		{
			bloom.bloomIntensity = level.bloom_intensity;
			bloom.bloomBlurIterations = (int)level.bloom_bluriterations;
			bloom.sepBlurSpread = level.bloom_blurspread;
			bloom.bloomThreshhold = level.bloom_threshold;
			bloom.useSrcAlphaAsMask = level.bloom_usealphamask;
		}
		
		ColorCorrectionCurves cc = myCamTransform.GetComponent<ColorCorrectionCurves>();
		if (cc != null)
		{
			cc.enabled = level.colcor_enabled == 1 ? true : false;
		}
		
	}
	
	/// <summary>
	/// RenderSettings are global and outlive this object, so lighting and fog are reset when it is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		RenderSettings.ambientLight = Color.black;
		RenderSettings.fogColor = Color.black;
		RenderSettings.fogEndDistance = 1500f;
		RenderSettings.fogStartDistance = 300f;
		RenderSettings.fog = false;
	}
	
	Camera myCam;
	Transform myCamTransform;
	float currentY;
	
	private float globalQuality;
	
	int fixedCounter;
	
	Object cameraAddonObject;
	
	/// <summary>
	/// The counter is reset only when the camera changes, so after the first 10 steps the checks
	/// run on every fixed step.
	/// </summary>
	void FixedUpdate()
	{
		fixedCounter++;
		if (fixedCounter>10)
		{
			if(Camera.main!=null && Camera.main != myCam)
			{
				myCam = Camera.main;
				myCamTransform = myCam.transform;
				myCameraSetEffects();
				if(cameraAddonObject != null)
				{
			
					// A fresh add-on is instantiated under the new camera; the earlier instance
					// stays with the old camera.
					GameObject go2 = Instantiate(cameraAddonObject) as GameObject;
					level.cameraAddOnPrefab = go2.transform;
			
					level.cameraAddOnPrefab.parent = myCamTransform;
				}
				fixedCounter=0;
			}
			// myCameraSetEffects stores the new level in myQuality, so each change is applied
			// once.
			if(QualitySettings.GetQualityLevel() != myQuality)
			{
				myCameraSetEffects();
			}
		}
	}
	
	float realDist, fakeDist;
	
	bool debug = false;
	
	int myQuality;
	
	/// <summary>
	/// Layer x = cam.x - (cam.x + offsetX) * distMUL. With distMUL 0.5, offsetX 0 and the camera at
	/// 200, the layer sits at 100, so its objects appear to move at half the camera speed.
	/// </summary>
	void Update()
	{	
		if (myCamTransform == null)
			return;
		
		realDist = myCamTransform.position.x + offsetX;
		fakeDist = realDist * distMUL;
		
		myTransform.position = new Vector3(-fakeDist + myCamTransform.position.x, 0, currentY);
	}
	
	/// <summary>
	/// Truncates toward zero: 250 with width 100 gives 2.
	/// </summary>
	int myDist2Chunk(float _dist)
	{
		return (int)(_dist / chunkWidth);
	}

	void myPopulateAllScene()
	{
		// Reset so that the rolled positions are world coordinates with the layer at the origin.
		myTransform.position = Vector3.zero;
		for (int i = 0; i < 100; i++)
		{
			// Chunk 0 always gets seed 0, since it is seed*0.
			if (seed!=0)
				Random.seed = seed * i;
			
			myPrecalculateChunk(i);
		}
	}

	void myPrecalculateChunk(int _chunk)
	{
		int m = 0;
		List<simpleRuleClass> templist =  levelSimpleRulesPerChunk[_chunk];
		float xmin, xmax;
		myChunkGetBounds( _chunk, out xmin, out xmax);
		
		myTransform.position = Vector3.zero;
		
		if (templist != null)
		{
			foreach (simpleRuleClass rule in templist)
			{
				// Rates of 1 or more spawn ceil(rate) objects through the float loop below: 2.3
				// gives 3 and 2.0 gives 2.
				float rate = Random.Range(rule.rateMin, rule.rateMax);
				
				// The rate becomes a chance of exactly one object. For rate 0.5, intrate is 5 and
				// Random.Range(0, 2) returns 0 or 1, so one object appears half the time. A rate
				// of 0 is clamped to intrate 1, which still gives a one-in-ten chance.
				if (rate<1)
				{
					int intrate = Convert.ToInt32(rate * 10f);
					if (intrate < 1) intrate = 1;
					int minrange = Random.Range(0, 10 / intrate);
					minrange = 10 - minrange;
					
					if (minrange == 10)
						rate = 1;
					else
						rate = 0;
					
				}
					
					
				myParametersPerObj param = null;
				objectsPerPrefabName.TryGetValue(rule.prefabName, out param);
				
				// create new parametersPerObj if this prefab wasn't here before
				if (param == null)
				{
					param = new myParametersPerObj();
					param.positions = new List<Vector3>();
					param.rotations = new List<Quaternion>();
					param.scales = new List<Vector3>();
					objectsPerPrefabName.Add(rule.prefabName, param);
				}

				for (int j = 0; j < rate; j++ )
				{
					float scale = Random.Range(rule.scaleMin, rule.scaleMax);
					
					// x is uniform across this chunk's bounds, y comes from .DEPTH and z from
					// .ZRANGE.
					param.positions.Add(new Vector3( Random.Range(xmin, xmax),Random.Range(rule.hMin, rule.hMax),Random.Range(rule.zrangeMin, rule.zrangeMax)));
					param.rotations.Add(Quaternion.Euler(new Vector3(Random.Range(rule.rotateXMin, rule.rotateXMax), 
																Random.Range(rule.rotateYMin, rule.rotateYMax), 
																Random.Range(rule.rotateZMin, rule.rotateZMax))));
					// Scale is uniform: one sample is used for all three axes.
					param.scales.Add(new Vector3(scale,scale,scale));
				}
			}
		}
	}

	/// <summary>
	/// Chunk 3 with width 100 gives 300 to 400.
	/// </summary>
	void myChunkGetBounds(int _chunk, out float xMin, out float xMax)
	{
		xMin = _chunk * chunkWidth;
		xMax = xMin + chunkWidth;
	}
	
	/// <summary>
	/// A null asset only logs a warning, leaving the rule tables empty.
	/// </summary>
	void LoadCFG(TextAsset _cfgFile)
	{
		if(_cfgFile == null)
		{
			Trace.LogWarning("Empty Xeveler CFG file");
			return;
		}
	
		cfgString = _cfgFile.text;
		myParseCFGFile(cfgString);
	}
	
	void myParseCFGFile(string _cfgString)
	{	
		// Trimming also strips a trailing '\r' from Windows line ends. The index is passed by ref
		// so each block handler can consume its own lines.
		string[] lines = _cfgString.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i] = lines[i].Trim();
		}
		
		for (int i = 0; i < lines.Length; i++)
			myParseCommands(ref lines, ref i);
		

	}
	
	/// <summary>
	/// "2,5" gives 2; "3" gives 3.
	/// </summary>
	float myGetMin(string _in)
	{
		float res = 0;
		
		int coma = _in.IndexOf(",");
		if (coma>0)
		{
			res = Convert.ToSingle(_in.Substring(0, coma).Trim());
		}
		else
		{
			res = Convert.ToSingle(_in.Trim());
		}
		
		return res;
	}
	
	float myGetMax(string _in)
	{
		float res = 0;
		
		int coma = _in.IndexOf(",");
		// Without a comma, IndexOf returns -1 and Substring(0) parses the whole string, so one
		// number gives min equal to max.
		if (coma!=0)
		{
			res = Convert.ToSingle(_in.Substring(coma+1).Trim());
		}
		else
		{
			res = Convert.ToSingle(_in.Trim());
		}
	
		return res;
	}
	
	
	/// <summary>
	/// Needs three commas after a non-empty first element, as in "0.2,0.3,0.4,1" giving (0.2, 0.3,
	/// 0.4, 1); any other input returns the zero vector.
	/// </summary>
	Vector4 myGetVector4(string _in)
	{
		Vector4 res = Vector4.zero;
		
		int coma1 = _in.IndexOf(",");
		int coma2 = _in.IndexOf(",", coma1 + 1);
		int coma3 = _in.IndexOf(",", coma2 + 1);
		
		if(coma1 > 0 && coma2 > 0 && coma3 > 0)
		{
			string s1 = _in.Substring(0, coma1);
			res.x     = Convert.ToSingle(s1.Trim());
			string s2 = _in.Substring(coma1 + 1, coma2 - coma1 - 1);
			res.y     = Convert.ToSingle(s2.Trim());
			string s3 = _in.Substring(coma2 + 1, coma3 - coma2 - 1);
			res.z     = Convert.ToSingle(s3.Trim());			
			string s4 = _in.Substring(coma3 + 1);
			res.w     = Convert.ToSingle(s4.Trim());
		}
		
		return res;
	}
	
	/// <summary>
	/// Caches each loaded prefab by name; a failed load is not cached, so a later call tries again.
	/// </summary>
	void myLoadPrefab(string _prefabName)
	{
		Object prefab = null;
		prefabsObjsPerName.TryGetValue(_prefabName, out prefab);
		if (prefab != null)
			return;	
		
		prefab = Resources.Load(_prefabName, typeof(GameObject));

		if (prefab != null)
		{
			prefabsObjsPerName.Add(_prefabName, prefab);
		}
		else
		{
			Trace.LogWarning("Xeveler: Error loading prefab " + _prefabName);
		}
	}


	/// <summary>
	/// A header such as "&gt;SIMPLERULE ROCKS" opens a block whose '.'-prefixed lines follow until
	/// the next '&gt;' line. Each handler leaves counter on the line before that header, so the
	/// caller's i++ lands on it.
	/// </summary>
	void myParseCommands(ref string[] lines, ref int counter)
	{
		if (lines[counter].Length == 0)
			return;
		
		string bigcmd = lines[counter].Trim();
		
		string cmd = string.Empty;
		string ruleName = string.Empty;
		
		// Lines not starting with '>' leave cmd empty, match no case and are ignored outside a
		// block.
		if (bigcmd[0] == '>')
		{
			int spacePos = bigcmd.IndexOf(" ");
			if (spacePos > 0)
			{
				cmd = bigcmd.Substring(0, spacePos);
				bigcmd = bigcmd.Substring(spacePos).Trim();
				ruleName = bigcmd.ToUpper().Trim();
			}
			else
			{
				cmd = bigcmd;
				ruleName = string.Empty;
			}
		}

		switch(cmd)
		{			
		case ">SIMPLERULE":
			simpleRuleClass rule = new simpleRuleClass();
			
			bool endOfCmd = false;
							
			counter++;
			
			while(!endOfCmd && counter < lines.Length)
			{	
				currentLine = lines[counter].Trim();
				
				if (currentLine == string.Empty)
				{
					counter++;
					continue;
				}
										
				// Stops without consuming the line, so the next header is parsed by the outer
				// loop.
				if(currentLine[0] == '>')
				{
					endOfCmd = true;
					continue;
				}
	
				int spacePos = currentLine.IndexOf(" ");
				// Subcommands need a space before their value; single-word lines are ignored here.
				if (spacePos >= 0)
				{
					subcmd = currentLine.Substring(0,spacePos).Trim();
					par = currentLine.Substring(spacePos).Trim().ToUpper();
				
	                switch(subcmd)
					{					
					case ".PREFAB":
						rule.prefabName = par;
						
						myLoadPrefab(rule.prefabName);
							
						break;
					
					case ".RATE":
						rule.rateMin = myGetMin(par)*globalQuality;
						rule.rateMax = myGetMax(par)*globalQuality;
						
						break;
				
					case ".DEPTH":
						rule.hMin = myGetMin(par);
						rule.hMax = myGetMax(par);
						break;
				
					case ".SCALE":
						rule.scaleMin = myGetMin(par);
						rule.scaleMax = myGetMax(par);
						break;
				
					case ".ZRANGE":
						rule.zrangeMin = myGetMin(par);
						rule.zrangeMax = myGetMax(par);
						break;
					
					case ".ROTATEX":
						rule.rotateXMin = myGetMin(par);
						rule.rotateXMax = myGetMax(par);
						break;
					
					case ".ROTATEY":
						rule.rotateYMin = myGetMin(par);
						rule.rotateYMax = myGetMax(par);
						break;
					
					case ".ROTATEZ":
						rule.rotateZMin = myGetMin(par);
						rule.rotateZMax = myGetMax(par);
						break;
					
					case ".COLORVAR":
						rule.colorVariation = myGetVector4(par);
						break;
					
					case ".BASECOLOR":
						rule.baseColor = myGetVector4(par);
						break;

					// Overwrites every field except prefabName, so later lines in the block
					// override the copy and earlier ones are lost. The source rule must be defined
					// earlier in the file.
					case ".COPYRULE":
						string subCopyRuleName = par.Trim().ToUpper();
						simpleRuleClass subCopyRuleClass = null;
						
						simpleRules.TryGetValue(subCopyRuleName, out subCopyRuleClass);
						
						if (subCopyRuleClass == null)
						{
							Trace.LogWarning("Xeveler: can't find rule " + subCopyRuleName + " to copy");
						}
						else
						{
							rule.baseColor 		 = subCopyRuleClass.baseColor;
							rule.colorVariation  = subCopyRuleClass.colorVariation;
							rule.hMax 	      	 = subCopyRuleClass.hMax;
							rule.hMin     	 	 = subCopyRuleClass.hMin;
							// Copied rates are already scaled by globalQuality and are not scaled
							// again.
							rule.rateMax	  	 = subCopyRuleClass.rateMax;
							rule.rateMin	  	 = subCopyRuleClass.rateMin;
							rule.rotateXMax      = subCopyRuleClass.rotateXMax;
							rule.rotateYMax      = subCopyRuleClass.rotateYMax;
							rule.rotateZMax      = subCopyRuleClass.rotateZMax;
							rule.rotateXMin      = subCopyRuleClass.rotateXMin;
							rule.rotateYMin      = subCopyRuleClass.rotateYMin;
							rule.rotateZMin      = subCopyRuleClass.rotateZMin;
							rule.scaleMax        = subCopyRuleClass.scaleMax;
							rule.scaleMin        = subCopyRuleClass.scaleMin;
							rule.zrangeMax      = subCopyRuleClass.zrangeMax;
							rule.zrangeMin      = subCopyRuleClass.zrangeMin;
						}
						break;
						
					default:
						break;
					}
				}
			
				counter++;
			}
			
			// Dictionary.Add throws on a name already defined, so simple rule names must be
			// unique.
			simpleRules.Add(ruleName.ToUpper().Trim(), rule);

			counter--;
			break;
		
		case ">RULE":
			bool endOfRuleCmd = false;
			counter++;
			
			while(!endOfRuleCmd && counter < lines.Length)
			{	
				currentLine = lines[counter].Trim();
				if (currentLine == string.Empty)
				{
					counter++;
					continue;
				}
				if(currentLine[0] == '>')
				{
					endOfRuleCmd = true;
					continue;
				}
	
				int spacePos = currentLine.IndexOf(" ");
				if (spacePos > 0)
				{
					subcmd = currentLine.Substring(0,spacePos).Trim();
					par = currentLine.Substring(spacePos).Trim();
				
					switch(subcmd)
					{	
					// Names are split on commas and uppercased; one .SIMPLERULES line per >RULE
					// name, since a second Add on the same key throws.
					case ".SIMPLERULES":
						List<string> temp = new List<string>();
			
						string[] split = par.Split(',');
	
						foreach (string s in split)
							temp.Add(s.Trim().ToUpper());
							
						combinedRules.Add(ruleName, temp);
						break;
					default:
						break;
					}
				}
			
				counter++;
			}
			
			counter--;
			break;
		case ">LEVEL":
			// Each >LEVEL block starts new placement lists, so only the last block's placements
			// survive; the other settings are simply overwritten by later lines.
			level.combinedRuleNames = new List<string>();
			level.ruleStart = new List<int>();
			level.ruleEnd = new List<int>();
			
			bool endOfLevelCmd = false;
			counter++;
			
			while(!endOfLevelCmd && counter < lines.Length)
			{	
				currentLine = lines[counter].Trim();
				if (currentLine == string.Empty)
				{
					counter++;
					continue;
				}
				if(currentLine[0] == '>')
				{
					endOfLevelCmd = true;
					continue;
				}
	
				int spacePos = currentLine.IndexOf(" ");
				if (spacePos > 0)
				{
					subcmd = currentLine.Substring(0,spacePos).Trim();
					par = currentLine.Substring(spacePos).Trim().ToUpper();
				}
				else
				{					
					// With no space, par keeps its previous value; this case is for flag commands
					// such as .FORCEALLCOLLIDERSON that take none.
					subcmd = currentLine.Trim();
				}
				
				if(spacePos != 0)
				{
					switch(subcmd)
					{	
					case ".BACKGROUND":
						level.backgroundName = par.Trim().ToUpper();
						break;
					
					case ".CAMERAADDON":
						level.cameraAddOnPrefabName = par.Trim().ToUpper();
						break;
					
					case ".SETAMBIENTLIGHT":
					
						level.ambientLight = myGetVector4(par);
						break;
					
					case ".SETAMBIENTLIGHTMOBILE":
					
						level.ambientLightMobile = myGetVector4(par);
						break;
						
					case ".SETFOGEND":
						level.fogEnd = myGetMin(par);
						break;
						
					case ".SETFOGCOLOR":
						level.fogColor = myGetVector4(par);
						break;
						
					case ".SETFOGSTART":
						level.fogStart = myGetMin(par);
						break;
						
					case ".SETFOGENABLED":
						level.fogEnabled = myGetMin(par);
						break;
					case ".DONOTCOMBINEPREFAB":
							// Stored uppercased to match the uppercased keys checked in Start.
							level.doNotCombinePrefabs.Add(par);
						break;
					
					case ".FORCEALLCOLLIDERSON":
						level.forceAllColliders = 2;
						break;
						
					case ".FORCEALLCOLLIDERSOFF":
						level.forceAllColliders = 1;
						break;
					
					case ".SETGLOW_GLOWINTENSITY":
						level.glow_glowintensity = myGetMin(par);
						break;
					case ".SETGLOW_BLURITERATIONS":
						level.glow_bluriterations = myGetMin(par);
						break;
					case ".SETGLOW_BLURSPREAD":
						level.glow_blurspread = myGetMin(par);
						break;
					
					case ".SETBLOOM_INTENSITY":
						level.bloom_intensity = myGetMin(par);
						break;
					case ".SETBLOOM_BLURITERATIONS":
						level.bloom_bluriterations = myGetMin(par);
						break;
					case ".SETBLOOM_BLURSPREAD":
						level.bloom_blurspread = myGetMin(par);
						break;
					case ".SETBLOOM_THRESHOLD":
						level.bloom_threshold = myGetMin(par);
						break;
					case ".SETBLOOM_USEALPHAMASK":
						level.bloom_usealphamask = myGetMin(par);
						break;
						
					case ".SETCOLORCORRECTIONENABLED":
						level.colcor_enabled = myGetMin(par);
						break;
					
					case ".SETCAMERASORTMODEORTOGRAPHIC":
						level.cameraOrtographicSort = myGetMin(par);
						break;
					
					default:
						// any rule name
						if (spacePos>=0)
						{
							// A placement line "FOREST 2,5" places FOREST in chunks 2, 3 and 4.
							// The name keeps its case here and loadLevel uppercases it.
							string thisLevelRuleName = currentLine.Substring(0, spacePos);
	
							int innerComa = currentLine.IndexOf(",");
							
							string st1 = currentLine.Substring(spacePos+1, innerComa-spacePos-1);
							st1 = st1.Trim();
							int start = Convert.ToInt32(st1);
							
							string st2 = currentLine.Substring(innerComa+1).Trim();
							int end = Convert.ToInt32(st2);

							level.combinedRuleNames.Add(thisLevelRuleName);
							level.ruleStart.Add(start);
							level.ruleEnd.Add(end);
						}
					
						break;
					}
				}
			
				counter++;
			}
			
			counter--;
			break;			
		}
		
	}
}
