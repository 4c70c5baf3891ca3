/*
 * Plain data for one menu entry: a title, a mouse-up handler, an optional tag, optional left and
 * right handlers, and an ID. The longer create overloads start from the two-argument form and then
 * set their extra fields. setID returns the same instance, so it can be chained onto create.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class MenuButton
	{
		public string title;
		public EvilGuiComponent.EvilGuiEvent onMouseUp = null;
		public string tagString;
		public EvilGuiComponent.EvilGuiEvent onLeft = null;
		public EvilGuiComponent.EvilGuiEvent onRight = null;
		/// <summary>
		/// When left empty, the button view names its component after the title instead.
		/// </summary>
		public string ID = string.Empty;
		
		public static MenuButton create(string title, EvilGuiComponent.EvilGuiEvent onMouseUp)
		{
			return new MenuButton(){title = title, onMouseUp = onMouseUp};
		}
		public static MenuButton create(string title, EvilGuiComponent.EvilGuiEvent onMouseUp, string tagString)
		{
			MenuButton mb = create(title, onMouseUp);
			mb.tagString = tagString;
			return mb;
		}
		
		/// <summary>
		/// The left and right handlers are what make EvilGuiDefaultMenuButton subscribe to its
		/// script's OnLeft and OnRight events.
		/// </summary>
		public static MenuButton create(string title,  EvilGuiComponent.EvilGuiEvent onMouseUp, EvilGuiComponent.EvilGuiEvent onleft, EvilGuiComponent.EvilGuiEvent onright)
		{
			MenuButton mb = create(title, onMouseUp);
			mb.onLeft = onleft;
			mb.onRight = onright;
			return mb;
		}
		
		public MenuButton setID(string myId)
		{
			this.ID = myId;
			return this;
		}
	}
}
