/*
 * Marks a gadget as a GUI container and adds no behaviour of its own.
 */
using UnityEngine;
using telvaTro.Services;

namespace telvaTro.GUI3D
{
    public class GUI3DContainer : GUI3DGadget, IGUIContainer, IGUIGadget
    {
        
    }
}
