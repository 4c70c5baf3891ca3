using UnityEngine;

namespace telvaTro.GUI3D
{
    /// <summary>
    /// Screen text made from a 2D text prefab (e.g. "DefaultTextCenter2D") whose root holds a
    /// GUIText, placed in viewport units.
    /// </summary>
    public class GUI3DTextPrefab2D : GUI3DTextPrefab
    {
        protected GUIText _guiText;

        protected GUI3DTextPrefab2D(string prefabName) : base(prefabName)
        {
            _guiText = _gameObject.GetComponent<GUIText>();
        }

        public static new GUI3DTextPrefab2D CreateTextPrefab(string name, string prefabName, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent, string text)
        {
            GUI3DTextPrefab2D prefab = new GUI3DTextPrefab2D(prefabName);
            prefab.Place(name, localPosition, localRotation, localScale, parent, text);
            return prefab;
        }

        protected override void ApplyText()
        {
            if (_guiText != null) _guiText.text = _text;
        }
    }
}
