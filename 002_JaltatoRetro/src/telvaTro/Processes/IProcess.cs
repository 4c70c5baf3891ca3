/*
 * Updatable unit with initialize, update and destroy steps and a read-only ignorePause flag.
 */
namespace telvaTro.Processes {
public interface IProcess {
    void Initialize();
    void Update();
    void Destroy();

    bool ignorePause { get; }
}
}
