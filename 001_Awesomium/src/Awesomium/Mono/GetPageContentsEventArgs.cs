/*
 * Pairs a page URL, held by the UrlEventArgs base, with the HTML contents fetched for it; both are
 * fixed at construction and exposed read-only.
 */
using System;

namespace Awesomium.Mono
{
    /// <summary>
    /// Used as a parameter for the GetPageContentsCompleted event.
    /// </summary>
    public class GetPageContentsEventArgs : UrlEventArgs {
        private String m_pageContents;

        public GetPageContentsEventArgs(String url, String contents) : base(url) {
            m_pageContents = contents;
        }

        /// <summary>
        /// The HTML contents for the page at the URL.
        /// </summary>
        public String Contents { get { return m_pageContents; } }
    }
}
