/*
 * Static helpers that build GUI3D text prefabs, a scale-9 background frame and screen-positioned
 * 2D text. Each helper places, scales and initializes its object before returning it. Text size
 * goes through GetFontSize, which ties the scale to the main camera's field of view and the global
 * FONTFACTOR. TextBase reparents its text under GUI3DGadget.CURRENT_GUI_LAYER. Title and
 * BottomCenterText set no parent after creation; they uppercase the message and add a typing
 * effect.
 */
using System;
using UnityEngine;
using telvaTro.GUI3D;

namespace JaltatoRetro
{
	public class GUI3DCommonFactory
	{
		/// <summary>
		/// This is the global divisor used in GetFontSize, so changing it rescales every text built
		/// here.
		/// </summary>
		public static float FONTFACTOR=10f;
		public GUI3DCommonFactory ()
		{
		}

		/// <summary>
		/// The scale is 1/FONTFACTOR divided by size*64/fov, so a larger size gives a smaller
		/// scale. For example, size 6 with fov 60 gives 6.4, and 0.1/6.4 = 0.015625 on each axis. A
		/// size of 0 yields an infinite scale.
		/// </summary>
		public static Vector3 GetFontSize(float size)
		{
			return Vector3.one/FONTFACTOR/(size*64/Camera.main.fov);

		}
		public static GUI3DTextPrefab TextMiddleRight(float x,float y,float size,string msg)
		{
			return TextBase(x,y,size,msg,"DefaultTextCenterRight");
		}
		public static GUI3DTextPrefab TextMiddleLeft(float x,float y,float size,string msg)
		{
			return TextBase(x,y,size,msg,"DefaultTextCenterLeft");
		}
		public static GUI3DTextPrefab TextCenter(float x,float y,float size,string msg)
		{
			return TextBase(x,y,size,msg,"DefaultTextCenter");
		}
		/// <summary>
		/// The text is reparented under the current GUI layer before Set2DPosition and localScale,
		/// so the scale is applied relative to that layer. Initialize and MakeBorders run only
		/// after position and scale are set.
		/// </summary>
		public static GUI3DTextPrefab TextBase(float x,float y,float size,string msg,string prefabName)
		{
			GUI3DTextPrefab title=GUI3DTextPrefab.CreateTextPrefab("Default_text",prefabName,Vector3.zero,Vector3.zero,Vector3.one,null,msg);
			title.GameObject.transform.parent=GUI3DGadget.CURRENT_GUI_LAYER.transform;
			title.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			title.Set2DPosition(new Vector2(x,y));
			title.GameObject.transform.localScale=GetFontSize(size);
			title.Initialize();
			title.MakeBorders();
			return title;
		}

		public static GUI3DTextPrefab Title(string msg)
		{
			GUI3DTextPrefab title=Title(msg,0f);
			return title;
		}
		/// <summary>
		/// The title is centred horizontally at a twentieth of the screen height from the top, and
		/// yOffset moves it up. For example, on an 800-high screen with yOffset 0 it sits at y=40.
		/// A null msg throws at ToUpper.
		/// </summary>
		public static GUI3DTextPrefab Title(string msg,float yOffset)
		{
			GUI3DTextPrefab title=GUI3DTextPrefab.CreateTextPrefab("Title_text","DefaultTextCenter",Vector3.zero,Vector3.zero,Vector3.one,null, msg.ToUpper());
			title.Set2DPosition(new Vector2(Screen.width/2,Screen.height/20f-yOffset));
			title.GameObject.transform.localScale=GetFontSize(6f);
			title.Initialize();
			title.GameObject.AddComponent<TextTypingFxScript>();
			title.MakeBorders();
			return title;
		}	
		/// <summary>
		/// It uses the same style and effect as Title, but is fixed 70 pixels above the bottom
		/// edge.
		/// </summary>
		public static GUI3DTextPrefab BottomCenterText(string msg)
		{
			GUI3DTextPrefab title=GUI3DTextPrefab.CreateTextPrefab("Title_text","DefaultTextCenter",Vector3.zero,Vector3.zero,Vector3.one,null, msg.ToUpper());
			title.Set2DPosition(new Vector2(Screen.width/2,Screen.height-70));
			title.GameObject.transform.localScale=GetFontSize(6f);
			title.Initialize();
			title.GameObject.AddComponent<TextTypingFxScript>();
			title.MakeBorders();
			return title;
		}	

		public static IGUIScale9 BackGroundFrame(Rect rect,GUI3DGadget parent)
		{
			GUI3DScale9GL background=GUI3DGadget.CreateScale9GL(
				"S9_Background",
				ResourcesManager.Self.LoadGUITexture("bgframe"),
				new Rect(4,4,9,9),
				GUI3DGadget.SCREEN3D.scale9BorderFactor,
				new Vector3(0,0,0),
				Vector3.zero,
				Vector3.one,
				parent
				);
			background.GameObject.transform.localPosition=Vector3.zero;
			background.GameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			// Width and height are divided by three before Set2DRect. For example, a 300x90 rect
			// becomes 100x30, and x and y are kept.
			background.Set2DRect(new Rect(rect.x,rect.y,rect.width/3f,rect.height/3f));
			background.Scale=background.Scale;
			// Lowering the render queue by 10 makes the frame draw before materials left at the
			// default queue.
			background.GameObject.renderer.material.renderQueue-=10;
			return background;
		}

		public static GUI3DTextPrefab2D TextCenter2D(float x,float y,float size,string msg)
		{
			return TextBase2D(x,y,size,msg,"DefaultTextCenter2D");
		}	
		public static GUI3DTextPrefab2D TextMiddleRight2D(float x,float y,float size,string msg)
		{
			return TextBase2D(x,y,size,msg,"DefaultTextCenterRight2D");;
		}
		public static GUI3DTextPrefab2D TextBase2D(float x,float y,float size,string msg,string prefabName)
		{
			GUI3DTextPrefab2D text=GUI3DTextPrefab2D.CreateTextPrefab("Default_text",prefabName,Vector3.zero,Vector3.zero,Vector3.one,null,msg);
			text.GameObject.name="GUITextContainer";
			// Position is given in normalized camera units, with y flipped to count from the top.
			// For example, (512,192) on a 1024x768 camera becomes (0.5, 0.75, 0).
			text.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);			text.GameObject.transform.position=new Vector3(
				x/Camera.main.pixelWidth,
					  1f-y/Camera.main.pixelHeight,
				0f
				);
			text.GameObject.transform.localScale=Vector3.one;
			text.GameObject.layer=LayerMask.NameToLayer("GUI");
			text.Initialize();

			return text;
		}
	}
}
