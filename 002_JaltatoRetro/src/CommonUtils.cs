/*
 * Static helpers for text and scene objects. WordWrap splits text into tokens with Explode and
 * rebuilds it with line breaks at a given width. HTMLEscapeCharEncode swaps a fixed set of
 * entities for characters. The recursive methods walk a GameObject's children to toggle renderers
 * and lights or to set render queues. The remaining methods parse key=value strings, colours and
 * vectors.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

public class CommonUtils
{
    /// <summary>
    /// Separators used by Explode: whitespace becomes its own token, and '-' stays attached to the
    /// word before it.
    /// </summary>
    private static char[] splitChars = new char[] { ' ', '-', '\t', '\n' };

    public static string WordWrap(string str, int width)
    {

        // For "hello world" this yields "hello", " ", "world"; null input gives null.
        string[] words = Explode(str, splitChars);

        if (words == null) return null;

        int curLineLength = 0;
        StringBuilder strBuilder = new StringBuilder();
        // Example with width 5: "hello" fills the line to length 5. The following " " would make
        // 6, so a newline is added and the space trims to nothing. "world" then starts the new
        // line, giving "hello", newline, "world".
        for (int i = 0; i < words.Length; ++i)
        {
            string word = words[i];
            // If adding the new word to the current line would be too long,
            // then put it on a new line (and split it up if it's too long).
            if (curLineLength + word.Length > width)
            {
                // Only move down to a new line if we have text on the current line.
                // Avoids situation where wrapped whitespace causes emptylines in text.
                if (curLineLength > 0)
                {
                    strBuilder.Append(System.Environment.NewLine);
                    curLineLength = 0;
                }

                // If the current word is too long to fit on a line even on it's own then
                // split the word up.
                while (word.Length > width)
                {
                    // Each pass emits width-1 characters plus a hyphen, so with width 4 "abcdefgh"
                    // becomes "abc-", "def-", then "gh". Width must be at least 2 for this loop to
                    // shorten the word.
                    strBuilder.Append(word.Substring(0, width - 1) + "-");
                    word = word.Substring(width - 1);

                    strBuilder.Append(System.Environment.NewLine);
                }

                // Remove leading whitespace from the word so the new line starts flush to the left.
                word = word.TrimStart(new char[] { });
            }
            // TrimStart with an empty char array strips all leading whitespace, so a wrapped space
            // becomes an empty string and adds nothing to the new line.
            strBuilder.Append(word);
            curLineLength += word.Length;

            // A newline token already ends the line, so the length count starts over.
            if (word == "\n")
            {
                curLineLength = 0;
            }

        }
        return strBuilder.ToString();
    }

    private static string[] Explode(string str, char[] splitChars)
    {
        if (str == null) return null;
        List<string> parts = new List<string>();
        int startIndex = 0;
        while (true)
        {
            // Example: "well-known state" gives "well-", "known", " ", "state". Two separators in
            // a row produce an empty token between them.
            int index = str.IndexOfAny(splitChars, startIndex);

            if (index == -1)
            {
                parts.Add(str.Substring(startIndex));
                return parts.ToArray();
            }

            string word = str.Substring(startIndex, index - startIndex);
            char nextChar = str.Substring(index, 1)[0];
            // Dashes and the likes should stick to the word occuring before it. Whitespace doesn't have to.
            if (char.IsWhiteSpace(nextChar))
            {
                parts.Add(word);
                parts.Add(nextChar.ToString());
            }
            else
            {
                parts.Add(word + nextChar);
            }

            startIndex = index + 1;
        }
    }

    public static string HTMLEscapeCharEncode(string str)
    {

        // Replacements run in this order over the whole string, and each entity is replaced
        // wherever it occurs.
        str = str.Replace("&nbsp;", "\u00a0"); // fixed space

        str = str.Replace("&deg;", "°");

        str = str.Replace("&acute;", "´"); // Accute Accent

        str = str.Replace("&Agrave;", "À");
        str = str.Replace("&Aacute;", "Á");
        str = str.Replace("&Egrave;", "È");
        str = str.Replace("&Eacute;", "É");
        str = str.Replace("&Igrave;", "Ì");
        str = str.Replace("&Iacute;", "Í");
        str = str.Replace("&Ograve;", "Ò");
        str = str.Replace("&Oacute;", "Ó");
        str = str.Replace("&Ugrave;", "Ù");
        str = str.Replace("&Uacute;", "Ú");
        str = str.Replace("&Yacute;", "Ý");
        str = str.Replace("&agrave;", "à");
        str = str.Replace("&aacute;", "á");
        str = str.Replace("&egrave;", "è");
        str = str.Replace("&eacute;", "é");
        str = str.Replace("&igrave;", "ì");
        str = str.Replace("&iacute;", "í");
        str = str.Replace("&ograve;", "ò");
        str = str.Replace("&oacute;", "ó");
        str = str.Replace("&ensp;", "\u2002");
        str = str.Replace("&emsp;", "\u2003");
        
        str = str.Replace("&apos;", "'"); // apostrophe
        str = str.Replace("&br;", "\n\r");

        return str;
    }

    public static void RecursiveGameObjectActivate(GameObject go, bool active)
    {
        // Any object whose name contains SCENEITEM is skipped together with its whole subtree.
        if (go.name.Contains("SCENEITEM")) { return; }
        if (go.renderer != null)
        {
            go.renderer.enabled = active;
        }
        if (go.light != null)
        {
            go.light.enabled = active;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            RecursiveGameObjectActivate(go.transform.GetChild(i).gameObject, active);
        }
    }

    /// <summary>
    /// The root is toggled without the name check, but its children go through
    /// RecursiveGameObjectActivate, so SCENEITEM objects below the root are still skipped.
    /// </summary>
    public static void RecursiveGameObjectActivateNoFilter(GameObject go, bool active)
    {
        if (go.renderer != null)
        {
            go.renderer.enabled = active;
        }
        if (go.light != null)
        {
            go.light.enabled = active;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            RecursiveGameObjectActivate(go.transform.GetChild(i).gameObject, active);
        }
    }

    public static void RecursiveGameObjectRenderQueue(GameObject go, int renderQueueOrder)
    {
        // Reading renderer.material gives this renderer its own material instance, so the queue
        // change affects only this object.
        if (go.renderer != null && go.renderer.material != null)
        {
            go.renderer.material.renderQueue = renderQueueOrder;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            RecursiveGameObjectRenderQueue(go.transform.GetChild(i).gameObject, renderQueueOrder);
        }
    }

    public static Dictionary<string, string> GetKeyValueFromQueryString(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new Dictionary<string, string>();
        }

        Dictionary<string, string> properties = new Dictionary<string, string>();
        // The string is split on '&', and each pair is trimmed and split on '='. The text before
        // the first '=' becomes the key, and the text up to any second '=' becomes the value. A
        // later duplicate key overwrites an earlier one, and a pair without '=' throws
        // IndexOutOfRangeException.
        string[] data = str.Split('&');

        foreach (string prop in data)
        {
            string[] currentProp = prop.Trim().Split('=');
            properties[currentProp[0]] = currentProp[1];
        }

        return properties;
    }

    public static Dictionary<string, string> GetKeyValueFromCSV(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new Dictionary<string, string>();
        }

        Dictionary<string, string> properties = new Dictionary<string, string>();
        string[] data = str.Split(';');

        foreach (string prop in data)
        {
            // Empty pieces, such as the one after a trailing ';', are skipped, and pieces are not
            // trimmed.
            if (prop == string.Empty) continue;
            string[] currentProp = prop.Split('=');
            properties[currentProp[0]] = currentProp[1];
        }

        return properties;
    }

    public static Color GetColorFromCSV(string colorString)
    {
        // Components are 0–255 values in r,g,b,a order, so "255,0,0,255" gives opaque red
        // (1,0,0,1).
        string[] data = colorString.Split(',');
        return new Color(float.Parse(data[0], CultureInfo.InvariantCulture) / 255f,
                        float.Parse(data[1], CultureInfo.InvariantCulture) / 255f,
                        float.Parse(data[2], CultureInfo.InvariantCulture) / 255f,
                        float.Parse(data[3], CultureInfo.InvariantCulture) / 255f);
    }

    public static Vector3 GetVector3FromCSV(string vectorString)
    {
        // Expects three comma-separated floats, e.g. "1,2.5,0" gives (1, 2.5, 0). float.Parse uses
        // the invariant culture's decimal separator.
        string[] data = vectorString.Split(',');

        return new Vector3(
                        float.Parse(data[0], CultureInfo.InvariantCulture),
                        float.Parse(data[1], CultureInfo.InvariantCulture),
                        float.Parse(data[2], CultureInfo.InvariantCulture));
    }
}
