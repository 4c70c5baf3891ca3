/// <summary>
/// Two devices a binding can be learned from: keyboard (0) and controller (1).
/// </summary>
public enum LearnDevice {
	keyboard, controller
}
