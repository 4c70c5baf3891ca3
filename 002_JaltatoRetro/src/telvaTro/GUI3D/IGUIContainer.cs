namespace telvaTro.GUI3D {
/// <summary>
/// A gadget that only groups other gadgets.
/// </summary>
public interface IGUIContainer : IGUIGadget {
}
}
