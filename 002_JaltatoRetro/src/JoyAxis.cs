/// <summary>
/// Forty joystick axis slots, ten for each of four joysticks, numbered 0 to 39; joystick n axis m
/// is (n-1)*10 + (m-1), e.g. Joy2Axis1 is 10.
/// </summary>
public enum JoyAxis {
	Joy1Axis1 = 0, Joy1Axis2, Joy1Axis3, Joy1Axis4, Joy1Axis5, Joy1Axis6, Joy1Axis7, Joy1Axis8, Joy1Axis9, Joy1Axis10,
	Joy2Axis1, Joy2Axis2, Joy2Axis3, Joy2Axis4, Joy2Axis5, Joy2Axis6, Joy2Axis7, Joy2Axis8, Joy2Axis9, Joy2Axis10,
	Joy3Axis1, Joy3Axis2, Joy3Axis3, Joy3Axis4, Joy3Axis5, Joy3Axis6, Joy3Axis7, Joy3Axis8, Joy3Axis9, Joy3Axis10,
	Joy4Axis1, Joy4Axis2, Joy4Axis3, Joy4Axis4, Joy4Axis5, Joy4Axis6, Joy4Axis7, Joy4Axis8, Joy4Axis9, Joy4Axis10
}
