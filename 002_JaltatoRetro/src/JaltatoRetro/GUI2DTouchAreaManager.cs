/*
 * A lazily created singleton process that, every Update, hands each active touch to every
 * registered touch area and then lets each area update itself. Touch positions are converted to a
 * top-left origin before the hit test. Areas join and leave through Add and Remove. Dispatch walks
 * a copy of the list, so a handler can add or remove areas while touches are being delivered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JaltatoRetro
{
	public class GUI2DTouchAreaManager : telvaTro.Processes.IProcess
	{
		protected static GUI2DTouchAreaManager _instance;
		public static GUI2DTouchAreaManager Self
		{
			get
			{
				if (_instance==null)
				{
					_instance=new GUI2DTouchAreaManager();
				}
				return _instance;
			}
		}
		/// <summary>
		/// Each construction passes the new instance to ApplicationManager.Run, including the one
		/// Self creates on first access.
		/// </summary>
		public GUI2DTouchAreaManager ()
		{	
			ApplicationManager.Run(this);	
		}

		protected List<GUI2DTouchArea> _areas=new List<GUI2DTouchArea>();
		public static Vector3 FixInputPosition(Vector2 position)
		{
			return position;
		}
		public bool ignorePause
		{
			get{return false;}
		}
		public void Initialize ()
		{
		}
		public void Update ()
		{
			foreach(Touch t in Input.touches)
			{
				// Unity counts touch y upward from the bottom, so subtracting it from
				// Screen.height gives a top-down y. For example, y=100 on a 768-high screen
				// becomes 668.
				Vector2 point=new Vector2(t.position.x,Screen.height-t.position.y);

				// The enumeration runs over a snapshot, so Add or Remove calls made inside a
				// handler don't invalidate it.
				foreach(GUI2DTouchArea area in new List<GUI2DTouchArea>(_areas))
				{
					bool contains=area.Contains(point);

					if (t.phase==TouchPhase.Began)
					{
						if (contains)
						{
							area.TouchDownIn(t);
						}
						else
						{
							area.TouchDownOut(t);
						}
					}
					// Stationary and Moved both reach TouchStayOrMoved whether or not the point
					// lies inside the area. Canceled touches get no call.
					if (t.phase==TouchPhase.Stationary  || t.phase==TouchPhase.Moved)
					{
						area.TouchStayOrMoved(t);
					}
					if (t.phase==TouchPhase.Ended)
					{
						if (contains)
						{
							area.TouchUpIn(t);
						}
						else
						{
							area.TouchUpOut(t);
						}
					}
				}
			}

			foreach(GUI2DTouchArea area in _areas)
			{
				area.Update();
			}
		}
		public void Destroy ()
		{

		}

		public void Add(GUI2DTouchArea area)
		{
			_areas.Add(area);
		}
		public void Remove(GUI2DTouchArea area)
		{
			_areas.Remove(area);
		}

	
	}
}
