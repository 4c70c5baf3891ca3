/*
 * A gadget whose content is created from a named image file.
 */
namespace telvaTro.GUI3D {
public interface IGUIImage : IGUIGadget {
    void CreateFromImage(string imageFileName);
}
}
