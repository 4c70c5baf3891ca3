/*
 * Empty MonoBehaviour base for components such as GUIManager.
 */
using UnityEngine;

public class BaseBehaviour : MonoBehaviour {
	public BaseBehaviour () {
	}
}
