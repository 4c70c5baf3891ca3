using System.Linq;

namespace JaltatoRetro
{
/// <summary>
/// Interface to structured in order to be able 
/// to propagate collision trigger calls from 
/// the areaSignal class.
/// </summary>
public interface ICollidable 
{
    /// <summary>
    /// Called when a new collision occurs.
    /// </summary>
    /// <param name="otherCollidable">Collided object.</param>
    void OnCollisionEnter(ICollidable otherCollidable);

    /// <summary>
    /// This function is called while the collision 
    /// maintains. If you need to check for collision 
    /// stay alwais ask proximity because this 
    /// implementation doesn't work with certain 
    /// object mambers. Also check if the call is 
    /// good to be considered enemy or friend on 
    /// call basis.
    /// </summary>
    /// <param name="otherCollidable">Collided object.</param>
    void OnCollisionStay(ICollidable otherCollidable);
    
    /// <summary>
    /// Called when the collision ceases to exist.
    /// </summary>
    /// <param name="otherCollidable">Old collided object.</param>
    void OnCollisionExit(ICollidable otherCollidable);

    /// <summary>
    /// Called when the friend collision occurs.
    /// Is suggested to take a look at the signChecker.Tag 
    /// utility class for easy collidable comparation 
    /// implementation. It can also be used for signal 
    /// checking with Unity system.
    /// </summary>
    /// <param name="otherCollisable">Friend collided object.</param>
    void OnCollisionEnterFriend(ICollidable otherCollisable);
    
    /// <summary>
    /// This function is called while the friend collision 
    /// maintains. If you need to check for collision 
    /// stay alwais ask proximity because this 
    /// implementation doesn't work with certain 
    /// object mambers. Also check if the call is 
    /// good to be considered enemy or friend on 
    /// call basis.
    /// </summary>
    /// <param name="otherCollidable">Collided object.</param>
    void OnCollisionStayFriend(ICollidable otherCollidable);

    /// <summary>
    /// The collision tag that is try to implement 
    /// the pattern between classic and string tagging 
    /// collision system. Is suggested when using this 
        /// interface to set this system to of type 
    /// dfferer for every class in order to have 
    /// faster collisions.
        /// Check out signChecker.Tag from further details 
    /// for future use.
    /// </summary>
        string collisionTag
        {
            // The tag used to tell colliders apart, for example friend or enemy.
            get;
            set;
        }

}
}
