/// <summary>
/// Easing curve selectors with explicit values 0 to 22: Custom, CustomAnimationCurve and SplinePath
/// come first, then the named in and out curve shapes.
/// </summary>
public enum EasingType{
	Custom	= 0, 
	CustomAnimationCurve	= 1, 
	SplinePath	= 2,
	Linear	= 3,
	InOutCubic	= 4,	
	InOutQuintic	= 5,	
	InQuintic	= 6,	
	InQuartic	= 7,	
	InCubic	= 8,	
	InQuadratic	= 9,	
	OutQuintic	= 10,	
	OutQuartic	= 11,
	OutCubic	= 12,	
	OutInCubic	= 13,
	OutInQuartic	= 14,	
	BackInCubic	= 15,	
	BackInQuartic	= 16,	
	OutBackCubic	= 17,	
	OutBackQuartic	= 18,	
	OutElasticSmall	= 19,	
	OutElasticBig	= 20,	
	InElasticSmall	= 21,	
	InElasticBig	= 22
};
