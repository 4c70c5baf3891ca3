/*
 * Service that gives the pointer's position and speed, mouse button states and which GameObject
 * the pointer is over, plus an Update method in the contract.
 */
namespace telvaTro.Inputs {
using telvaTro.Services;
using UnityEngine;

public interface IInputManager : IService {
    bool        IsOver              (GameObject gameObject);
    GameObject  GetOver             ();
    bool        IsMouseDown         ();
    bool        IsMouseUp           ();
    bool        IsMousePressing     ();
    Vector2     Position            { get; }
    Vector2     Speed               { get; }
    void        Update              ();
}
}
