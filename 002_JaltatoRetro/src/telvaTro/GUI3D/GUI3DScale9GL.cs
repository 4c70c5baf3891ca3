/*
 * Draws a nine-slice panel directly with GL in pixel coordinates, instead of through its mesh
 * renderer, which is turned off after the image is loaded. Every instance adds itself to a static
 * list in its constructor and leaves it in Destroy. DrawAll walks that list and calls DrawWithGL
 * on each panel. UpdateCorners fills a 4x4 grid of pixel positions and UVs, and DrawWithGL emits
 * the nine quads of that grid.
 */
using UnityEngine;
using System.Collections.Generic;
using telvaTro.Factories;

namespace telvaTro.GUI3D
{
    public class GUI3DScale9GL : GUI3DScale9, IGUIGadget, IGUIScale9
    {
        /// <summary>
        /// The index is column + 4 * row: indices 0, 4, 8 and 12 share the left column, and 0 to 3
        /// share the top row.
        /// </summary>
        protected Vector3[] mVertices = new Vector3[16];//[X][Y] 
        protected Vector2[] mUv = new Vector2[16];//[X][Y] 

        public GUI3DScale9GL()
            : base()
        {
            // Registration runs after the base constructor has created the GameObject.
            _scale9List.Add(this);
        }

        protected static List<GUI3DScale9GL> _scale9List = new List<GUI3DScale9GL>();
        public static List<GUI3DScale9GL> allScale9s
        {
            get { return _scale9List; }
        }
        public static void DrawAll()
        {
            for (int i = 0; i < _scale9List.Count; i++)
            {
                _scale9List[i].DrawWithGL();
            }
        }
        public override void Destroy()
        {
            _scale9List.Remove(this);
            base.Destroy();
        }

        public override void CreateFromImage(Texture Image, Rect imageInnerRectangle, int polymorphhack)
        {
            base.CreateFromImage(Image, imageInnerRectangle, polymorphhack);
            // The renderer is disabled so that only the GL pass draws this panel.
            _gameObject.renderer.enabled = false;
        }
        public override void CreateFromImage(string imageFileName, Rect imageInnerRectangle)
        {
            base.CreateFromImage(imageFileName, imageInnerRectangle);
            _gameObject.renderer.enabled = false;
        }

        /// <summary>
        /// The panel spans three times the stored rectangle's size, with 4 px borders. The inner UV
        /// edges come from the inner rectangle's offset as a share of the outer image size.
        /// Example: a width of 100 gives columns at 0, 4, 296 and 300 before the x offset.
        /// </summary>
        protected override void UpdateCorners()
        {
			///////////X
			Vector2 scale = new Vector2(_scale9Rect.width*3, _scale9Rect.height*3);
			// The border is fixed at 4 pixels on every call, replacing whatever BorderFactor held.
			_borderfactor = 4f;
			float b = _borderfactor;
			float s = ImageInnerRectangle.x / ImageOuterRectangle.width;
			
			mVertices[0 ].x = mVertices[4 ].x = mVertices[8 ].x = mVertices[12].x = 0;
			  mUv[0 ].x =   mUv[4 ].x =   mUv[8 ].x =   mUv[12].x = 0;
			mVertices[1 ].x = mVertices[5 ].x = mVertices[9 ].x = mVertices[13].x = b;
			  mUv[1 ].x =   mUv[5 ].x =   mUv[9 ].x =   mUv[13].x = s; 
			mVertices[2 ].x = mVertices[6 ].x = mVertices[10].x = mVertices[14].x = scale.x - b;
			  mUv[2 ].x =   mUv[6 ].x =   mUv[10].x =   mUv[14].x = 1 - s;
			mVertices[3 ].x = mVertices[7 ].x = mVertices[11].x = mVertices[15].x = scale.x;
			  mUv[3 ].x =   mUv[7 ].x =   mUv[11].x =   mUv[15].x = 1;

			///////////Y
			float borderFactor = _borderfactor;
			float d = borderFactor;
			float t = ImageInnerRectangle.y / ImageOuterRectangle.height;
			
			mVertices[0 ].y = mVertices[1 ].y = mVertices[2 ].y = mVertices[3 ].y = 0;
			  mUv[0 ].y =   mUv[1 ].y =   mUv[2 ].y =   mUv[3 ].y = 0;
			mVertices[4 ].y = mVertices[5 ].y = mVertices[6 ].y = mVertices[7 ].y = d;
			  mUv[4 ].y =   mUv[5 ].y =   mUv[6 ].y =   mUv[7 ].y = t; 
			mVertices[8 ].y = mVertices[9 ].y = mVertices[10].y = mVertices[11].y = scale.y-d;
			  mUv[8 ].y =   mUv[9 ].y =   mUv[10].y =   mUv[11].y = 1-t;
			mVertices[12].y = mVertices[13].y = mVertices[14].y = mVertices[15].y = scale.y;
			  mUv[12].y =   mUv[13].y =   mUv[14].y =   mUv[15].y = 1;

            for (int i = 0; i < 16; i++)
            {
                mVertices[i].x += _scale9Rect.x;
                // LoadPixelMatrix puts y = 0 at the bottom, so rows are flipped to grow down from
                // the top. Example: pixelHeight 600 maps row 0 to 597.
                mVertices[i].y = Camera.main.pixelHeight - mVertices[i].y - 3;
            }
        }
        public void DrawWithGL()
        {
			// SetPass binds the material before GL.Begin. PopMatrix at the end restores the matrix
			// that LoadPixelMatrix replaces.
			GL.PushMatrix();
            Material.mainTexture = this.Image;
            Material.SetPass(0);
            GL.LoadPixelMatrix(0, Screen.width, 0, Screen.height);
			GL.Begin(GL.QUADS);
            // Each quad lists its grid vertices as top-left, top-right, bottom-right, bottom-left.
            // The nine quads go row by row across the 4x4 grid.
            DrawVertex(0);
            DrawVertex(1);
            DrawVertex(5);
            DrawVertex(4);

            DrawVertex(1);
            DrawVertex(2);
            DrawVertex(6);
            DrawVertex(5);

            DrawVertex(2);
            DrawVertex(3);
            DrawVertex(7);
            DrawVertex(6);

            DrawVertex(4);
            DrawVertex(5);
            DrawVertex(9);
            DrawVertex(8);

            DrawVertex(5);
            DrawVertex(6);
            DrawVertex(10);
            DrawVertex(9);

            DrawVertex(6);
            DrawVertex(7);
            DrawVertex(11);
            DrawVertex(10);

            DrawVertex(8);
            DrawVertex(9);
            DrawVertex(13);
            DrawVertex(12);

            DrawVertex(9);
            DrawVertex(10);
            DrawVertex(14);
            DrawVertex(13);

            DrawVertex(10);
            DrawVertex(11);
            DrawVertex(15);
            DrawVertex(14);

			GL.End();
			GL.PopMatrix();
        }
        protected void DrawVertex(int i)
        {
            // The texture coordinate is set before the vertex, because GL.Vertex submits the
            // current texture coordinate with it.
            GL.TexCoord(mUv[i]);
            GL.Vertex(mVertices[i]);
        }
    }
}
