/*
 * Fixed-size object pool. The constructor creates every item up front with
 * Activator.CreateInstance, so T needs a public parameterless constructor, and it calls Initialize
 * then Release on each item. GetOne moves the first available item to the used list and calls
 * Activate. ReleaseOne moves the item back and calls Release.
 */
using System;
using System.Collections.Generic;
using telvaTro;

namespace telvaTro.Pools
{
	public class Pool<T> where T : IPoolable
	{

		protected int _maxNumberOfPoolableItem;

		protected List<T> _available = new List<T>();
		protected List<T> _used = new List<T>();

		protected Type _ipoolableImplementationClass;

        bool debug = false;

		public Pool(int maxNumberOfPoolableItem)
		{
			_ipoolableImplementationClass = typeof(T);

			_maxNumberOfPoolableItem = maxNumberOfPoolableItem;

			_available = new List<T>();
			_used = new List<T>();

			for (int i = 0; i < _maxNumberOfPoolableItem; i++)
			{
                T item = (T) Activator.CreateInstance(_ipoolableImplementationClass);
				item.Initialize();
				item.Release();

				_available.Add(item);
			}
		}

		public IPoolable GetOne()
		{
            // With debug off there is no empty check, so taking from an exhausted pool throws on
            // _available[0].
            if (debug && _available.Count <= 0)
			{
				Trace.LogError("NO " + _ipoolableImplementationClass.Name + " Available in pool");
				return null;
			}

			IPoolable item = _available[0];
			_available.RemoveAt(0);

			_used.Add((T)item);

			item.Activate();

			return item;
		}

        public void ReleaseOne(IPoolable itemToRelease)
        {
            if (debug && !_used.Contains((T)itemToRelease))
            {
                Trace.LogWarning("**************the item " + itemToRelease + " it not in 'used' list.. strange..");
                return;
            }

            _used.Remove((T)itemToRelease);
            _available.Add((T)itemToRelease);

            itemToRelease.Release();
        }

        public void ReleaseAll()
        {
            // Release is called on a snapshot of the used items.
            T[] itemsUsed = _used.ToArray();
            foreach (var item in itemsUsed)
            {
                item.Release();
            }
        }
		
	}

}
