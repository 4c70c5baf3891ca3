namespace telvaTro.GUI3D {
/// <summary>
/// An image gadget that always carries a collider, so it can be hit by raycasts.
/// </summary>
public interface IGUIImageComposed : IGUIImage {
}
}
