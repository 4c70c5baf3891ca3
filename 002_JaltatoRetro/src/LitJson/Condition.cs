/*
 * Internal LitJson enum with five members, InArray through Value, numbered 0 to 4.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
