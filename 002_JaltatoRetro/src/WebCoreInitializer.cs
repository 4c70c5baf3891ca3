/*
 * Starts the web engine once, with cache and cookies kept, and skips this if another component has
 * already started it.
 */
using UnityEngine;
using Awesomium.Mono;
using Awesomium.Unity;

public class WebCoreInitializer : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
    {
        if (!WebCore.IsRunning)
        {
            var settings = new WebCoreConfig();
            settings.SaveCacheAndCookies = true;
            WebCore.Initialize(settings);
        }
	}
}
