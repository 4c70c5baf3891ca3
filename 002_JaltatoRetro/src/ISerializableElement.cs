/*
 * Round-trip contract: Serialize yields a string and UnSerialize takes one back.
 */
using UnityEngine;

public interface ISerializableElement{
	string Serialize();
	void UnSerialize(string str);
}
