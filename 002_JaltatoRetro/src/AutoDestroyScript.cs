/*
 * Destroys its GameObject once duration seconds have passed (e.g. a particle burst).
 */
using UnityEngine;

public class AutoDestroyScript : MonoBehaviour
{
	public float duration = 1f;

	private float _elapsed;

	void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed >= duration)
		{
			Destroy(gameObject);
		}
	}
}
