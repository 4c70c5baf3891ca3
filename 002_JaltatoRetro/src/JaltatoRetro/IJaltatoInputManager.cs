/*
 * Input service contract. It exposes a movement vector, the fire and bomb button states and the
 * input profile manager. It also offers three parameterless events and a swipe event that carries
 * a float, and it declares delegate types for scalar, Vector2 and Vector3 payloads.
 */
using UnityEngine;

using telvaTro.Services;

namespace JaltatoRetro
{
	public interface IJaltatoInputManager : IService{
		
		Vector3 MoveVector{get;}
		
		bool FireButtonPressed{get;}
		bool BombButtonPressed{get;}
		
		event IJaltatoInputManagerEvent OnChangeGraphicsStyle;
		event IJaltatoInputManagerEvent OnChangeDirection;
		event IJaltatoInputManagerEvent OnTap;
		
		//explosion power, tap direction
		event IJaltatoInputManagerEventScalar OnSwipe;
		
		InputProfileManager getProfileManager();
	}
	
	public delegate void IJaltatoInputManagerEvent();
	//Scalar is usually normalized between 0 and 1
	public delegate void IJaltatoInputManagerEventScalar(float scalar);
	public delegate void IJaltatoInputManagerEventVector2(Vector2 vector2);
	public delegate void IJaltatoInputManagerEventVector3(Vector3 vector3);
		
}
