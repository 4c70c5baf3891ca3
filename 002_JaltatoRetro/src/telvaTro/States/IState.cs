/*
 * A process that also holds a settable reference to its state manager.
 */
namespace telvaTro.States {
using telvaTro.Processes;

// the state pattern
public interface IState : IProcess {
    IStateManager StateManager {
        get;
        set;
    }
}
}
