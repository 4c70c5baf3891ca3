/*
 * Serializable pair of a part name and a texture, both private fields.
 */
using UnityEngine;

[System.Serializable]
public class FacePart 
{
    string      partName;
    Texture2D   partImage;
}
