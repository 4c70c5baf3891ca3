/*
 * A menu button that can be driven by keyboard focus as well as the mouse. Whenever it gains or
 * loses focus, it passes that change to the EvilGuiButton on the same GameObject as a mouse enter
 * or exit. A confirm key becomes a mouse-up on that button. While it holds focus, left and right
 * keys raise OnLeft and OnRight. It also plays a move sound once each time focus arrives and a
 * select sound when confirmed.
 */
using System;
using UnityEngine;
using telvaTro.Accessibiliy;
using JaltatoRetro;

public class JaltatoButtonNEWGUIScript : StandardButtonScript
{
    public delegate void JaltatoRetroGUIEvent();
    public event JaltatoRetroGUIEvent OnRight;
    public event JaltatoRetroGUIEvent OnLeft;
	public bool firstSelected;
	private EvilGuiButton evilButtonRef;
	/// <summary>
	/// Stays true while the button is current so "Menu_Move" plays only on the frame focus arrives;
	/// it is cleared whenever focus is elsewhere.
	/// </summary>
	protected bool soundFlag;

    protected bool _selected;
    protected bool _lastIsCurrent;

    public JaltatoButtonNEWGUIScript()
    {

    }

    public override void Start()
    {
        base.Start();
		
		// Looked up by component name; the `as` cast leaves it null if the GameObject has no
		// EvilGuiButton.
		evilButtonRef = gameObject.GetComponent("EvilGuiButton") as EvilGuiButton;
		
		_screenQueryFlipY = true;
		_screenQueryFlipX = true;
		
		// Setting soundFlag before taking focus keeps the initially focused button from playing
		// the move sound on the first Update.
		if (firstSelected) {
			soundFlag = true;
			AccessibilityManager.Self.SetFocus(this);
		}
		
    }

    public override void Update()
    {
        base.Update();
        if (IsCurrent)
        {
            if (soundFlag == false)
            {
                JaltatoRetroAudio.Self.PlaySound("Menu_Move");
                soundFlag = true;
            }
            // Left/right presses are only forwarded while this button holds focus, so only the
            // focused button reacts.
            if (AccessibilityManager.currentKeyb.OnRight())
            {
                if (OnRight != null) OnRight();

            }
            if (AccessibilityManager.currentKeyb.OnLeft())
            {
                if (OnLeft != null) OnLeft();
            }
        }
        else
        {
            soundFlag = false;
            // Update only reaches here when not current, so this catches the frame focus was lost
            // and lets UpdateAccessibility send the mouse-exit.
            if (_lastIsCurrent != _isCurrent)
                UpdateAccessibility();
        }
    }

    public override void OnAccessibilityKeyOk()
    {
        if (IsCurrent)
        {
            JaltatoRetroAudio.Self.PlaySound("Menu_Select");
            // Confirming focus is turned into a mouse-up on the EvilGuiButton at the origin, so it
            // runs the same handler as a click.
            evilButtonRef.onMouseUp(new Vector3(0,0,0), evilButtonRef);
        }

        base.OnAccessibilityKeyOk();
    }

    protected override void UpdateAccessibility()
    {
        // Acts only on a change of focus, so enter and exit are each sent once per transition
        // rather than every call.
        if (IsCurrent != _lastIsCurrent)
        {
            if (IsCurrent)
            {
                evilButtonRef.onMouseEnter(new Vector3(0, 0, 0), evilButtonRef);
            }
            else
            {
                evilButtonRef.onMouseExit(new Vector3(0, 0, 0), evilButtonRef);
            }
        }
		

        // Recording the state after the comparison is what makes the next call see a transition
        // only when focus really changes.
        _lastIsCurrent= IsCurrent;

    }
	
	/// <summary>
	/// Gets the screen coordinates.
	/// </summary>
	/// <value>The screen coordinates.</value>
	public override Vector2 ScreenCoordinates {
		get {
			try
            {
                // A disabled button reports the origin; Vector3.zero converts implicitly to a
                // Vector2 zero.
                if (this.enabled == false) return Vector3.zero;
                if (this.gameObject == null) return new Vector2(0f, 0f);
                // Screen position comes from world x and z: x is scaled by 100 and rounded, z is
                // used as is; e.g. position (1.234, 0, 5) gives (123, 5).
                Vector2 ret = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.z);
                ret.x *= 100f;
                ret.x = Mathf.RoundToInt(ret.x);
                return ret;
            }
            catch (Exception e)
            {
                // On any exception, the error is logged, the button leaves focus handling and the
                // component is destroyed before the origin is returned.
                Trace.Log("error=" + e.Message);
                RemoveFromFocusManager();
                Destroy(this);
            }
            return new Vector2(0f, 0f);
		}
	}
    

}
