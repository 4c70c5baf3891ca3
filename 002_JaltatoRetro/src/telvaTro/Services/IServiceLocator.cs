using System;

namespace telvaTro.Services
{
	/// <summary>
	/// Services are found by the type they were added as, or by name.
	/// </summary>
	public interface IServiceLocator
	{
		object Add<T>(T service);

		object Add<T>(string name, T service);

		object Get<T>();

		object Get(string name);

		object Get(Type type);

		void Remove(object service);

		void Remove(string name);

		void Clear();
	}
}
