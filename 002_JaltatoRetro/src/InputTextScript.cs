/*
 * Touch button that draws an IMGUI text area over its world position on each GUI pass. It raises
 * InputText when the user types a newline and can switch to a read-only label.
 */
using UnityEngine;

public class InputTextScript : TouchButton {
	
	public string InputString =  string.Empty;
	
	public static GUIStyle myStyle;
	
	private static Texture2D bgTexture;

	public event MouseEvent InputText;
	
	protected bool _returnDown=false;

	protected bool _transformedToLabel=false;
	
	public override void Start () {
		// Style and background texture are static, built once by the first instance and shared by
		// every later one.
		if (myStyle == null){
			myStyle = new GUIStyle();
			myStyle.font = Resources.Load("GUI/Fonts/Mat/verdana") as Font;
			
			myStyle.normal = GUIStyle.none.normal;
			myStyle.onNormal = GUIStyle.none.onNormal;
			myStyle.onActive = GUIStyle.none.onActive;
			myStyle.wordWrap = true;
			bgTexture = Resources.Load("GUI/Textures/textField") as Texture2D;
		}
		Transform child = gameObject.transform.FindChild("Content-Text");
		if (child != null){
			child.Translate(0,10,0);
		}
		
	}
	/// <summary>
	/// This empty override keeps the base input polling from running for this field.
	/// </summary>
	public override void Update () {
		
	}

	void OnGUI ()
    {
        Vector2 p = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        int numCharsToShow = 300;
        
		int h = 20 + (int)(transform.localScale.y*1f);
        // Screen y is flipped because GUI rects start at the top; the rect is 300 px wide and
        // centred on the object, so p.x 400 gives x 250.
        Rect r = new Rect(p.x - numCharsToShow/2,Screen.height - p.y + 2,numCharsToShow,h);
		
		Rect rMargin = new Rect(r.x-5,r.y-5,r.width+10,r.height+10);
		GUI.DrawTexture(rMargin,bgTexture);

		if (!_transformedToLabel){
	        InputString = GUI.TextArea(r, InputString, 255,myStyle);
	
			// A newline means Enter was pressed; it is removed before the event fires, so the text
			// stays on one line with at most 255 characters.
			if (InputString.Contains("\n")){
				InputString = InputString.Replace("\n","");
				if (InputText != null){
					InputText(this,null);
				}
	
			}
		}else{
			GUI.Label(r, InputString,myStyle);
		}
			
        
    }
	
	public void TransformToLabel(){
		_transformedToLabel = true;
	}
	
	
}
