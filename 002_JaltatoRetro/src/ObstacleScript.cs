/*
 * Marker component with no behaviour beyond MonoBehaviour.
 */
using UnityEngine;

using JaltatoRetro;

public class ObstacleScript : MonoBehaviour
{
	
}
