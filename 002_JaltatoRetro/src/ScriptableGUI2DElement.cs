/*
 * A 2D sprite, sized to its texture and added to the 2D root, that follows a scene GameObject on
 * screen. Each Update it looks the target up by name until found, then places the sprite at the
 * target's screen point. X is clamped so the whole sprite stays on screen horizontally.
 */
using JaltatoRetro;
using UnityEngine;

public class ScriptableGUI2DElement : Sprite {
	
	public const string PUT_ON_GAMEOBJECT = "putOnGameObject";
	public const string LOCAL_POSITION = "localPosition";
	
	protected string _name;
	protected string _fileName;
	
	public GameObject targetGameObject;
	public string targetGameObjectName;
	
	public ScriptableGUI2DElement (string name, string file)
	{
		_name = name;
		_fileName = file;
		
		_MainTexture = ResourcesManager.Self.LoadGUITexture(_fileName);
		Root2D.Self.AddChild(this);
		
		UpdateMatrix();
		Width = _MainTexture.width;
		Height = _MainTexture.height;
		
		_Size = new Vector2( Width, Height);
        UpdateRectangle();
	}
	
	public override void Update() {
		
		// The name lookup repeats every frame until an object with targetGameObjectName exists.
		if (targetGameObject == null) {
			// try to find this gameObject
			targetGameObject = GameObject.Find(targetGameObjectName);
		}
		
		if (targetGameObject != null){
			
			Vector3 gameObjectOnScreen = Camera.main.WorldToScreenPoint(targetGameObject.transform.position);
			
			X = Mathf.Clamp(gameObjectOnScreen.x, 0, Screen.width - Width);
			// Screen y from WorldToScreenPoint is used as is, clamped to 0..Screen.height.
			Y = Mathf.Clamp(gameObjectOnScreen.y, 0, Screen.height);
        }
		base.Update();
	}
}
