/*
 * Holds the state of the last context-menu request as an observable model. Each property has a
 * private setter that stores a new value and raises a property-changed notification only when the
 * value actually differs. The two Update overloads are the only way to change state after
 * construction: one takes loose values and the other copies from ContextMenuEventArgs. Calling
 * either one raises a notification for each field that changed, not one per call. HasSelection has
 * no backing field; it is derived from the selection text and announced together with it.
 */
#region Using Directives

using System;


#endregion

namespace Awesomium.Mono {
    /// A convenience, observable model for ContextMenuEventArgs.
    public class WebViewContext : ViewModel {
        /// <summary>
        /// Backing fields read by the public getters; after construction they change only through
        /// the private setters, so change notification cannot be skipped.
        /// </summary>
        int mouse_x, mouse_y;
        MediaType type;
        MediaState media_state;
        string link_url, src_url, frame_url, selection_text;
        bool is_editable;
        EditFlags edit_flags;

        /// Initializes a new instance of WebViewContext
        public WebViewContext() {
            // The fields are set directly here, without notifications. A new model therefore
            // starts at zero coordinates with no media and no edit flags. Its strings are empty
            // rather than null, so HasSelection starts false.
            mouse_x = mouse_y = 0;
            type = MediaType.None;
            media_state = MediaState.None;
            edit_flags = EditFlags.Nothing;
            link_url = string.Empty;
            src_url = string.Empty;
            frame_url = string.Empty;
            selection_text = string.Empty;
            type = MediaType.None;
            is_editable = false;
        }

        /// Updates the context data.
        public void Update(int mouse_x, int mouse_y, MediaType type, MediaState media_state, string link_url, string src_url, string page_url, string frame_url, string selection_text, bool is_editable, EditFlags edit_flags) {
            // Assigns through the setters in a fixed order, so a listener notified of MouseX may
            // still see the old values of the later fields.
            MouseX = mouse_x;
            MouseY = mouse_y;
            Type = type;
            MediaState = media_state;
            LinkURL = link_url;
            SourceURL = src_url;
            FrameURL = frame_url;
            SelectionText = selection_text;
            IsEditable = is_editable;
            EditFlags = edit_flags;
        }

        /// Updates the context data from ContextMenuEventArgs.
        public void Update(ContextMenuEventArgs data) {
            // Copies the same fields as the other overload; data must not be null, because its
            // properties are read directly.
            MouseX = data.MouseX;
            MouseY = data.MouseY;
            Type = data.Type;
            MediaState = data.MediaState;
            LinkURL = data.LinkURL;
            SourceURL = data.SourceURL;
            FrameURL = data.FrameURL;
            SelectionText = data.SelectionText;
            IsEditable = data.IsEditable;
            EditFlags = data.EditFlags;
        }

        /// The horizontal coordinate where the mouse was last clicked
        public int MouseX {
            get { return mouse_x; }
            private set {
                // Equal values return early, so repeating an Update with the same data raises no
                // events; e.g. setting MouseX from 40 to 40 stays silent.
                if (mouse_x != value) {
                    mouse_x = value;
                    RaisePropertyChanged("MouseX");
                }
            }
        }

        /// The vertical coordinate where the mouse was last clicked
        public int MouseY {
            get { return mouse_y; }
            private set {
                if (mouse_y != value) {
                    mouse_y = value;
                    RaisePropertyChanged("MouseY");
                }
            }
        }

        /// The type of media currently selected in the context
        public MediaType Type {
            get { return type; }
            private set {
                if (type != value) {
                    type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        /// Media state
        public MediaState MediaState {
            get { return media_state; }
            private set {
                if (media_state != value) {
                    media_state = value;
                    RaisePropertyChanged("MediaState");
                }
            }
        }
    
        /// The link URL associated with the context (defined on element)
        public string LinkURL { 
            get { return link_url; }
            private set {
                // This is a case-sensitive, culture-aware comparison in which null sorts before
                // any string. Changing a value between null and empty therefore counts as a change
                // and raises a notification.
                if (string.Compare(link_url, value, false) != 0) {
                    link_url = value;
                    RaisePropertyChanged("LinkURL");
                }
            }
        }

        /// The source URL associated with the context (defined on element)
        public string SourceURL {
            get { return src_url; }
            private set {
                if (string.Compare(src_url, value, false) != 0) {
                    src_url = value;
                    RaisePropertyChanged("SourceURL");
                }
            }
        }

        /// The frame URL associated with the context (defined on element)
        public string FrameURL {
            get { return frame_url; }
            private set {
                if (string.Compare(frame_url, value, false) != 0) {
                    frame_url = value;
                    RaisePropertyChanged("FrameURL");
                }
            }
        }

        /// The selected text in the webpage
        public string SelectionText {
            get { return selection_text; }
            private set {
                if (string.Compare(selection_text, value, false) != 0) {
                    selection_text = value;
                    RaisePropertyChanged("SelectionText");
                    // HasSelection depends on selection_text, so it is announced here too. It
                    // fires on any text change, even from "a" to "b" where HasSelection stays
                    // true.
                    RaisePropertyChanged("HasSelection");
                }
            }
        }

        /// Whether the context has a selection (derived from SelectionText)
        public bool HasSelection {
            // Null and empty both mean no selection, so text set to null still gives false.
            get { return !string.IsNullOrEmpty(selection_text); }
        }

        /// Whether the context menu is for an editable element 
        public bool IsEditable {
            get { return is_editable; }
            private set {
                if (is_editable != value) {
                    is_editable = value;
                    RaisePropertyChanged("IsEditable");
                }
            }
        }
    
        /// Edit flags of the element (undo, redo, etc.)
        public EditFlags EditFlags {
            get { return edit_flags; }
            private set {
                if (edit_flags != value) {
                    edit_flags = value;
                    RaisePropertyChanged("EditFlags");
                }
            }
        }                
    }
}
