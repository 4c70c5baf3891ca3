/*
 * A gadget that shows text, with a settable size and font name.
 */
namespace telvaTro.GUI3D {
public interface IGUIText : IGUIGadget {
    string	Text		{get; set; }
    float	Size		{get; set; }
    string	FontName	{get; set; }
}
}
