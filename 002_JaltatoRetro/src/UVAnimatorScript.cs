/*
 * Plays a sprite sheet by scaling the texture to one frame and stepping the offset once every
 * frequency seconds.
 */
using UnityEngine;

public class UVAnimatorScript : MonoBehaviour
{
	public Texture texture;
	
	protected Vector2 textureSize;
	
	public Vector2 frameSize;
	
	protected Vector2 normalizedSize;
	
	public float frequency;

	protected Vector2 offset = new Vector2(0,0);
	
	// Use this for initialization
	void Start ()
	{
		renderer.material.mainTexture = texture;
		textureSize = new Vector2(1f*texture.width,1f*texture.height);
		// Frame size as a fraction of the sheet: a 512 px wide sheet with 128 px frames gives
		// 0.25.
		normalizedSize = new Vector2(1f/(textureSize.x/frameSize.x),1f/(textureSize.y/frameSize.y));
		
		renderer.material.mainTextureScale = normalizedSize;
	}
	
	public bool destroy=false;
	
	// Update is called once per frame
	protected float _time=0;
	void Update ()
	{
		if (_time >= frequency){
			// Both axes advance together; when x reaches 1 it wraps to 0, and if destroy is set
			// the object is removed instead.
			offset += normalizedSize;
			if (offset.x >= 1f){
				offset.x = 0f;
				if (destroy){
					renderer.enabled = false;
					Destroy(gameObject);
					return;
				}
			}
			renderer.material.mainTextureOffset = offset;
			
			_time = 0;
		}
		_time += Time.deltaTime;
	}
}
