/*
 * Process and service that adds, removes and clears scripts, and rewrites a string in place
 * through the ref parameter by applying aliases.
 */
namespace telvaTro.XMLScript {
using telvaTro.Processes;
using telvaTro.Services;
public interface IScriptManager : IProcess, IService {
    IScript AddScript		(IScript script);
    IScript RemoveScript	(IScript script);
    void    ClearAll		();
    void	ApplyAliases	(ref string text);
}
}
