/*
 * Builds three nested test panels at start, each a child of the previous one, and gives the two
 * outer panels clip areas; setup1 and Update do nothing.
 */
using UnityEngine;

public class GuiSetup : MonoBehaviour
{

    EvilGuiLabel title_label;
    EvilGuiButton first_button;

    void Start()
    {
        EvilGuiPanel p0 = EvilGuiPanel.create("Test.Panel0", 0, 0, 400, 400, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
        EvilGuiPanel p1 = EvilGuiPanel.create("Test.Panel1", 100, 100, 200, 200, p0, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
        EvilGuiPanel p2 = EvilGuiPanel.create("Test.Panel2", 100, 100, 100, 100, p1, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);

        p1.setClipArea(50, 50, 100, 100);
        p0.setClipArea(50, 50, 300, 300);
    }

    public void setup1()
    {
    }

    void Update()
    {

    }
}
