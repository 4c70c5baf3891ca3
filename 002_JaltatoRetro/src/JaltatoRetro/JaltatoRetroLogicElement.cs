/*
 * An empty class whose only member is a parameterless constructor that does nothing.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class JaltatoRetroLogicElement
	{
		public JaltatoRetroLogicElement ()
		{
		}
	}
}
