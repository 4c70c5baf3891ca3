/*
 * A gadget created from an image plus an inner rectangle, with border and size factors.
 */
namespace telvaTro.GUI3D {
using UnityEngine;
public interface IGUIScale9 : IGUIGadget {
    float BorderFactor { get; set; }
    float SizeFactor { get; set; }
    void CreateFromImage(string imageFileName, Rect imageInnerRectangle);
}
}
