/*
 * Builds a textured quad with a renderer, a box collider and the GUI layer, and textures it from a
 * resource path as GUI3DImageComposed does; nothing here reads or shows text.
 */
using UnityEngine;
using telvaTro.Services;

namespace telvaTro.GUI3D
{
    public class GUI3DInputText : GUI3DGadget, IGUIGadget, IGUIImage
    {
        public Material Material;
        protected Texture Image;

        #region magicstuff
        protected Mesh mesh;
        protected MeshFilter meshFilter;
        protected PlaneMesh planeMesh;
        #endregion

        public GUI3DInputText()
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
            Material = new Material(Shader.Find("Unlit/Alpha 2 Side"));

            Material.SetTexture("_MainTex", this.Image);
            _gameObject.renderer.material = Material;
            // The scale is flipped and the offset moves v to run from 1 to 0, so the result
            // does not depend on the texture's wrap mode and matches the flipped
            // image.
            _gameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
            _gameObject.renderer.material.mainTextureOffset = new Vector2(0, 1);
        }

        protected void UpdateCorners()
        {
           
        }
    }
}
