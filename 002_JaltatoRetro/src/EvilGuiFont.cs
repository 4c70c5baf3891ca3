/*
 * Loads a bitmap font from a text descriptor of space-separated key=value tokens. It builds a
 * table mapping each glyph string to its pixel rectangle, offsets, advance and four texture UV
 * corners. Parsing runs lazily on the first getBaseSize or getChar call and sets loaded, so it
 * happens only once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// loadFont stores the rectangle and UV corners already widened by one pixel on each side.
/// </summary>
public class EvilGuiChar
{
    public int      id;
    public int      x;
    public int      y;
    public int      width;
    public int      height;
    public int      xoffset;
    public int      yoffset;
    public int      xadvance;
    public Vector2  uv1;
    public Vector2  uv2;
    public Vector2  uv3;
    public Vector2  uv4;
    public string   letter;

}

[System.Serializable]
public class EvilGuiFont 
{
    public string fontName;
    public TextAsset fontDescriptionFile;
    public Texture2D fontTexture;
    public bool loaded = false;
    protected   int     baseSize;
    public      Dictionary<string, EvilGuiChar> charTable;

    public float getBaseSize()
    {
        if(!loaded) loadFont();
        return baseSize;
    }

    public void loadFont()
    {
        string[] desc       = fontDescriptionFile.text.Split(new char[] { '\n'});
        charTable           = new Dictionary<string, EvilGuiChar>();
        
        // The third token of the first line holds the base size, read from the text after '='.
        string[] basedesc   = desc[0].Split(new char[] {' '});
        baseSize            = System.Convert.ToInt32( (basedesc[2].Split(new char[] {'='}).GetValue(1) as string) );


        // Tokens four and five of the second line give the texture width and height, which are
        // used to normalise the UVs.
        string[] textureDesc= desc[1].Split(new char[] {' '});
        int scaleW          = System.Convert.ToInt32( (textureDesc[3].Split(new char[] {'='}).GetValue(1) as string) );
        int scaleH          = System.Convert.ToInt32( (textureDesc[4].Split(new char[] {'='}).GetValue(1) as string) );

        foreach(string line in desc)
        {
            string[] pars = line.Split(new char[] {' '});
            if(pars[0] == "char")
            {
                EvilGuiChar c = new EvilGuiChar();
                c.id        = System.Convert.ToInt32( (pars[1].Split(new char[] {'='}).GetValue(1) as string) );
                // Widens the glyph by one pixel on every side: x and y minus 1, width and height
                // plus 2. The offsets rise by 1 so the glyph stays in place.
                c.x         = System.Convert.ToInt32( (pars[2].Split(new char[] {'='}).GetValue(1) as string) )-1;
                c.y         = System.Convert.ToInt32( (pars[3].Split(new char[] {'='}).GetValue(1) as string) )-1;
                c.width     = System.Convert.ToInt32( (pars[4].Split(new char[] {'='}).GetValue(1) as string) )+2;
                c.height    = System.Convert.ToInt32( (pars[5].Split(new char[] {'='}).GetValue(1) as string) )+2;
                c.xoffset   = System.Convert.ToInt32( (pars[6].Split(new char[] {'='}).GetValue(1) as string) )+1;
                c.yoffset   = System.Convert.ToInt32( (pars[7].Split(new char[] {'='}).GetValue(1) as string) )+1;
                c.xadvance  = System.Convert.ToInt32( (pars[8].Split(new char[] {'='}).GetValue(1) as string) );
                // The value after the first '=' is quoted. The trailing carriage return and both
                // quotes are removed, and the name "space" becomes a blank.
                c.letter    =  pars[11].Split(new char[] {'='}, 2).GetValue(1) as string;
                c.letter    = c.letter.Replace("\r", string.Empty);
                c.letter    = c.letter.Substring(1, c.letter.Length-2);
                if(c.letter == "space") c.letter = " ";
                // V is flipped because texture coordinates start at the bottom. Example: x 9, y 19
                // and width 10 in a 256-pixel texture give uv1 (0.035, 0.926) and uv2.x 0.074.
                c.uv1       = new Vector2((float)c.x/(float)scaleW, 1f - (float)c.y/(float)scaleH);
                c.uv2       = new Vector2( ( (float)c.x + (float)c.width ) / (float)scaleW, 1f -  (float)c.y/(float)scaleH);
                c.uv3       = new Vector2((float)c.x/(float)scaleW,1f - ((float)c.y + (float)c.height) / (float)scaleH);
                c.uv4       = new Vector2(((float)c.x + (float)c.width) / (float)scaleW, 1f - ((float)c.y + (float)c.height) / (float)scaleH);
                              
                // Dictionary.Add throws if two char lines carry the same letter.
                charTable.Add(c.letter, c); 
            }
        }
        loaded = true;
    }

    public EvilGuiChar getChar(string _char)
    {
        if(!loaded) loadFont();
        if(charTable.ContainsKey(_char))
        {
            return charTable[_char];
        }
        else
        {
            // Unknown characters fall back to the "?" glyph, so the descriptor must contain it.
            return charTable["?"];
        }
    }
}
