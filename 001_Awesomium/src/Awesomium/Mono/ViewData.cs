/*
 * Small values a view hands out: its text selection, a running find request, the scroll data of
 * a frame, and the handles of an intercepted resource request and of the response given back.
 */
using System;

namespace Awesomium.Mono {
    /// A text selection in a page; Empty stands for no selection.
    public class Selection {
        public static readonly Selection Empty = new Selection(string.Empty, AweRect.Empty);

        string text;
        AweRect rect;

        public Selection(string text, AweRect rect) {
            this.text = text;
            this.rect = rect;
        }

        public string Text {
            get { return text; }
        }

        public AweRect Rect {
            get { return rect; }
        }

        public static bool operator ==(Selection a, Selection b) {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.text == b.text && a.rect == b.rect;
        }

        public static bool operator !=(Selection a, Selection b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return this == obj as Selection;
        }

        public override int GetHashCode() {
            return text.GetHashCode();
        }
    }

    /// The id, text and case rule of the search that FindNext continues.
    internal class FindRequest {
        int requestId;
        string searchString;
        bool caseSensitive;

        internal FindRequest(int requestId, string searchString, bool caseSensitive) {
            this.requestId = requestId;
            this.searchString = searchString;
            this.caseSensitive = caseSensitive;
        }

        internal int GetRequestId() {
            return requestId;
        }

        internal string GetSearchString() {
            return searchString;
        }

        internal bool IsCaseSensitive() {
            return caseSensitive;
        }
    }

    /// The scrollable size and scroll offset of a frame.
    public class ScrollData {
        int contentWidth;
        int contentHeight;
        int preferredWidth;
        int scrollX;
        int scrollY;

        public ScrollData(int contentWidth, int contentHeight, int preferredWidth, int scrollX, int scrollY) {
            this.contentWidth = contentWidth;
            this.contentHeight = contentHeight;
            this.preferredWidth = preferredWidth;
            this.scrollX = scrollX;
            this.scrollY = scrollY;
        }

        public int ContentWidth {
            get { return contentWidth; }
        }

        public int ContentHeight {
            get { return contentHeight; }
        }

        public int PreferredWidth {
            get { return preferredWidth; }
        }

        public int ScrollX {
            get { return scrollX; }
        }

        public int ScrollY {
            get { return scrollY; }
        }
    }

    /// A resource request the view is about to send; the native request stays owned by the view.
    public class ResourceRequest {
        IntPtr instance;

        internal ResourceRequest(IntPtr instance) {
            this.instance = instance;
        }
    }

    /// A response that replaces a requested resource, handed to the view by its native handle.
    public class ResourceResponse {
        IntPtr instance;

        internal ResourceResponse(IntPtr instance) {
            this.instance = instance;
        }

        internal IntPtr GetInstance() {
            return instance;
        }
    }
}
