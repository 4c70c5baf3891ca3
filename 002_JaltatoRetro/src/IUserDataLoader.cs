/*
 * Service contract that saves and loads typed values keyed by a variable name.
 */
using UnityEngine;

using LitJson;

using telvaTro.Services;


public interface IUserDataLoader : IService {
	T Load<T>(string varName);
	void Save<T>(string varName, T obj);
}
