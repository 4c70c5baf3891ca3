/*
 * Reveals a TextMesh's text one character at a time, every waitPerChar seconds, once the
 * PrillaCoso on COSOPLANE reports done; Start stores the text and blanks the mesh.
 */
using System;
using UnityEngine;

public class TextMagic : MonoBehaviour
{
    public float waitPerChar;

    private int curChar;
    private TextMesh tm;
    private String myText;

    private float elapsed;

    private PrillaCoso prillaCoso;
	// Use this for initialization
	void Start ()
	{
	    tm = GetComponent<TextMesh>();
	    myText = tm.text;
	    tm.text = String.Empty;

	    prillaCoso = GameObject.Find("COSOPLANE").GetComponent<PrillaCoso>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Unity's bool conversion also treats a destroyed component as false.
	    if (!prillaCoso)
	    {
	        return;
	    }
        if (!prillaCoso.done)
	    {
	        return;
	    }

	    elapsed += Time.deltaTime;
        

	    if (elapsed > waitPerChar)
	    {
	        if (curChar < myText.Length)
	        {
	            // Time resets only when a character is added, so each character waits a full
	            // waitPerChar.
	            elapsed = 0;
                tm.text += myText[curChar];
                curChar++;
	        }


	    }
	}
}
