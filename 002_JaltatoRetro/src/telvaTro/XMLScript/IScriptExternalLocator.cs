/*
 * Looks up an object by its name and returns it untyped.
 */
namespace telvaTro.XMLScript {
public interface IScriptExternalLocator {
    object GetObject( string objectName );
}
}
