using System;
using System.Collections.Generic;

namespace telvaTro.Services
{
	public class ServiceLocator : IServiceLocator
	{
		protected Dictionary<Type, object> _byType = new Dictionary<Type, object>();
		protected Dictionary<string, object> _byName = new Dictionary<string, object>();

		/// <summary>
		/// Registers the service under T and returns it.
		/// </summary>
		public object Add<T>(T service)
		{
			_byType[typeof(T)] = service;
			return service;
		}

		/// <summary>
		/// Registers the service under the name and under T.
		/// </summary>
		public object Add<T>(string name, T service)
		{
			_byName[name] = service;
			return Add<T>(service);
		}

		public object Get<T>()
		{
			return Get(typeof(T));
		}

		public object Get(string name)
		{
			object service;
			_byName.TryGetValue(name, out service);
			return service;
		}

		/// <summary>
		/// The service added as that type, else the first one (by type, then by name) that is of it.
		/// </summary>
		public object Get(Type type)
		{
			if (type == null) return null;
			object service;
			if (_byType.TryGetValue(type, out service)) return service;
			foreach (object item in _byType.Values)
			{
				if (type.IsInstanceOfType(item)) return item;
			}
			foreach (object item in _byName.Values)
			{
				if (type.IsInstanceOfType(item)) return item;
			}
			return null;
		}

		public void Remove(object service)
		{
			foreach (Type key in new List<Type>(_byType.Keys))
			{
				if (_byType[key] == service) _byType.Remove(key);
			}
			foreach (string key in new List<string>(_byName.Keys))
			{
				if (_byName[key] == service) _byName.Remove(key);
			}
		}

		public void Remove(string name)
		{
			object service;
			if (!_byName.TryGetValue(name, out service)) return;
			_byName.Remove(name);
			foreach (Type key in new List<Type>(_byType.Keys))
			{
				if (_byType[key] == service) _byType.Remove(key);
			}
		}

		public void Clear()
		{
			_byType.Clear();
			_byName.Clear();
		}
	}
}
