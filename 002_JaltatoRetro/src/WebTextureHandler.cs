/*
 * Attaches to a WebTexture on the same object and loads any external link it raises into that same
 * texture instead of leaving the page. With no WebTexture present, nothing is hooked up.
 */
using UnityEngine;
using Awesomium.Mono;
using Awesomium.Unity;

public class WebTextureHandler : MonoBehaviour 
{
    WebTexture webTexture;

	// Use this for initialization
	void Start () 
    {
        webTexture = GetComponent<WebTexture>();

        if (webTexture != null)
        {
            webTexture.OpenExternalLink += new OpenExternalLinkEventHandler(OnOpenExternalLink);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// The requested address is logged and then loaded into the same web texture.
    /// </summary>
    void OnOpenExternalLink(object sender, OpenExternalLinkEventArgs e)
    {
        Debug.Log(
            string.Format("Navigating to: {0}", e.Url));

        webTexture.LoadURL(e.Url);
    }
}
