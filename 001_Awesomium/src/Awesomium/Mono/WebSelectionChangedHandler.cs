/*
 * Declares the callback signature that receives a WebSelectionEventArgs along with its sender.
 */
namespace Awesomium.Mono
{
	public delegate void WebSelectionChangedHandler(object sender, WebSelectionEventArgs e);
}
