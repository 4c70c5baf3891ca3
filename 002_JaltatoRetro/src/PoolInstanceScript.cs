/*
 * Sits on a reusable effect instance (e.g. a muzzle flash). On shows it again and restarts its
 * sprite animations; Release hides it until the next On.
 */
using UnityEngine;

public class PoolInstanceScript : MonoBehaviour
{
	public void On()
	{
		gameObject.SetActive(true);
		foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>())
		{
			childRenderer.enabled = true;
		}
		foreach (SpritedScript sprite in GetComponentsInChildren<SpritedScript>())
		{
			sprite.On();
		}
	}

	public void Release()
	{
		gameObject.SetActive(false);
	}
}
