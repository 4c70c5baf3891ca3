/// <summary>
/// Params names.
/// </summary>
public class ParamsNames
{
	/// <summary>
	/// ParamsGroup.CreateFromCSV stores keys lower-cased and ParamsGroup.Get compares them exactly,
	/// so a name here matches a CSV-defined item only when written in lower case.
	/// </summary>
	public const string TEXTURE_PATH="texturepath";
	
	/// <summary>
	/// These names are used as item IDs in parameter groups and as keys in Params strings.
	/// </summary>
	public const string ANSWER_BG="answerbackground"; // b
	public const string ANSWER_TEXTCOLOR="answertextcolor"; // t
	public const string ANSWER_TEXTSIZE="answertextsize"; // ts
	public const string ANSWER_TEXTFONT="answertextfont";
	public const string ANSWER_WORDWRAP="answerwordwrap"; // w
	public const string ANSWER_IMAGESIZE="answerimagesize";
	public const string ANSWER_SCALEFACTOR="answerscalefactor"; // sc
	public const string BASE_TEXTSIZE="basetextsize"; // dts
	public const string BASE_WORDWRAP="basewordwrap";
	public const string BASE_TEXTFONT="basetextfont";
	public const string SCALE9_BORDER="border"; // border
	public const string SCALE9_BORDER_FACTOR="borderfactor";
	public const string SCALE9_SIZE_FACTOR="sizefactor";
	public const string TEXT_SIZE="size"; // s
	public const string TEXT_WORDWRAP="wordwrap";
	public const string TEXT_FONT="font"; // f
}
