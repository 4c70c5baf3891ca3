/*
 * Additive badges. Compute returns the value plus GetValueToSum, for example 1000 + 250 = 1250.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class JaltatoRetroBadgeLogic_SUM : JaltatoRetroBadgeLogic
	{
		public JaltatoRetroBadgeLogic_SUM() {}

		public override float Compute(float val)
		{
			return val + GetValueToSum();
		}
	}
}
