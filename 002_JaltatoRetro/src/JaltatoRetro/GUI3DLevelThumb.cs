/*
 * Builds a level-select thumbnail from a scale-9 background box, the level's picture, a box
 * collider and a JaltatoButtonScript whose Info points back to this thumb. Initialize loads assets
 * using levelFile and levelName, so those fields must be set before it is called. It also pulls an
 * optional title out of the level's text asset. Destroy removes both child gadgets before the base
 * container.
 */
using System;
using UnityEngine;
using telvaTro.GUI3D;

namespace JaltatoRetro
{
	public class GUI3DLevelThumb:GUI3DContainer
	{
		public string levelFile;
		public string levelName;
		public string title;

		public GUI3DLevelThumb ()
		{

		}

		protected GUI3DScale9 _backGround;
		protected GUI3DImage _image;
		public JaltatoButtonScript button;

		public void Initialize()
		{

			GUI3DGadget.InitGUILayerIfNotExists();
			
			_backGround=CreateScale9(
				"Box_Background"
				,ResourcesManager.Self.LoadGUITexture("emptybar")
				,new Rect(10,10,44,44)
				,(float)(1f/50f)*GUI3DGadget.SCREEN3D.scaleFactor.magnitude
				,new Vector3(0,0,0)
				,Vector3.zero
				,Vector3.one
				,this);
			_backGround.Scale=new Vector3(0.45f,0.3f,0f);
			_backGround.Position=new Vector3(-0.45f*1.5f,0.1f*1.5f,0);
			
			_image=CreateImage("Box_Image",ResourcesManager.Self.LoadTexture("Textures/LevelThumbs/"+levelFile),
			                   Vector3.zero,Vector3.zero,Vector3.one,this);
			_image.Scale=new Vector3(0.45f,0.3f,0f)*2.75f;
			_image.Position=new Vector3(0,-0.3f,0);
			// One step above the background's queue, so the picture draws over the box.
			_image.GameObject.renderer.material.renderQueue=_backGround.GameObject.renderer.material.renderQueue+1;


			BoxCollider collider=GameObject.AddComponent<BoxCollider>();
			collider.size=new Vector3(1.5f,1f,1f);
			collider.center=new Vector3(0,-0.3f,0);
			button=GameObject.AddComponent<JaltatoButtonScript>();
			// Whatever reads the button's Info gets this thumb, with its levelFile, levelName and
			// title.
			button.Info=(object)this;
		
			// Takes the text between Title=" and the next quote, so Title="Cave" yields Cave. A
			// match at index 0, an empty title or a missing quote all leave title unchanged.
			string contents=JaltatoRetroDef.Self.GetLevelPlainTextAsset(levelName);
			if (contents!=null)
			{
				string search="Title=\"";
				
				int idx=contents.IndexOf(search);
				if (idx>0)
				{
					idx+=search.Length;
					contents=contents.Substring(idx);
					int endIdx=contents.IndexOf("\"");
					if (endIdx>0)
					{
						title=contents.Substring(0,endIdx);
					}
				}
			}
		}

		public override void Destroy()
		{
			_backGround.Destroy();
			_image.Destroy();
			base.Destroy();
		}
	}
}
