/*
 * At start, sets this camera's viewport and black background, then creates a hidden full-screen
 * GUI3D image plane that carries a texture under a flare shader. The plane is built with an
 * "empty" texture through GUI3DGadget and then has its material, parent layer and transform
 * replaced. LateUpdate does nothing.
 */
using JaltatoRetro;
using UnityEngine;
using telvaTro.GUI3D;

public class CameraMotionFxScript : MonoBehaviour
{
    public Texture _guiTexture;
    protected Rect screenRect;
    // Use this for initialization
	void Start ()
    {
        // The height is the screen's height-to-width ratio in viewport units, e.g. 1920x1080 gives
        // 1080 / 1920 = 0.5625; adding 0f forces float division.
        camera.rect = new Rect(0, 0, 1, (0f + Screen.height) / (0f + Screen.width));
        screenRect= new Rect(0, 0, Screen.width, Screen.height);
        camera.backgroundColor = new Color(0, 0, 0, 1f);

        GUI3DImage myPrivateGui = GUI3DGadget.CreateImage(
            "MotionPlane",
            ResourcesManager.Self.LoadGUITexture("empty"),
            Vector3.zero,
            Vector3.zero,
            Vector3.one,
            null);
        
        myPrivateGui.GameObject.renderer.material.shader = Shader.Find("FX/Flare");
        myPrivateGui.GameObject.renderer.material.mainTexture = _guiTexture;
        // A scale of -1 with an offset of 1 flips the texture vertically, so a texture coordinate
        // v is sampled at 1 - v.
        myPrivateGui.GameObject.renderer.material.mainTextureScale = new Vector2(1, -1);
        myPrivateGui.GameObject.renderer.material.mainTextureOffset = new Vector2(0, 1f);
        myPrivateGui.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
        myPrivateGui.GameObject.transform.localPosition = Vector3.one;
        myPrivateGui.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        myPrivateGui.GameObject.transform.localScale = Vector3.one;
        myPrivateGui.Set2DRect(new Rect(Screen.width/2f, Screen.height/2f,
            Screen.width, Screen.height));
        myPrivateGui.GameObject.layer = 0;
        // With the renderer off and the collider removed, the plane neither draws nor takes part
        // in physics raycasts until code turns the renderer back on.
        myPrivateGui.GameObject.renderer.enabled = false;
        Destroy(myPrivateGui.GameObject.collider);
    }
    
    private void LateUpdate()
    {
    }
}
