using UnityEngine;

namespace telvaTro.GUI3D
{
    /// <summary>
    /// Text gadget made from a text prefab (a common prefab whose root holds a TextMesh), e.g.
    /// "DefaultTextCenter". Setting text shows it at once; Initialize shows the text given at creation
    /// once the gadget has been placed.
    /// </summary>
    public class GUI3DTextPrefab : GUI3DGadget
    {
        public TextMesh textMesh;
        protected string _text = string.Empty;

        protected GUI3DTextPrefab(string prefabName) : base()
        {
            _gameObject = JaltatoRetro.ResourcesManager.Self.LoadCommonPrefab(prefabName);
            textMesh = _gameObject.GetComponent<TextMesh>();
        }

        public static GUI3DTextPrefab CreateTextPrefab(string name, string prefabName, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent, string text)
        {
            GUI3DTextPrefab prefab = new GUI3DTextPrefab(prefabName);
            prefab.Place(name, localPosition, localRotation, localScale, parent, text);
            return prefab;
        }

        public string text
        {
            get { return _text; }
            set { _text = value; ApplyText(); }
        }

        public void Initialize()
        {
            ApplyText();
        }

        /// <summary>
        /// Outlines the text with four dark copies of it, one step behind and around.
        /// </summary>
        public void MakeBorders()
        {
            if (textMesh == null) return;
            Vector3[] offsets = { new Vector3(0.05f, 0, 0.01f), new Vector3(-0.05f, 0, 0.01f), new Vector3(0, 0.05f, 0.01f), new Vector3(0, -0.05f, 0.01f) };
            foreach (Vector3 offset in offsets)
            {
                GameObject border = (GameObject)Object.Instantiate(_gameObject);
                border.name = "Border";
                border.transform.parent = _gameObject.transform;
                border.transform.localPosition = offset;
                border.transform.localRotation = Quaternion.identity;
                border.transform.localScale = Vector3.one;
                if (border.renderer != null) border.renderer.material.color = Color.black;
            }
        }

        /// <summary>
        /// The prefab instance is the gadget's object, so no empty one is made first.
        /// </summary>
        protected override void CreateMyGameObject()
        {
        }

        protected void Place(string name, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent, string text)
        {
            Parent = parent;
            if (localPosition != Vector3.zero) Position = localPosition;
            Rotation = Quaternion.Euler(localRotation);
            if (localScale != Vector3.zero) Scale = localScale;
            _gameObject.name = name;
            this.text = text;
        }

        protected virtual void ApplyText()
        {
            if (textMesh != null) textMesh.text = _text;
        }
    }
}
