/*
 * Drops each ship at a fresh random whole-number X offset from -50 to -21 plus the mover's start
 * offset.
 */
using UnityEngine;

public class FormationScript_Random : FormationScript {
	public override Vector3 GetMyPosition() {
		Vector3 offset = new Vector3(Random.Range(-50,-20), 0, Random.Range(10,-10));
		offset += mover.GetStartOffset(); 
		return offset;
	}
}
