/*
 * Swaps a planet's ball mesh between the high and low versions, and toggles its atmosphere
 * objects, to match the quality level. FixedUpdate polls the level about every 0.2 seconds and
 * calls setMyLOD only when it changes.
 */
using UnityEngine;
using JaltatoRetro;

public class PlanetLOD : MonoBehaviour
{

	
	
	/// <summary>
	/// Each atmosphere needs a MeshFilter for quality levels 2 to 4, where its mesh is replaced.
	/// </summary>
	public Transform[] atmospheres;
	
	
	public Transform theBall;
	
	
	public Mesh HImesh;
	public Mesh LOmesh;




	//set LODs

	float elapsed;
	
	int currentQuality;
	
	int myQualityLevel;


	MeshFilter mfBall;

	void Start () {
				
				// currentQuality is never read. The change check below uses myQualityLevel, which
				// starts at -1, so the first poll always calls setMyLOD.
				this.currentQuality = -1; // se parto da 0 fuly funziona
				this.myQualityLevel = -1;
		this.mfBall = this.theBall.GetComponent<MeshFilter>();
	}

	/// <summary>
	/// Levels 0 and 1 use the low mesh and hide the atmospheres. Levels 2 to 4 use the high mesh on
	/// the ball and on each atmosphere. Level 5 uses the low ball but shows the atmospheres with
	/// whatever mesh they last had. Any other level falls back to low with the atmospheres hidden.
	/// </summary>
	void setMyLOD(int _newQuality)
	{
		switch(_newQuality)
		{
		case 0:

			this.mfBall.mesh = this.LOmesh;
			
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = false;

			}
			break;
			
		case 1:

			this. mfBall.mesh = this.LOmesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = false;
				
			}
			break;

		case 2:
			
			this.mfBall.mesh = this.HImesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = true;
				MeshFilter mff = t.GetComponent<MeshFilter>();
				mff.mesh = this.HImesh;
			}
			break;
		case 3:
			this.mfBall.mesh = this.HImesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = true;
				MeshFilter mff = t.GetComponent<MeshFilter>();
				mff.mesh = this.HImesh;
			}
			break;
		case 4:
			this.mfBall.mesh = this.HImesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = true;
				MeshFilter mff = t.GetComponent<MeshFilter>();
				mff.mesh = this.HImesh;
			}
			break;
		case 5:
			this.mfBall.mesh = this.LOmesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = true;
			}
			break;
			
		default:
			this.mfBall.mesh = this.LOmesh;
			foreach( Transform t in this.atmospheres )
			{
				t.gameObject.active = false;				
			}
			break;
		}
	}
	
	void FixedUpdate ()
	{
		
		elapsed += Time.fixedDeltaTime;
		
		// Time accumulates from fixedDeltaTime, and the check runs only once the total passes 0.2
		// seconds.
		if(elapsed > 0.2f)
		{
			int lightWeighMyass = QualitySettings.GetQualityLevel();
			if(lightWeighMyass != myQualityLevel)
			{
				this.setMyLOD(lightWeighMyass);
				// Remembering the level means later polls skip setMyLOD until the quality level
				// changes again.
				myQualityLevel = lightWeighMyass;
			}
			
			elapsed = 0;
		}
	}
	
}
