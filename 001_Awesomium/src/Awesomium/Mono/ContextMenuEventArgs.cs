/*
 * Carries a snapshot of a context-menu request: the mouse position, the kind and state of the
 * clicked media node, the link, source and frame URLs, any selected text and the edit abilities of
 * the node. The constructor copies every value once and forwards the page URL to the UrlEventArgs
 * base, so all of this stays fixed afterwards. Handled is the only value a listener can change,
 * which lets a handler tell whoever raised the event that it dealt with the menu.
 */
using System;

namespace Awesomium.Mono
{
    /// <summary>
    /// Used as a parameter for the ShowContextMenu event.
    /// All data is read-only, excepting the Handled
    /// property which can be set to mark the event as Handled.
    /// </summary>
    public class ContextMenuEventArgs: UrlEventArgs {
        /// <summary>
        /// Mouse coordinates exactly as handed to the constructor, with no conversion or range
        /// check applied.
        /// </summary>
        private Int32 m_x, m_y;
        private MediaType m_type;
        private MediaState m_mediaState;
        /// <summary>
        /// The page URL is not kept here because it goes to the base class. These fields hold the
        /// link, image source, frame and selection strings exactly as given, null included.
        /// </summary>
        private String m_linkUrl, m_srcUrl, m_frameUrl, m_selection;
        private Boolean m_editable;
        private EditFlags m_editFlags;
        /// <summary>
        /// The constructor never assigns this field, so every new instance starts with Handled
        /// false until a listener sets it.
        /// </summary>
        private Boolean m_handled;

        /// <summary>
        /// Parameter order differs from field order: page_url sits between src_url and frame_url,
        /// and it is the only argument forwarded to the base constructor.
        /// </summary>
        public ContextMenuEventArgs(Int32 mouse_x, Int32 mouse_y, MediaType type, MediaState media_state, String link_url,
            String src_url, String page_url, String frame_url, String selection_text, Boolean is_editable,
            EditFlags edit_flags) : base(page_url) 
        {
            m_x = mouse_x;
            m_y = mouse_y;
            m_type = type;
            m_mediaState = media_state;
            m_linkUrl = link_url;
            m_srcUrl = src_url;
            m_frameUrl = frame_url;
            m_selection = selection_text;
            m_editable = is_editable;
            m_editFlags = edit_flags;
        }

        /// <summary>
        /// The X mouse position at the point of the context-menu request.
        /// </summary>
        public Int32 MouseX { get { return m_x; } }

        /// <summary>
        /// The Y mouse position at the point of the context-menu request.
        /// </summary>
        public Int32 MouseY { get { return m_y; } }

        /// <summary>
        /// One of the values specified in the MediaType enum, indicating
        /// the type of node that was clicked
        /// </summary>
        public MediaType Type { get { return m_type; } }

        /// <summary>
        /// If the media was a Video or Audio file, this will contain
        /// the MediaState (i.e. playing/paused) of the media.
        /// </summary>
        public MediaState MediaState { get { return m_mediaState; } }

        /// <summary>
        /// If the node that was clicked is a link, this will contain
        /// the full url of the link, otherwise it will be an empty string.
        /// </summary>
        public String LinkURL { get { return m_linkUrl; } }

        /// <summary>
        /// If the node that was clicked is an image, this will contain the full url
        /// of the image, otherwise it will be an empty string.
        /// </summary>
        public String SourceURL { get { return m_srcUrl; } }

        /// <summary>
        /// If the root of the node tree that the context-menu was
        /// requested on was not the main page (i.e. a frame),
        /// this will contain the url of the frame, otherwise it
        /// will be an empty string.
        /// </summary>
        public String FrameURL { get { return m_frameUrl; } }

        /// <summary>
        /// If the node that was clicked was a text selection, this will
        /// contain the selected text.
        /// </summary>
        public String SelectionText { get { return m_selection; } }

        /// <summary>
        /// If the node that was clicked was editable, (i.e. a text field),
        /// this will be set to True.
        /// </summary>
        public Boolean IsEditable { get { return m_editable; } }

        /// <summary>
        /// If the context-menu request was requested on an editable node
        /// (e.g. IsEditable is true), this will contain
        /// one or several flags specifying the actions that can be
        /// performed on the edit-field.
        /// </summary>
        public EditFlags EditFlags { get { return m_editFlags; } }

        /// <summary>
        /// Set this property to True to mark the event as Handled.
        /// </summary>
        public Boolean Handled { get { return m_handled; } set { m_handled = value; } }
    }
}
