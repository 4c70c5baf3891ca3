/*
 * Base type for badges and achievements. Check decides whether one applies, and Compute folds its
 * effect into a running value. WIN, LASTMUL and LASTSUM are static, so every instance shares them.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class JaltatoRetroBadgeLogic
	{
		public bool achievement = false;

		protected static bool LOSE {get {return !WIN;}}
		public static bool WIN = false;
		public static float LASTMUL = 1;
		public static float LASTSUM = 0;

		public JaltatoRetroBadgeLogic() {}

		public virtual bool Check()
		{
			return false;
		}

		public virtual float Compute(float val)
		{
			return val;
		}

		public virtual float GetValueToMul()
		{
			return 1;
		}

		public virtual float GetValueToSum()
		{
			return 0;
		}
	}
}
