/// <summary>
/// Callback that receives a string id and its InputEntry.
/// </summary>
public delegate void keyEnumerationDelegate (string id, InputEntry entry);
