/*
 * A singleton tooltip made of a scale-9 background and a text mesh, created lazily by current and
 * parented to the GUI layer. SetSelected stores the hovered object, sets the text and sizes the
 * background to the text's width. FadeIn is meant to be called repeatedly: it raises the
 * background alpha, and once the hint is more than half visible, a mouse move of more than 10
 * pixels hides it. PlaceOnMouse moves the hint to the cursor.
 */
using System;
using UnityEngine;

namespace telvaTro.GUI3D
{
	public class GUI3DHint:GUI3DGadget
	{
		protected GUI3DScale9 _backGround;
		protected GUI3DTextPrefab _text;
		protected object _selected;



		public static GUI3DHint _instance;
		protected bool disabled;
		protected Vector3 mousePos;
		/// <summary>
		/// Its alpha is the fade state, starting fully transparent.
		/// </summary>
		protected Color fadeColor=new Color(1f,1f,1f,0f);
		public static GUI3DHint current
		{
			get
			{
				if(_instance==null)
				{
					_instance=new GUI3DHint();
					_instance.Initialize();
				}
				return _instance;
			}
		}

		public object selected
		{
			get {return _selected;}
		}





		public virtual void Initialize()
		{
			GUI3DGadget.InitGUILayerIfNotExists();
			
			GameObject.name = "HintContainer";
			
			_backGround=CreateScale9(
				"Hint"
			    ,JaltatoRetro.ResourcesManager.Self.LoadGUITexture("hintBg")
				,new Rect(30,30,196,196)
				,(float)(3f/50f)
				,new Vector3(0,0,0)
				,Vector3.zero
				,Vector3.one/1000
				,this);
			_backGround.GameObject.transform.localPosition=Vector3.zero;
			GameObject.Destroy(_backGround.GameObject.GetComponent<BoxCollider>());
			
			_text=GUI3DTextPrefab.CreateTextPrefab("TextFieldText","DefaultBlackText",new Vector3(4f/100f,-60f/100f,0),Vector3.zero,new Vector3(1,1,0)/50000,this,"TextField");
			_text.GameObject.transform.localPosition=new Vector3(0.00015f,-0.00015f,0);
			
			GameObject.transform.parent=GameObject.Find(GUI3DGadget.CURRENT_GUI_LAYER_NAME).transform;

			_gameObject.transform.localScale = Vector3.one;
			_gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// The text's queue is one above the background, so the text draws on top of it.
			_backGround.GameObject.renderer.material.renderQueue=5000	;
			_text.GameObject.renderer.material.renderQueue=5001	;
			RefreshContent();
		}

		public void RefreshContent()
		{
			
			// This sets a fixed default size; SetSelected later replaces the x scale.
			_backGround.Scale=new Vector3(0.0007f,0.00015f,0.0006f);
		}
		public void PlaceOnMouse()
		{
			
			// A depth of 1 places the hint one unit in front of the camera, under the cursor. It
			// moves the singleton rather than this instance.
			Vector3 newPos=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,1));

			
			_instance.GameObject.transform.position=newPos;
		}
		public void SetSelected(object selected_,string txt)
		{
			
			// A null or blank text leaves the selection and display unchanged.
			if (txt==null) return;
			if (txt.Trim()==string.Empty) return;
			if (_text.GameObject==null) return;
			try
			{
				_selected=selected_;
				_text.text=txt;
				
				GameObject.Destroy(_text.GameObject.GetComponent<BoxCollider>());

				// A temporary collider measures the text: Unity fits a new BoxCollider to the mesh
				// bounds, and its x size is read before it is destroyed.
				var b=_text.GameObject.AddComponent<BoxCollider>();
				float xsize=b.size.x;
				GameObject.Destroy(_text.GameObject.GetComponent<BoxCollider>());

				// The width grows with the text. For example, xsize 60 gives 0.0001+0.0005 =
				// 0.0006.
				_backGround.Scale=new Vector3(0.0001f+xsize/120000f,0.00015f,0.0006f);
				// Resetting alpha to 0 and enabling the text lets the fade start over for the new
				// hint.
				fadeColor=new Color(1f,1f,1f,0f);
				_text.textMesh.renderer.enabled=true;
				disabled=false;

			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
			}
		}
		public void FadeIn()
		{
			if(disabled==false)
			{
				// Alpha rises by the frame time, so full opacity takes about one second; it is
				// clamped at 1.
				fadeColor.a+=Time.deltaTime;
				if (fadeColor.a>1f) fadeColor.a=1f;
				_backGround.GameObject.renderer.material.SetColor("_Color",fadeColor);
			}

		
			// While alpha is at most 0.5, the mouse position is recorded on every call. Above 0.5,
			// moving more than 10 pixels from that point hides the hint and stops further fading
			// until SetSelected runs again.
			if (fadeColor.a>0.5)
			{
				if ((mousePos-Input.mousePosition).magnitude>10)
				{
					FadeOut();
					disabled=true;
				}
			}
			else
			{
				mousePos=Input.mousePosition;
			}
		}

		public void FadeOut()
		{
			// This zeroes only the material colour; fadeColor keeps its alpha.
			_backGround.GameObject.renderer.material.SetColor("_Color",new Color(1f,1f,1f,0f));
			_text.textMesh.renderer.enabled=false;


		}
	}
}
