using System.Collections.ObjectModel;
using WebViewEvents;

namespace WebViewBindings
{
	internal class WebViewListenerMap : KeyedCollection<nint, IWebViewEventHandler>
	{
		protected override nint GetKeyForItem(IWebViewEventHandler item)
		{
			return item.Instance;
		}
		/// <summary>
		/// Threshold zero builds the handle lookup dictionary when the first listener is added.
		/// </summary>
		public WebViewListenerMap() : base(null, 0)
		{
			Startup.CoreInitializer.Initialize();
		}
	}
}
