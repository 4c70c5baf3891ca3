/// <summary>
/// Aspect ratio choices; most values join the name's digits, e.g. Aspect16by9 is 169, and
/// AspectOthers is zero.
/// </summary>
public enum AspectRatio
{
	Aspect4by3=43, Aspect5by4=54, Aspect16by9=169, Aspect16by10=1610,Aspect3by2=32,
	AspectOthers=0,AspectCustom1024x600=1024600,AspectCustom800x480=800480
}
