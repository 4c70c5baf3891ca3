/*
 * Service contract that creates GameObjects from a prefab or empty, with a settable parent target.
 */
using System;
using UnityEngine;

using telvaTro.Services;

namespace telvaTro.Factories
{
	public interface IGameObjectFactory : IService {
		
		GameObject ParentTarget{set;}
		
		GameObject CreateFromPrefab(UnityEngine.Object original);
		
		GameObject CreateEmpty();
	}
}
