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
            // Only the scale is flipped, with no offset, so v runs from 0 to -1 and the result
            // depends on the texture's wrap mode. With repeat wrapping it matches the flipped
            // image.
            _gameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
        }

        protected void UpdateCorners()
        {
           
        }
    }
}
