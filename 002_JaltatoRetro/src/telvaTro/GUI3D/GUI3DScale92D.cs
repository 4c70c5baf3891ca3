/*
 * Wraps a Scale9Sprite so that a screen-space nine-slice panel can be handled as a gadget.
 * CreateFromImage builds and registers the sprite, Set2DRect moves it, and Destroy unregisters it
 * before the base teardown runs.
 */
using UnityEngine;
using telvaTro.Services;


namespace telvaTro.GUI3D
{
    public class GUI3DScale92D : GUI3DGadget, IGUIGadget, IGUIScale9
    {
        private Scale9Sprite scale9_2D;
        

        #region ScaleStuff
        protected float _borderfactor = 10;
        protected float _sizefactor = 3;
        #endregion

        public GUI3DScale92D()
        {
          
        }

        public void CreateFromImage(Texture2D Image, int padding, Rect rect)
        {
            scale9_2D = new Scale9Sprite();

            // The texture must be set before the padding, because the padding is measured against
            // the texture size. Initialize then computes the UV pieces and adds the sprite to the
            // list that DrawAll draws.
            scale9_2D.Texture = Image;
            scale9_2D.SetInnerRectangleByPadding(padding);
            scale9_2D.Rectangle = rect;
            scale9_2D.Initialize();
        }


        public override void Destroy()
        {
            if(scale9_2D != null)
            {
                scale9_2D.Destroy();
            }
            base.Destroy();
        }

        public override void Set2DRect(Rect rect)
        {
            // Throws if called before CreateFromImage, because the sprite does not exist yet.
            scale9_2D.Rectangle = rect;
        }


        public float BorderFactor
        {
            get
            {
                return _borderfactor;
            }
            set
            {
                _borderfactor = value;
            }

        }

        public float SizeFactor
        {
            get
            {
                return _sizefactor;
            }
            set
            {
                _sizefactor = value;
            }
        }


        public void CreateFromImage(string imageFileName, Rect imageInnerRectangle)
        {
        }
    }
}
