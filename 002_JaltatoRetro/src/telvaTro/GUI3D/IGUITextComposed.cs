namespace telvaTro.GUI3D {
/// <summary>
/// A text gadget built one character object at a time.
/// </summary>
public interface IGUITextComposed : IGUIText {
}
}
