/*
 * Changes the current state by generic type, runtime type or existing instance, returns the
 * resulting state, and offers update and destroy calls.
 */
namespace telvaTro.States {
public interface IStateManager {
    IState Change<T>() where T : IState;
    IState Change(System.Type type);
    IState Change(IState existingState);
    void Update();
    void Destroy();
    IState Current {
        get;
    }
    void DestroyCurrent();
}
}
