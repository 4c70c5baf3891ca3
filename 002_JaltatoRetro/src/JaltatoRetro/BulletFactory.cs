using System;
using System.Collections.Generic;
using telvaTro.Pools;

namespace JaltatoRetro {
    /// <summary>
    /// Pool factory for bullets
    /// </summary>
    public class BulletFactory {
        private static BulletFactory _instance = null;
        public static BulletFactory Self {
            get {
                if(_instance == null) {
                    _instance = new BulletFactory();
                }
                return _instance;
            }
        }
        
        public List<IBullet> _activeBullets = new List<IBullet>();
        
        /// <summary>
        /// Maps each bullet type to its Pool&lt;T&gt;. The value is stored as an object, so the
        /// non-generic paths reach GetOne, ReleaseOne and ReleaseAll through reflection.
        /// </summary>
        Dictionary<Type, object> _pools = new Dictionary<Type, object>();

        /// <summary>
        /// Gets a bullet from the appropriate pool. An uninitialized one if there are no inactive ones.
        /// </summary>
        public T GetBullet<T>() where T:IBullet, IPoolable {
            Type type = typeof(T);
            InitializeIfNeeded(type);

            Pool<T> pool = (Pool<T>) _pools[type];
            IBullet ret = (IBullet) pool.GetOne();
            return (T) ret;
        }
        
        /// <summary>
        /// Gets a bullet from type
        /// </summary>
        public IBullet GetBullet(Type type){
            InitializeIfNeeded(type);
            
            object pool = _pools[type];
            
            IBullet ret = pool.GetType().GetMethod("GetOne").Invoke(pool,null) as IBullet;
            
            // Bullets taken through this overload are tracked so that ReleaseAllBulletsOfAllTypes
            // can return them.
            _activeBullets.Add(ret);
            return ret;
        }

        /// <summary>
        /// Returns a bullet to its pool.
        /// </summary>
        /// <param name="bulletToRelease">Bullet to release.</param>
        public void ReleaseBullet<T>(T bulletToRelease) where T:IBullet, IPoolable {
            Type type = typeof(T);
            InitializeIfNeeded(type);

            Pool<T> pool = (Pool<T>) _pools[type];
            pool.ReleaseOne((T) bulletToRelease);
            _activeBullets.Remove(bulletToRelease);
        }
        
        /// <summary>
        /// Releases all bullets of all types
        /// </summary>
        public void ReleaseAllBulletsOfAllTypes() {
            // All pools are reset first. Tracked bullets are then released one by one, iterating
            // over a copy because the list is modified in the loop.
            foreach(Type key in _pools.Keys){
                object tpool = _pools[key];
                tpool.GetType().GetMethod("ReleaseAll").Invoke(tpool,null);
            }
            IBullet[] tempAllActiveBullets = _activeBullets.ToArray();
            foreach(IBullet tempActiveBullet in tempAllActiveBullets){
                if(tempActiveBullet == null) continue;
                Type tempActiveType = tempActiveBullet.GetType();
                _pools[tempActiveType].GetType().GetMethod("ReleaseOne").Invoke(_pools[tempActiveType],new object[]{tempActiveBullet});
                _activeBullets.Remove(tempActiveBullet);
            }
        }

        /// <summary>
        /// Initializes pool for the bullet type passed as a parameter, as needed.
        /// </summary>
        void InitializeIfNeeded(Type type) {
            if(!_pools.ContainsKey(type)) {
                Trace.LogError("*** CREATE POOL FOR " + type);
                // Pools created on demand start with a size of 300; preloaded pools use their
                // configured count.
                _pools[type] = Activator.CreateInstance(typeof(Pool<>).MakeGenericType(new Type[] {type}),new object[]{300});
            }
        }
        
        /// <summary>
        /// Preloads pools
        /// </summary>
        public void PreloadPools(){
            if(JaltatoRetroDef.Self.Config.DefsToPreload.BulletPools!=null)
            {        
                foreach(PoolDef _pool in JaltatoRetroDef.Self.Config.DefsToPreload.BulletPools)
                {
                    // Preload class names are resolved by prefixing "JaltatoRetro.Bullet_"; names
                    // that do not resolve are skipped.
                    Type type = ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro.Bullet_"+_pool.className,this);
                    if(type!=null)
                    {
                        // NumberOfInstance must be a valid integer string, or Int32.Parse throws
                        // and stops preloading. This replaces any pool already made for the type.
                        int n = Int32.Parse(_pool.NumberOfInstance);
                        _pools[type] = Activator.CreateInstance(typeof(Pool<>).MakeGenericType(new Type[] {type}),new object[]{n});
                    }
                }
            }
        }
    }
}
