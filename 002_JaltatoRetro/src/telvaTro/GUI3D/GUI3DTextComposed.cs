/*
 * Lays text out as one child GameObject per character, each with its own TextMesh, and places each
 * child by hand. Any change to Text or Size rebuilds every child from scratch. A '#' followed by a
 * character makes an empty placeholder object instead of a letter, and it is stored in
 * PlaceHolders under its name. Letters are spaced using the width of their box colliders, and all
 * letters of one build share a single material.
 */
using UnityEngine;
using System.Collections.Generic;
using telvaTro.Factories;

namespace telvaTro.GUI3D
{
    public class GUI3DTextComposed : GUI3DGadget, IGUIGadget, IGUIText, IGUITextComposed 
    {
        protected TextMesh _textMesh;
        protected MeshRenderer _meshRenderer;
        protected string _text = string.Empty;
        protected float _size = 1f;
        protected string _fontName = "GUI/Fonts/Mat/verdanab"; 
        protected string _align = "center";
        /// <summary>
        /// A new material is made on each Build and shared by every letter of that build. The
        /// previous one is destroyed first.
        /// </summary>
        private Material _material;

        /// <summary>
        /// Keyed by "#" plus the character after the marker. A repeated marker replaces the earlier
        /// entry, but both objects stay children.
        /// </summary>
        public Dictionary<string, GameObject> PlaceHolders = new Dictionary<string, GameObject>();


        public GUI3DTextComposed()
            : base()
        {
            _gameObject.name = "TextContainer";
            _gameObject.AddComponent(typeof(BoxCollider));
            _gameObject.layer = LayerMask.NameToLayer("GUI");
            // The text is empty at this point, so this build only clears children and creates the
            // material.
            UpdateText();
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
        protected void UpdateText()
        {
            Build();
        }
        protected void Build()
        {
            // Build removes the previous letters and slots before adding the new children.
            foreach (Transform child in _gameObject.transform)
            {
                // Unity's Destroy is deferred, so the old children stay in the scene until the end
                // of the frame.
                GameObject.Destroy(child.gameObject);
            }
            PlaceHolders.Clear();
            IGameObjectFactory gofactory = ApplicationManager.Services.Get<IGameObjectFactory>() as IGameObjectFactory;

            Font myFont = Resources.Load(_fontName) as Font;

            if (_material != null)
            {
                GameObject.Destroy(_material);
            }
            _material = new Material(Shader.Find("GUI/Text Shader no ztest"));
            Material mat = _material;

            Vector2 pos = Vector2.zero;
            BoxCollider lastcollider = null;

            // When set, exactly one following character is skipped: the name character of a
            // placeholder.
            bool ignoreNoLetterCharacter = false;

            int i = -1;
            char[] charArray = _text.ToCharArray();
            foreach (char c in charArray)
            {
                i++;

                if (ignoreNoLetterCharacter)
                {
                    ignoreNoLetterCharacter = false;
                    continue;
                }

                // A '#' in last position has no name character, so it falls through and is drawn
                // as a letter. Example: "#a" makes a child named "#a" and takes 2 + 40 = 42 units
                // of width.
                if (c == '#'
                    && i + 1 < charArray.Length)
                {
                    pos.x += 2f;
                    GameObject charOG = gofactory.CreateEmpty();
                    charOG.name = "#" + charArray[i + 1];
                    charOG.transform.parent = _gameObject.transform;
                    // pos is applied as a world position, after parenting.
                    charOG.transform.position = new Vector3(pos.x, pos.y, 0);

                    PlaceHolders[charOG.name] = charOG;

                    pos.x += 40f;
                    ignoreNoLetterCharacter = true;
                    continue;
                }
                if (c == '\t')
                {
                    continue;
                }
                else if (c == ' ')
                {
                    // A space advances 2.1 * size. Tabs and carriage returns take no width.
                    pos.x += 2.1f * _size;
                    continue;
                }
                else if (c == '\n')
                {
                    pos.y -= 4.65f * _size;
                    pos.x = 0;
                    // Clearing lastcollider keeps the first letter of a new line from being offset
                    // by the previous line's last letter.
                    lastcollider = null;
                    continue;
                }
                else if (c == '\r')
                {
                    continue;
                }

                GameObject charObject = gofactory.CreateEmpty();
                charObject.name = "_" + c;
                TextMesh textMesh = charObject.AddComponent(typeof(TextMesh)) as TextMesh;
                textMesh.anchor = TextAnchor.MiddleCenter;
                textMesh.font = myFont;
                // Glyphs are drawn at 2.2 times Size.
                textMesh.characterSize = _size * 2.2f;

                // The shared material is reset to black and to this letter's font texture for each
                // letter.
                mat.color = Color.black;
                mat.mainTexture = textMesh.font.material.mainTexture;
                MeshRenderer meshRenderer = charObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
                meshRenderer.material = mat;

                textMesh.text = string.Empty + c;

                // The collider is added after the TextMesh and renderer, so it fits the glyph's
                // bounds. Its width drives the spacing.
                BoxCollider collider = charObject.AddComponent(typeof(BoxCollider)) as BoxCollider;

                // Centres are anchored in the middle, so consecutive letters are half their widths
                // apart plus 0.4. Example: widths 1 and 1.4 give 0.5 + 0.2 + 0.7 + 0.2 = 1.6.
                pos.x += collider.size.x / 2f + 0.2f;

                if (lastcollider != null)
                {
                    pos.x += lastcollider.size.x / 2f + 0.2f;
                }
                // The previous letter's collider is destroyed once its width has been used. Only
                // the last letter of each line keeps a collider.
                GameObject.Destroy(lastcollider);
                lastcollider = collider;

                charObject.transform.parent = _gameObject.transform;
                charObject.transform.position = new Vector3(pos.x, pos.y, 0);
            }

        }
        #endregion Protected Methods

    }
}
