/*
 * Contract for a 3D GUI element with an ID, position, rotation and scale, a write-only color,
 * component attachment and destruction.
 */
namespace telvaTro.GUI3D {
using UnityEngine;
public interface IGUIGadget {
    string	ID					{ get; set; }
    Vector3     Position            { get; set; }
    Quaternion  Rotation            { get; set; }
    Vector3     Scale               { get; set; }
    Color		Color				{ set; }
    object	    AttachComponent     (System.Type componentType);

    void        Destroy();
}
}
