using UnityEngine;

namespace ZallaDex.Timers{
	/// <summary>
	/// Frame-driven timer: call one of these each frame with Time.deltaTime and it fires once the
	/// interval in milliseconds has built up.
	/// </summary>
	public class TimedExecution{
		public delegate void TimedDelegate();
		private float elapsed;
		protected int pass=0;
		
		public bool ExecuteEvery(int msec,float deltaTime,TimedDelegate toCall){
			elapsed+=deltaTime;
			if(elapsed*1000>=msec){
				// The reset value is elapsed minus interval, so a 1000 ms interval reached at 1.1
				// s leaves 0.1 s, carrying the overshoot forward.
				elapsed=elapsed-((float)msec/1000f);
				toCall();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Alternates between the two callbacks on each firing, starting with toCallFirst.
		/// </summary>
		public bool ToggleEvery(int msec,float deltaTime,TimedDelegate toCallFirst,TimedDelegate toCallSecond){
			elapsed+=deltaTime;
			if(elapsed*1000>=msec){
				elapsed=elapsed-((float)msec/1000f);
				if(pass%2==0) toCallFirst();else toCallSecond();
				pass++;
				return true;
			}
			return false;
		}
		
	}
}
