/*
 * Multiplier badges. Compute returns the value unchanged and scales the shared LASTMUL instead.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class JaltatoRetroBadgeLogic_MUL : JaltatoRetroBadgeLogic
	{
		public JaltatoRetroBadgeLogic_MUL() {}

		public override float Compute(float val)
		{
			LASTMUL *= GetValueToMul();
			return val;
		}
	}
}
