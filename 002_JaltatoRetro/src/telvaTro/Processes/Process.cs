/*
 * Base process with empty hooks; subclasses set _ignorePause to keep updating while
 * ApplicationManager.PAUSE_PROCESSES is set.
 */
namespace telvaTro.Processes
{
	/// <summary>
	/// Process.
	/// </summary>
	public class Process : IProcess
	{

		protected bool _ignorePause = false;
        public bool ignorePause { get { return _ignorePause; } }

		public virtual void Initialize(){}
		public virtual void Update(){}
		public virtual void Destroy(){}

	}
}
