/*
 * Declares a state-machine event dispatcher that adds nothing to EventDispatcher.
 */
using UnityEngine;

using telvaTro.Events;
using telvaTro.States;
using telvaTro.XMLScript;
public class StateScriptableObjectEventHandler : EventDispatcher {
}
