/*
 * Service that registers script event listeners, and a contract asking whether an object processed
 * an event.
 */
namespace telvaTro.MVCScript {
using telvaTro.Services;
public interface IScriptManager : IService {
    void AddScriptEventListener( ScriptEvent scriptEvent );
}
public interface IScriptable {
    bool IsEventProcessed( ScriptEvent scriptEvent );
}
}
