/*
 * Contract for any object that holds a settable reference to a state manager.
 */
namespace telvaTro.States {
public interface IStateable {
    IStateManager StateManager {
        get;
        set;
    }
}
}
