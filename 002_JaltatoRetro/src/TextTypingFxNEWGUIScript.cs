/*
 * Types a label's text out one character at a time: restart stores the full text and clears the
 * label, Update appends the next character once more than waitPerChar seconds have passed, and
 * complete shows everything at once.
 */
using UnityEngine;

public class TextTypingFxNEWGUIScript : MonoBehaviour {

    public float waitPerChar = 0.05f;
    private int curChar;
    public EvilGuiLabel tm;
    private string myText;
    private float elapsed;
	// Use this for initialization
	void Start () {
		if (tm == null) {
			// Falls back to a label on the same object when none was assigned in the inspector.
			tm = gameObject.GetComponent<EvilGuiLabel>();
		}
        restart(tm.text);
	}
	
    public void complete() {
        curChar = myText.Length;
        tm.text = myText;
        tm.setText(tm.text);
    }

    public bool isComplete() {
        return (curChar >= myText.Length);
    }

    public void restart(string text) {
        if (text == null)
			text = string.Empty;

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
            // Resetting to zero rather than subtracting allows at most one character per frame, so
            // slow frames slow the typing.
            elapsed = 0;
            tm.text = (tm.text + myText[curChar]);
            tm.setText(tm.text);
            curChar += 1;
        }
	}
}
