/// <summary>
/// Easing repeat modes with explicit values: None 0, Loop 1, PingPong 2.
/// </summary>
public enum EasingLoopType {
	None	= 0, 
	Loop	= 1,      
	PingPong	= 2
}
