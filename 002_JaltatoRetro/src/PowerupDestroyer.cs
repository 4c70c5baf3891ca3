/*
 * Sits on a spawned power-up's object: when the object is destroyed while the power-up is still
 * running (e.g. its level is unloaded), the power-up's logic is destroyed too, which stops its view.
 */
using UnityEngine;

public class PowerupDestroyer : MonoBehaviour
{
	public JaltatoRetro.PowerUpView pwup;

	void OnDestroy()
	{
		if (pwup != null && ApplicationManager.Processes.Contains(pwup))
		{
			pwup.logic.Destroy();
		}
	}
}
