/*
 * A modal two-choice prompt built from GUI3D pieces: a scale-9 background, a typed message and two
 * clickable option texts. Everything is created in the constructor under the current GUI layer.
 * Each option text carries a BoxCollider and a JaltatoButtonScript, which callers read through
 * opt1Button and opt2Button. Destroy removes the background and the three texts.
 */
using System;
using UnityEngine;
using telvaTro.GUI3D;

namespace JaltatoRetro
{
	public class ModalDialogueBox2
	{
		protected GUI3DScale9 _backGround;
		public GUI3DTextPrefab msgText;
		public GUI3DTextPrefab opt1Text;
		public GUI3DTextPrefab opt2Text;
		public JaltatoButtonScript opt1Button;
		public JaltatoButtonScript opt2Button;
		public ModalDialogueBox2 (string msg,string opt1,string opt2)
		{
			// This is called before anything below reads GUI3DGadget.SCREEN3D or
			// CURRENT_GUI_LAYER.
			GUI3DGadget.InitializeScreen3D();


			_backGround=GUI3DGadget.CreateScale9(
				"Box_Background"
				,ResourcesManager.Self.LoadGUITexture("emptybar")
				,new Rect(10,10,44,44)
				,(float)(1f/100f)*GUI3DGadget.SCREEN3D.scaleFactor.magnitude
				,new Vector3(0,0,0)
				,Vector3.zero
				,Vector3.one);

			_backGround.GameObject.transform.parent=GUI3DGadget.CURRENT_GUI_LAYER.transform;
			_backGround.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// The box spans from x 0 to a third of the screen width, 60 high, starting 80 pixels
			// above the middle. On 1024x768 that is (0,304,341.3,60). Screen.height/2 uses integer
			// division, so 767 gives 383.
			_backGround.Set2DRect(new Rect(0f,Screen.height/2-80,Screen.width/3f	,60));

			msgText=GUI3DTextPrefab.CreateTextPrefab("Title_text","DefaultTextCenter",Vector3.zero,Vector3.zero,Vector3.one,null, msg.ToUpper());
			msgText.GameObject.transform.parent=GUI3DGadget.CURRENT_GUI_LAYER.transform;
			msgText.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// The message sits 40 pixels above the middle, and the options sit 40 below it at a
			// quarter and three quarters of the width. On a 1024-wide screen that is x 256 and
			// 768.
			msgText.Set2DPosition(new Vector2(Screen.width/2,Screen.height/2-40));
			msgText.GameObject.transform.localScale=GUI3DCommonFactory.GetFontSize(7.5f);
			msgText.Initialize();
			msgText.GameObject.AddComponent<TextTypingFxScript>();


			opt1Text=GUI3DTextPrefab.CreateTextPrefab("Title_opt1","DefaultTextCenter",Vector3.zero,Vector3.zero,Vector3.one,null, opt1);
			opt1Text.GameObject.transform.parent=GUI3DGadget.CURRENT_GUI_LAYER.transform;
			opt1Text.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			opt1Text.Set2DPosition(new Vector2(Screen.width/4,Screen.height/2+40));
			opt1Text.GameObject.transform.localScale=GUI3DCommonFactory.GetFontSize(11f);
			opt1Text.Initialize();
			// Unity sizes a new BoxCollider to the renderer's bounds, so the clickable area
			// matches the option text.
			opt1Text.GameObject.AddComponent<BoxCollider>();

			opt2Text=GUI3DTextPrefab.CreateTextPrefab("Title_opt2","DefaultTextCenter",Vector3.zero,Vector3.zero,Vector3.one,null, opt2);
			opt2Text.GameObject.transform.parent=GUI3DGadget.CURRENT_GUI_LAYER.transform;
			opt2Text.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			opt2Text.Set2DPosition(new Vector2(Screen.width/4*3,Screen.height/2+40));
			opt2Text.GameObject.transform.localScale=GUI3DCommonFactory.GetFontSize(11f);
			opt2Text.Initialize();
			opt2Text.GameObject.AddComponent<BoxCollider>();

			// Queue 7000 for the frame and 7001 for every text makes the texts draw over the
			// frame. It also makes the dialog draw after the hint's 5000/5001.
			_backGround.GameObject.renderer.material.renderQueue=7000;
			msgText.GameObject.renderer.material.renderQueue=_backGround.GameObject.renderer.material.renderQueue+1;
			opt1Text.GameObject.renderer.material.renderQueue=_backGround.GameObject.renderer.material.renderQueue+1;
			opt2Text.GameObject.renderer.material.renderQueue=_backGround.GameObject.renderer.material.renderQueue+1;


			opt1Button=opt1Text.GameObject.AddComponent<JaltatoButtonScript>();
			opt2Button=opt2Text.GameObject.AddComponent<JaltatoButtonScript>();
			// Only the first option starts selected.
			opt1Button.firstSelected=true;
		}
		public void Destroy()
		{
			_backGround.Destroy();
			msgText.Destroy();
			opt1Text.Destroy();
			opt2Text.Destroy();
		}
	}
}
