/*
 * Builds a single textured quad gadget. The constructor adds a mesh, a renderer, an optional box
 * collider and the GUI layer to the gadget's object, and CreateFromImage later gives it a texture
 * through a new material.
 */
using UnityEngine;
using telvaTro.Services;

namespace telvaTro.GUI3D
{
    public class GUI3DImage : GUI3DGadget, IGUIGadget, IGUIImage
    {
        /// <summary>
        /// Read only in the constructor, so it must be set before an image is created.
        /// </summary>
        public static bool COLLIDER_ON_CREATE = true;

        public UnityEngine.Material Material;
       
        protected UnityEngine.Texture Image;

        #region magicstuff
        protected Mesh mesh;
        protected MeshFilter meshFilter;
        protected PlaneMesh planeMesh;

        public string shaderName = "Unlit/Alpha 2 Side ZAlways";
        #endregion

        public GUI3DImage()
        {
            mesh = new Mesh();
            meshFilter = _gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
            planeMesh = new PlaneMesh(1, 1, new Vector2(-1, 1) / 2);
            planeMesh.ApplyToMesh(mesh);

            meshFilter.mesh = mesh;
            _gameObject.AddComponent(typeof(MeshRenderer));

            if (COLLIDER_ON_CREATE)
            {
                _gameObject.AddComponent(typeof(BoxCollider));
            }

            // NameToLayer returns -1 when the project defines no GUI layer, and Unity rejects -1
            // as a layer.
            _gameObject.layer = UnityEngine.LayerMask.NameToLayer("GUI");
        }

        public void CreateFromImage(string imageFileName)
        {
            //Load the image
            CreateFromImage(UnityEngine.Resources.Load(imageFileName) as UnityEngine.Texture2D);           
        }

        public void CreateFromImage(UnityEngine.Texture2D texture)
        {
            this.Image = texture;
            // Shader.Find returns null for a shader that is not included in the build, and
            // building a Material from it fails.
            Material = new UnityEngine.Material(UnityEngine.Shader.Find(shaderName));
            
            Material.SetTexture("_MainTex", this.Image);
            _gameObject.renderer.material = Material;
            // Scale -1 with offset 1 maps v to 1 - v, which flips the texture vertically while
            // keeping samples inside 0 to 1.
            _gameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
            _gameObject.renderer.material.mainTextureOffset = new Vector2(0, 1);
        }

        protected void UpdateCorners()
        {
           
        }
    }
}
