/*
 * Event data naming the plugin that crashed; the constructor stores the name as given, null
 * included, and it cannot be changed afterwards.
 */
using System;

namespace Awesomium.Mono
{
    /// <summary>
    /// Used as a parameter for the PluginCrashed event.
    /// </summary>
    public class PluginCrashedEventArgs : EventArgs {
        private String m_pluginName;

        public PluginCrashedEventArgs(String pluginName) 
        {
            m_pluginName = pluginName;
        }

        /// <summary>
        /// The name of the plugin that crashed.
        /// </summary>
        public String PluginName { get { return m_pluginName; } }
    }
}
