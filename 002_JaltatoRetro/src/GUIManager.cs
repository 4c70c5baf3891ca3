/*
 * Unity component typed as a service, adding no behaviour beyond its base types.
 */
using UnityEngine;
using telvaTro.Services;

public class GUIManager : BaseBehaviour, IService
{
	
	
	public GUIManager()
	{
		
	}
}
