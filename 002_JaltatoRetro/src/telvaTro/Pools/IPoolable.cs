/*
 * Lifecycle contract for pooled objects, with initialize, activate and release steps.
 */
namespace telvaTro.Pools {
public interface IPoolable {
    void Initialize();
    void Activate();
    void Release();
}
}
