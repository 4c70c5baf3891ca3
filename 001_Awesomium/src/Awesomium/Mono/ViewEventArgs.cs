/*
 * Event data for the view notifications raised by WebTexture, each built once from the values a
 * native callback reports. SelectLocalFiles and JavascriptDialog are cancellable and carry the
 * handler's answer back to the view.
 */
using System;
using System.ComponentModel;

namespace Awesomium.Mono {
    /// Event data for the start of a navigation.
    public class BeginNavigationEventArgs : UrlEventArgs {
        string frameName;

        public BeginNavigationEventArgs(string url, string frameName) : base(url) {
            this.frameName = frameName;
        }

        public string FrameName {
            get { return frameName; }
        }
    }

    /// Event data for the first resource of a page beginning to load.
    public class BeginLoadingEventArgs : UrlEventArgs {
        string frameName;
        int statusCode;
        string mimeType;

        public BeginLoadingEventArgs(string url, string frameName, int statusCode, string mimeType) : base(url) {
            this.frameName = frameName;
            this.statusCode = statusCode;
            this.mimeType = mimeType;
        }

        public string FrameName {
            get { return frameName; }
        }

        public int StatusCode {
            get { return statusCode; }
        }

        public string MimeType {
            get { return mimeType; }
        }
    }

    public class ChangeCursorEventArgs : EventArgs {
        CursorType cursorType;

        public ChangeCursorEventArgs(CursorType cursorType) {
            this.cursorType = cursorType;
        }

        public CursorType CursorType {
            get { return cursorType; }
        }
    }

    public class ChangeKeyboardFocusEventArgs : EventArgs {
        bool isFocused;

        public ChangeKeyboardFocusEventArgs(bool isFocused) {
            this.isFocused = isFocused;
        }

        public bool IsFocused {
            get { return isFocused; }
        }
    }

    public class ChangeToolTipEventArgs : EventArgs {
        string toolTip;

        public ChangeToolTipEventArgs(string toolTip) {
            this.toolTip = toolTip;
        }

        public string ToolTip {
            get { return toolTip; }
        }
    }

    public class ChangeHistoryEventArgs : EventArgs {
        int backCount;
        int forwardCount;

        public ChangeHistoryEventArgs(int backCount, int forwardCount) {
            this.backCount = backCount;
            this.forwardCount = forwardCount;
        }

        public int BackCount {
            get { return backCount; }
        }

        public int ForwardCount {
            get { return forwardCount; }
        }
    }

    public class ReceiveTitleEventArgs : EventArgs {
        string title;
        string frameName;

        public ReceiveTitleEventArgs(string title, string frameName) {
            this.title = title;
            this.frameName = frameName;
        }

        public string Title {
            get { return title; }
        }

        public string FrameName {
            get { return frameName; }
        }
    }

    public class JSConsoleMessageEventArgs : EventArgs {
        string message;
        int lineNumber;
        string source;

        public JSConsoleMessageEventArgs(string message, int lineNumber, string source) {
            this.message = message;
            this.lineNumber = lineNumber;
            this.source = source;
        }

        public string Message {
            get { return message; }
        }

        public int LineNumber {
            get { return lineNumber; }
        }

        public string Source {
            get { return source; }
        }
    }

    public class JSCallbackEventArgs : EventArgs {
        string objectName;
        string callbackName;
        JSValue[] arguments;

        public JSCallbackEventArgs(string objectName, string callbackName, JSValue[] arguments) {
            this.objectName = objectName;
            this.callbackName = callbackName;
            this.arguments = arguments;
        }

        public string ObjectName {
            get { return objectName; }
        }

        public string CallbackName {
            get { return callbackName; }
        }

        public JSValue[] Arguments {
            get { return arguments; }
        }
    }

    public class UpdateImeEventArgs : EventArgs {
        IMEState state;
        AweRect caretRect;

        public UpdateImeEventArgs(IMEState state, AweRect caretRect) {
            this.state = state;
            this.caretRect = caretRect;
        }

        public IMEState State {
            get { return state; }
        }

        public AweRect CaretRect {
            get { return caretRect; }
        }
    }

    public class ScrollDataEventArgs : EventArgs {
        ScrollData scrollData;

        public ScrollDataEventArgs(ScrollData scrollData) {
            this.scrollData = scrollData;
        }

        public ScrollData ScrollData {
            get { return scrollData; }
        }
    }

    /// A file chooser request; the handler answers through SelectedFiles or cancels it.
    public class SelectLocalFilesEventArgs : CancelEventArgs {
        bool selectMultipleFiles;
        string title;
        string defaultPath;
        string[] selectedFiles;

        public SelectLocalFilesEventArgs(bool selectMultipleFiles, string title, string defaultPath) {
            this.selectMultipleFiles = selectMultipleFiles;
            this.title = title;
            this.defaultPath = defaultPath;
        }

        public bool SelectMultipleFiles {
            get { return selectMultipleFiles; }
        }

        public string Title {
            get { return title; }
        }

        public string DefaultPath {
            get { return defaultPath; }
        }

        public string[] SelectedFiles {
            get { return selectedFiles; }
            set { selectedFiles = value; }
        }
    }

    /// A JavaScript dialog; like a login request it starts cancelled until a handler answers it.
    public class JavascriptDialogEventArgs : CancelEventArgs {
        int dialogId;
        JSDialogFlags dialogFlags;
        string message;
        string defaultPrompt;
        string frameUrl;
        string prompt;

        public JavascriptDialogEventArgs(int dialogId, JSDialogFlags dialogFlags, string message, string defaultPrompt, string frameUrl)
            : base(true) {
            this.dialogId = dialogId;
            this.dialogFlags = dialogFlags;
            this.message = message;
            this.defaultPrompt = defaultPrompt;
            this.frameUrl = frameUrl;
            this.prompt = defaultPrompt;
        }

        internal int GetDialogId() {
            return dialogId;
        }

        public JSDialogFlags DialogFlags {
            get { return dialogFlags; }
        }

        public string Message {
            get { return message; }
        }

        public string DefaultPrompt {
            get { return defaultPrompt; }
        }

        public string FrameURL {
            get { return frameUrl; }
        }

        /// The text returned to a prompt dialog.
        public string Prompt {
            get { return prompt; }
            set { prompt = value; }
        }
    }

    public class ResourceRequestEventArgs : EventArgs {
        ResourceRequest request;

        public ResourceRequestEventArgs(ResourceRequest request) {
            this.request = request;
        }

        public ResourceRequest Request {
            get { return request; }
        }
    }

    public class ResourceResponseEventArgs : UrlEventArgs {
        int statusCode;
        bool wasCached;
        long requestTimeMs;
        long responseTimeMs;
        long expectedContentSize;
        string mimeType;

        public ResourceResponseEventArgs(string url, int statusCode, bool wasCached, long requestTimeMs, long responseTimeMs, long expectedContentSize, string mimeType)
            : base(url) {
            this.statusCode = statusCode;
            this.wasCached = wasCached;
            this.requestTimeMs = requestTimeMs;
            this.responseTimeMs = responseTimeMs;
            this.expectedContentSize = expectedContentSize;
            this.mimeType = mimeType;
        }

        public int StatusCode {
            get { return statusCode; }
        }

        public bool WasCached {
            get { return wasCached; }
        }

        public long RequestTimeMs {
            get { return requestTimeMs; }
        }

        public long ResponseTimeMs {
            get { return responseTimeMs; }
        }

        public long ExpectedContentSize {
            get { return expectedContentSize; }
        }

        public string MimeType {
            get { return mimeType; }
        }
    }

    public class WebSelectionEventArgs : EventArgs {
        Selection selection;

        public WebSelectionEventArgs(Selection selection) {
            this.selection = selection;
        }

        public Selection Selection {
            get { return selection; }
        }
    }

    /// (WebCore.Initialize) Event data passed on when the core has started.
    public class CoreStartEventArgs : EventArgs {
    }
}
