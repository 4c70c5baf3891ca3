/// <summary>
/// Three input kinds, Button, Axis and Progressive, numbered 0 to 2.
/// </summary>
public enum InputType{
	Button,
	Axis,
	Progressive
}
