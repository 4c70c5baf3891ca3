namespace telvaTro.XMLScript {
/// <summary>
/// A running script, updated by the script manager.
/// </summary>
public interface IScript {
    void Update();
}
}
