namespace telvaTro.XMLScript {
/// <summary>
/// An object that owns a script instance (Script.Parent).
/// </summary>
public interface IScriptable {
}
}
