/*
 * One named value in a ParamsGroup whose text may embed other parameters in brackets. GetValue
 * replaces each bracketed name with that parameter's raw Value, looked up through the parent group
 * and its defaults. Unknown names stay as written, and then all brackets are removed. For example,
 * with size=12, "[size]px" becomes "12px" and "[other]" becomes "other". A substituted value is
 * not expanded again.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Param item.
/// </summary>
[XmlType("ParamItem")]
public class ParamItem
{
	// attributes
	[XmlIgnore]
	public ParamsGroup Parent;
	
	[XmlAttribute("ID")]
	public string ID=string.Empty;
	
	[XmlText]
	public string Value=string.Empty;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ParamItem"/> class.
	/// </summary>
	public ParamItem()
	{
	}
	
	/// <summary>
	/// Initialize this object.
	/// </summary>
	public void Initialize()
	{
	}

	/// <summary>
	/// Gets the replacement.
	/// 
	/// called by the regexp evaluator
	/// </summary>
	/// <returns>
	/// The replacement.
	/// </returns>
	/// <param name='match'>
	/// Match.
	/// </param>
	public string GetReplacement(Match match)
	{
		string paramKey=match.Value;
		
		ParamItem pItem=Parent.Get(paramKey);
		if (pItem!=null)
		{
			return pItem.Value;
		}
		return paramKey;
	}
	
	/// <summary>
	/// Gets the value.
	/// 
	/// Get the value parsed using the regexp evaluator
	/// </summary>
	/// <returns>
	/// The value.
	/// </returns>
	public string GetValue()
	{
		Regex r=new Regex(@"(?<=\[).*?(?=\])");
		string str=r.Replace(Value,GetReplacement);
		str=str.Replace("[",string.Empty).Replace("]",string.Empty);
		return str;
	}
}
