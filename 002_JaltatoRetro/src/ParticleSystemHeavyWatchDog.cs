/*
 * Once more than 0.2 seconds have passed, counts every ParticleSystem in the scene. Each one is
 * grouped under a key made from its root name and its upper-cased parent and grandparent names.
 * The keys and counts are written to gt.
 */
using UnityEngine;

using System.Collections.Generic;



public class ParticleSystemHeavyWatchdog : MonoBehaviour
{
		public GUIText gt;
		private float elapsed;

		/// <summary>
		/// These are parallel lists: the count at index i belongs to the key at index i. Keys are
		/// never removed, so a group that is gone shows a count of 0.
		/// </summary>
		private List<string> PrefabsWithPS;
		private List<int> PrefabsWithPSCounter;

		void Start ()
		{
				this.PrefabsWithPS = new List<string> ();
				this.PrefabsWithPSCounter = new List<int> ();
		}

		void Update ()
		{
				elapsed += Time.deltaTime;

				if (elapsed > 0.2f)
				{
						Object[] ola = GameObject.FindObjectsOfType (typeof(ParticleSystem));
                                                    
						// Every count is reset before each scan. Only systems found in this scan
						// are counted.
						for (int i = 0; i < PrefabsWithPSCounter.Count; i++) 			
						{
								PrefabsWithPSCounter[i] = 0;
						}

						if (ola.Length > 0)
						{
								for (int ii = 0; ii < ola.Length; ii++)
								{
										ParticleSystem ps = (ParticleSystem)ola [ii];

										string generalRoot = ps.transform.root.name;
										Transform parentGO = ps.transform.parent;
										string smallBrother = string.Empty;
										string parentPop = string.Empty;
										// Without a parent, both name parts stay empty, giving a
										// key like "Ship ->  -> ".
										if (parentGO != null)
										{
												Transform parentGO_Full = ps.transform.parent.parent;
												smallBrother = parentGO.name.ToUpper();
												if (parentGO_Full != null)
												{
														parentPop = parentGO_Full.name.ToUpper();
												}
										}
										
										string full = generalRoot + " -> " + smallBrother + " -> " + parentPop;
													
										if (!(this.PrefabsWithPS.Contains (full)))
										{
												this.PrefabsWithPS.Add (full);
												// The first time a key is seen, its count starts at
												// 1 for the system just found.
												this.PrefabsWithPSCounter.Add (1);
										}
										else
										{
												// IndexOf finds the key's slot with a linear search
												// through the key list.
												this.PrefabsWithPSCounter[this.PrefabsWithPS.IndexOf (full)]++;
										}

								}

						
						}
				
						// Resetting to 0 drops any time beyond 0.2 seconds, so the scans drift
						// slightly later than every 0.2 seconds.
						elapsed = 0f;

						string stringhina = string.Empty;
						
						for (int i = 0; i < this.PrefabsWithPS.Count; i++) 
						{

								// Each line reads like "Ship -> ENGINE -> BODY[3]".
								stringhina += this.PrefabsWithPS [i] + "[" + this.PrefabsWithPSCounter[i] + "]\n";
						}
						
						gt.text = stringhina;		
									
				}

		}
}
