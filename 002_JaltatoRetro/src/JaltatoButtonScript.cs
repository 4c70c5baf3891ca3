/*
 * A focusable button that shows focus by tinting the material of its own renderer, or of a child
 * named "Box_Background" if it has none. It plays a move sound once each time focus arrives and a
 * select sound on confirm. When focused, the material's "_Selected" shader value pulses.
 */
using UnityEngine;
using telvaTro.Accessibiliy;
using JaltatoRetro;

public class JaltatoButtonScript : StandardButtonScript
{
	public bool firstSelected;
	protected bool soundFlag;
	
	protected GameObject _targetGo;
	protected Renderer _targetRenderer;
	
	/// <summary>
	/// Opaque orange (RGB 1, 0.33, 0) used as the highlight tint.
	/// </summary>
	protected Color colorSelected = new Color(1, 0.33f, 0, 1); 
	
	public JaltatoButtonScript()
	{
		
	}
	
	public override void Start()
	{
		base.Start();
		if (firstSelected) {
			// Same as in JaltatoButtonNEWGUIScript: it mutes the move sound for the first selected
			// button.
			soundFlag = true;
			AccessibilityManager.Self.SetFocus(this);
		}
	}
	
	public override void Update()
	{
		base.Update();
		if (IsCurrent)
		{
			if (soundFlag == false)
			{
				JaltatoRetroAudio.Self.PlaySound("Menu_Move");
				soundFlag = true;
			}
		}
		else
		{
			// Clearing the flag while unfocused re-arms the move sound for the next time this
			// button becomes current.
			soundFlag = false;
		}
	}
	
	public override void OnAccessibilityKeyOk()
	{
		if (IsCurrent)
		{
			JaltatoRetroAudio.Self.PlaySound("Menu_Select");
		}
		
		base.OnAccessibilityKeyOk();
	}
	
	protected override void UpdateAccessibility()
	{
		// first identify the mesh renderer!
		#region Get Renderer & GameOject References
		if (_targetRenderer == null) {
			// The renderer is resolved once and cached: first the button's own, otherwise the one
			// on the "Box_Background" child.
			_targetGo = gameObject;
			_targetRenderer = _targetGo.renderer;
			
			if (_targetGo.renderer == null) {
				_targetGo = _targetGo.transform.FindChild("Box_Background").gameObject;
				_targetRenderer = _targetGo.renderer;
			}
		}
		#endregion
		
		#region Update Renderer Effects
		if (_targetRenderer != null) {
			// change the renderer color, creating a visual indication transition. e.g. highlighting
			Material _material = _targetRenderer.material;
			if (IsCurrent) {
				_material.color = colorSelected;
				// 1 + cos(10t)/2 swings between 0.5 and 1.5; it is only re-evaluated when
				// UpdateAccessibility is called, so the pulse advances at that rate.
				_material.SetFloat ("_Selected", 1f + Mathf.Cos (Time.time * 10) / 2);
			} else {
				// Losing focus restores a white tint and sets "_Selected" to 0.
				_material.color = Color.white;
				_material.SetFloat ("_Selected", 0f);
			}
		}
		#endregion
	}
}
