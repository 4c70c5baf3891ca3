/*
 * Each GUI repaint first draws all pending GUI3DScale9GL elements, then stretches one texture over
 * the full screen rectangle, which is sized once at start.
 */
using JaltatoRetro;
using UnityEngine;
using telvaTro.GUI3D;

public class CameraGUIScript : MonoBehaviour
{
    public Texture _guiTexture;
    protected Rect screenRect;
    // Use this for initialization
	void Start () {
        screenRect= new Rect(0, 0, Screen.width, Screen.height);
	}

    public void OnGUI()
    {
        // OnGUI also runs for layout and input events, so drawing only on Repaint keeps the
        // overlay from being drawn more than once per frame.
        if (Event.current.type != EventType.Repaint)
            return;

        GUI3DScale9GL.DrawAll();
        
        GUI.DrawTexture(screenRect, _guiTexture);

        GL.PushMatrix();
        
        GL.LoadPixelMatrix(0, Screen.width, 0, Screen.height);
        GL.Begin(GL.QUADS);
        GL.End();
        GL.PopMatrix();
    }

    public void OnPostRender()
    {
    }
}
