/*
 * Service contract whose one generic Load returns a T for a file path.
 */
using UnityEngine;

using LitJson;

using telvaTro.Services;

public interface IDataLoader : IService {
	T Load<T>(string filePath);
}
