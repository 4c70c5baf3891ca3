/**
* CollisionManager
* @file CollisionManager.cs
* @ingroup JaltatoRetro
*/
using UnityEngine;

namespace JaltatoRetro
{
	/**
	* This class is the collision manager of our magnificent game.
	*/
	public class CollisionManager {
		/** The singleton instance.*/
		private static CollisionManager _instance = null;
		/// <summary>
		/// Creates the instance on first access. The constructor is public, so other instances can
		/// still be made, and Self does not track them.
		/// </summary>
		public static CollisionManager Self
		{
			get
			{
				if(_instance == null) _instance = new CollisionManager();
				return _instance;
			}
		}
		public CollisionManager()
		{
		}
		/**
		* unused
		*/
		public void AddCollidable(ICollidable collidable)
		{
		}
		
		
	}
}
