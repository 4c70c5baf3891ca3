/*
 * Renders a nine-slice panel on a 3x3 quad mesh. CreateFromImage stores the texture, its full
 * pixel rectangle and the inner rectangle, and assigns a material. UpdateCorners then moves the
 * inner grid lines and their UVs so the borders keep a fixed world size as the object scales. The
 * UpdateScale override reaches UpdateCorners through Update, and UpdateColor copies the material
 * colour into _TintColor. CreateFromImage must run before any update, since the corner maths
 * divides by the outer rectangle's size.
 */
using UnityEngine;
using telvaTro.Services;


namespace telvaTro.GUI3D
{
    public class GUI3DScale9 : GUI3DGadget, IGUIGadget, IGUIScale9
    {
        public Material Material;
        /// <summary>
        /// Only x and y are read: they give the border widths in texture pixels, applied equally to
        /// both sides of each axis.
        /// </summary>
        public Rect ImageInnerRectangle;
        public Rect ImageOuterRectangle;
        protected Texture Image;

        #region ScaleStuff
        protected int border;
        protected float _borderfactor = 10;
        protected float _sizefactor = 3;
        #endregion

        #region magicstuff
        protected Mesh mesh;
        protected MeshFilter meshFilter;
        protected PlaneMesh planeMesh;
        #endregion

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


        public GUI3DScale9()
        {
            mesh = new Mesh();
            meshFilter = _gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
            planeMesh = new PlaneMesh(3, 3);
            planeMesh.ApplyToMesh(mesh);

            meshFilter.mesh = mesh;
            _gameObject.AddComponent(typeof(MeshRenderer));
            _gameObject.AddComponent(typeof(BoxCollider));
            _gameObject.layer = UnityEngine.LayerMask.NameToLayer("GUI");
        }

        public virtual void CreateFromImage(string imageFileName, Rect imageInnerRectangle)
        {
            //Load the image
            this.Image = Resources.Load(imageFileName) as Texture2D;
            // The 1 only selects the Texture overload. A failed load gives a null Image, which
            // skips all setup.
            CreateFromImage(this.Image, imageInnerRectangle,1);
        }

        public virtual void CreateFromImage(Texture Image_, Rect imageInnerRectangle, int polymorphhack)
        {
            this.Image = Image_;
            if (this.Image != null)
            {
                // Only the texture size is used, so the outer rectangle always starts at the
                // origin.
                this.ImageOuterRectangle = new Rect(0, 0, this.Image.width, this.Image.height);

                //Set the scale borders
                this.ImageInnerRectangle = imageInnerRectangle;

                Material = new Material(Shader.Find("Unlit/Alpha 2 Side ZAlways"));
                Material.SetTexture("_MainTex", this.Image);
                _gameObject.renderer.material = Material;
                _gameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
                _gameObject.renderer.material.mainTextureOffset = new Vector2(0, 1);
            }
        }

        protected override void UpdateScale()
        {
           
                this.Update();
        }

        protected override void UpdateColor()
        {
            // Copies the material's main colour into its _TintColor property.
            _gameObject.renderer.material.SetColor("_TintColor", _gameObject.renderer.material.color);

        }

        public void Update()
        {
             UpdateCorners();
        }

        protected virtual void UpdateCorners()
        {
            Vector3[] vertices = mesh.vertices;
            Vector2[] uvs = mesh.uv;

            // Dividing by lossyScale keeps the border constant in world units, since local width
            // times scale works out to ImageInnerRectangle.x * SizeFactor / width * BorderFactor.
            // Example: inner x 8, outer width 64, SizeFactor 3, BorderFactor 10 and lossyScale.x
            // 1.5 give 16 here, then factorX 16 / 64 * 10 = 2.5 and uvBorderX 8 / 64 = 0.125.
            float borderInMetersBeforeScalingX = ImageInnerRectangle.x * (SizeFactor / this._gameObject.transform.lossyScale.x);
            float factorX = borderInMetersBeforeScalingX / ImageOuterRectangle.width * BorderFactor;
            float uvBorderX = (float)this.ImageInnerRectangle.x / this.ImageOuterRectangle.width;

            // Vertices 1, 5, 9 and 13 form one grid column, and 2, 6, 10 and 14 another, inset by
            // factorX from vertex 15's x. Their UVs move to the matching texture borders.
            vertices[1].x = vertices[5].x = vertices[9].x = vertices[13].x = factorX;
            uvs[1].x = uvs[5].x = uvs[9].x = uvs[13].x = uvBorderX;

            vertices[2].x = vertices[6].x = vertices[10].x = vertices[14].x = vertices[15].x - factorX;
            uvs[2].x = uvs[6].x = uvs[10].x = uvs[14].x = 1.0f - uvBorderX;

            // Negated so the border is measured in the negative y direction, with the same scale
            // compensation as in x.
            float borderInMetersBeforeScalingY = -(ImageInnerRectangle.y * (SizeFactor / this._gameObject.transform.lossyScale.y));
            float factorY = borderInMetersBeforeScalingY / ImageOuterRectangle.height * BorderFactor;
            float uvBorderY = (float)this.ImageInnerRectangle.y / this.ImageOuterRectangle.height;

            vertices[4].y = vertices[5].y = vertices[6].y = vertices[7].y = factorY;
            uvs[4].y = uvs[5].y = uvs[6].y = uvs[7].y = uvBorderY;

            vertices[8].y = vertices[9].y = vertices[10].y = vertices[11].y = vertices[15].y - factorY;
            uvs[8].y = uvs[9].y = uvs[10].y = uvs[11].y = 1.0f - uvBorderY;

            // Mesh.vertices and Mesh.uv return copies, so writing them back is what updates the
            // mesh.
            mesh.vertices = vertices;
            mesh.uv = uvs;
        }
    }
}
