/*
 * Builds the same textured quad as GUI3DImage, but it always adds the box collider and loads only
 * by resource path. Its material uses the Unlit/Alpha 2 Side shader rather than the ZAlways one.
 */
using UnityEngine;
using telvaTro.Services;

namespace telvaTro.GUI3D
{
    public class GUI3DImageComposed : GUI3DGadget, IGUIGadget, IGUIImage, IGUIImageComposed
    {
        public Material Material;
       
        protected Texture Image;

        #region magicstuff
        protected Mesh mesh;
        protected MeshFilter meshFilter;
        protected PlaneMesh planeMesh;
        #endregion

        public GUI3DImageComposed()
        {
            mesh = new Mesh();
            meshFilter = _gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
            planeMesh = new PlaneMesh(1, 1, new Vector2(-1, 1) / 2);
            planeMesh.ApplyToMesh(mesh);

            meshFilter.mesh = mesh;
            _gameObject.AddComponent(typeof(MeshRenderer));
            _gameObject.AddComponent(typeof(BoxCollider));

            _gameObject.layer = UnityEngine.LayerMask.NameToLayer("GUI");
        }

        public void CreateFromImage(string imageFileName)
        {
            //Load the image
            this.Image = Resources.Load(imageFileName) as Texture2D;
            // A path that is missing, or whose asset is not a Texture2D, leaves Image null, so the
            // material gets no texture.
            Material = new Material(Shader.Find("Unlit/Alpha 2 Side"));
            
            Material.SetTexture("_MainTex", this.Image);
            _gameObject.renderer.material = Material;
            // Scale -1 plus offset 1 turns v into 1 - v, flipping the texture upside down within
            // its 0 to 1 range.
            _gameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
            _gameObject.renderer.material.mainTextureOffset = new Vector2(0, 1);
        }

        protected void UpdateCorners()
        {
           
        }
    }
}
