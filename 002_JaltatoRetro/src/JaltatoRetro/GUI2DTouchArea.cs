/*
 * A screen rectangle that follows one touch or one mouse button from press to release. The
 * constructor registers the area with GUI2DTouchAreaManager, and Destroy unregisters it. A press
 * inside records the finger id or mouse button. Later move and release events act only when they
 * carry that same id, then call the overridable Down, Pressed and Up hooks. OnUp is raised only
 * for a touch released inside the area.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace JaltatoRetro
{
	public class GUI2DTouchArea
	{
		public delegate void AreaEvent();
		public event AreaEvent OnUp; 
		
		protected Rect _rectangle;
		/// <summary>
		/// Holds the tracked finger id or mouse button index and is set to -1 when the tracked
		/// input is released.
		/// </summary>
		protected int _touchUniqueID;
		public int inputID
		{
			get{return _touchUniqueID;}
		}
		
		public GUI2DTouchArea(Rect rectangle)
		{
			_rectangle = rectangle;
			_touchUniqueID = -1;
			GUI2DTouchAreaManager.Self.Add(this);
		}
		
		public virtual void Update()
		{
		}
		
		public virtual void Destroy()
		{
			GUI2DTouchAreaManager.Self.Remove(this);
		}
		
		public bool Contains(Vector2 point)
		{
			return _rectangle.Contains(point);
		}
		
		/// <summary>
		/// Records the finger before calling Down, so the matching move and release events are
		/// recognised.
		/// </summary>
		public virtual void TouchDownIn(Touch touch)
		{
			_touchUniqueID = touch.fingerId;
			Down(touch.position);
		}
		
		public virtual void TouchDownOut(Touch touch)
		{
			
		}
		
		/// <summary>
		/// A release inside clears the tracking, calls Up, then raises OnUp if anyone subscribed.
		/// </summary>
		public virtual void TouchUpIn(Touch touch)
		{
			if(touch.fingerId == _touchUniqueID)
			{
				_touchUniqueID = -1;
				Up(touch.position);
				if(OnUp != null)
				{
					OnUp();
				}
				
			}
		}
		
		/// <summary>
		/// A release outside also ends tracking and calls Up, but does not raise OnUp.
		/// </summary>
		public virtual void TouchUpOut(Touch touch)
		{
			if(touch.fingerId == _touchUniqueID)
			{
				_touchUniqueID = -1;
				Up(touch.position);
			}
		}
		
		public virtual void TouchStayOrMoved(Touch touch)
		{
			if(touch.fingerId == _touchUniqueID)
			{
				Pressed(touch.position);
			}
		}
		
		/// <summary>
		/// A mouse press stores the button index in the same field that touches use.
		/// </summary>
		public virtual void MouseDownIn(int mouseButton)
		{
			_touchUniqueID = mouseButton;
			Down((Vector2) Input.mousePosition);
		}
		
		public virtual void MouseDownOut(int mouseButton)
		{
			
		}
		
		/// <summary>
		/// The up position goes through GUI2DTouchAreaManager.FixInputPosition before reaching Up.
		/// </summary>
		public virtual void MouseUpIn(int mouseButton)
		{
			if(mouseButton == _touchUniqueID)
			{
				_touchUniqueID = -1;
				Up( (Vector2) GUI2DTouchAreaManager.FixInputPosition((Vector2)Input.mousePosition) );
				
			}
		}
		
		public virtual void MouseUpOut(int mouseButton)
		{
			if(mouseButton == _touchUniqueID)
			{
				_touchUniqueID = -1;
				Up((Vector2) GUI2DTouchAreaManager.FixInputPosition((Vector2)Input.mousePosition) );
			}
		}
		
		public virtual void MouseStayOrMoved(int mouseButton)
		{			
			if(mouseButton == _touchUniqueID)
			{
				Pressed((Vector2) GUI2DTouchAreaManager.FixInputPosition((Vector2)Input.mousePosition) );
			}
		}
		
		public virtual void Down(Vector2 position)
		{
		}
		
		public virtual void Up(Vector2 position)
		{
		}
		
		public virtual void Pressed(Vector2 position)
		{	
		}
	}
}
