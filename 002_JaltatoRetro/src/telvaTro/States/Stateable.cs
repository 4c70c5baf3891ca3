/*
 * Base for objects that own a StateManager. Initialize creates one only if none is set, and
 * XmlIgnore keeps it out of XML serialization.
 */
using System.Xml.Serialization;

namespace telvaTro.States
{
	/// <summary>
	/// Stateable.
	/// </summary>
	public class Stateable : IStateable
	{
		public Stateable ()
		{
		}

		#region IStateable implementation
		
		[XmlIgnore]
		public IStateManager StateManager { get { return _stateManager; } set { _stateManager = value; } }
		
		protected IStateManager _stateManager;
		public virtual void Initialize ()
		{
			CreateStateManager();
		}

		public void CreateStateManager ()
		{
			if (StateManager == null) {
				StateManager = new StateManager();
			}
		}
		#endregion
	}
}
