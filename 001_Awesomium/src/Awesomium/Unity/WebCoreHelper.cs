/*
 * A Unity behaviour that updates the browser core on a repeating timer and shuts the core down
 * when a built player quits.
 */
using System;

using Awesomium.Mono;
using UnityEngine;

namespace Awesomium.Unity {
    [Serializable]
    class WebCoreHelper : MonoBehaviour { //WebCore Helper Class
        //stops re-starts of helper class
        static volatile bool isRunning = false;
        void Start() {
            // The name check is case-sensitive and works with the static flag: only the first
            // helper with the expected name runs, and every other copy destroys itself.
            if (!isRunning && string.Compare(gameObject.name, "WebCoreHelperInstance", false) == 0) {
                isRunning = true;
                // The period is treated as milliseconds; e.g. 20 gives a Tick every 0.02 s.
                InvokeRepeating("Tick", 0.0f, WebCore.AutoUpdatePeriod / 1000.0f);
                Debug.Log("Started WebCoreHelper!");
            } else {
                Destroy(this);
                Debug.LogError("Attempted to manually add a WebCoreHelper. WebCoreHelper is automatically loaded by the WebCore.");
            }
        }

        //Shuts the core down when scene is stopped.
        void OnApplicationQuit() {
            if (WebCore.IsRunning && !Application.isEditor) {
                WebCore.Shutdown();
                Debug.Log("WebCore Shutdown!");
            }
        }

        void Tick() {
            WebCore.Update();
        }
    }
}
