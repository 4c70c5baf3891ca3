/*
 * Shows a text label with a single TextMesh. Its font is loaded from Resources once, in the
 * constructor. The constructor also adds a renderer whose material uses the font's texture, a box
 * collider, and the GUI layer. Setting Text or Size pushes text, character size and alignment to
 * the TextMesh through UpdateText.
 */
using UnityEngine;
using telvaTro.Factories;

namespace telvaTro.GUI3D
{
    public class GUI3DText : GUI3DGadget, IGUIGadget, IGUIText
    {
        protected TextMesh _textMesh;
        protected MeshRenderer _meshRenderer;
        protected string _text = string.Empty;
        protected float _size = 1f;
        /// <summary>
        /// Read only by the constructor, so changing FontName later leaves the loaded font
        /// unchanged.
        /// </summary>
        protected string _fontName = "GUI/Fonts/Mat/verdanab"; 
        /// <summary>
        /// A new Align value takes effect on the next Text or Size assignment, through UpdateText.
        /// </summary>
        protected string _align = "center";

        public GUI3DText()
        {
            _textMesh = _gameObject.AddComponent(typeof(TextMesh)) as TextMesh;
            Font myFont = Resources.Load(_fontName) as Font;
            _textMesh.font = myFont;
            UpdateAlign();

            Material mat = new Material(Shader.Find("GUI/Text Shader no ztest"));
            // The material reuses the font's glyph texture, so the renderer draws the loaded
            // font's characters.
            mat.mainTexture = _textMesh.font.material.mainTexture;
            _meshRenderer = _gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
            _meshRenderer.material = mat;

            _gameObject.AddComponent(typeof(BoxCollider));
            _gameObject.layer = LayerMask.NameToLayer("GUI");
        }

        #region Properties
        public string Text
        {
            get { return _text; }
            set { _text = value; UpdateText(); }
        }

        public float Size
        {
            get { return _size; }
            set { _size = value; UpdateText(); }
        }
        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }
        public string Align
        {
            get { return _align; }
            set { _align = value; }
        }

        #endregion Properties
        #region Protected Methods
        protected void UpdateAlign()
        {
            // Only "center" and "left" are recognised. Any other value leaves the anchor and
            // alignment as they were.
            if (_align == "center")
            {
                _textMesh.anchor = TextAnchor.MiddleCenter;
                _textMesh.alignment = TextAlignment.Center;
            }
            if (_align == "left")
            {
                _textMesh.anchor = TextAnchor.MiddleLeft;
                _textMesh.alignment = TextAlignment.Left;
            }
        }
        protected void UpdateText()
        {
            UpdateAlign();
            _textMesh.text = _text;
            _textMesh.characterSize = _size;
        }
        #endregion Protected Methods

    }
}
