/*
 * Reveals a TextMesh's starting text one character per update once elapsed time exceeds
 * waitPerChar; Restart clears the mesh and begins again with new text.
 */
using UnityEngine;

public class TextTypingFxScript : MonoBehaviour {

    /// <summary>
    /// At the default of 0 any frame with positive delta time passes the check, so one character
    /// appears per frame.
    /// </summary>
    public float waitPerChar = 0f;
    private int curChar;
    private TextMesh tm;
    private string myText;
    private float elapsed;
	// Use this for initialization
	void Start () {
        tm = GetComponent<TextMesh>();
        Restart(tm.text);
	}
	
    public void Restart(string text) {
        myText = text;

        if (tm != null)
            tm.text = string.Empty;

        elapsed = 0;
        curChar = 0;

    }
	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;
        if (elapsed > waitPerChar && curChar < myText.Length) {
            elapsed = 0;
            tm.text = (tm.text + myText[curChar]);
            curChar += 1;
        }
	}
}
