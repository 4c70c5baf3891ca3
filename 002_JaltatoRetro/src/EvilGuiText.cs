/*
 * A single-line text input built from three children: a frame panel, a label inside it showing the
 * text, and a "_" cursor label anchored bottom-right to that label. While the component has focus,
 * onInputUpdate reads characters typed under its own InputDirector key, edits text through
 * applyInput, pushes the result to the label and blinks the cursor. Without focus the cursor is
 * hidden by setting its alpha to 0. Up and Down key releases and Enter are passed on as onUpArrow,
 * onDownArrow and onPressEnter events.
 */
using UnityEngine;
using ZallaDex.InputManagemet;
using ZallaDex.Timers;
public class EvilGuiText:EvilGuiComponent
{
	public EvilGuiPanel panelScript;
	public EvilGuiLabel labelScript;
	public EvilGuiLabel cursorScript;
	
	public TimedExecution tm;
	
	public string text = string.Empty;
	public int maxChars = 100;
	
	public TextMesh textmesh;
	
	public static EvilGuiText create(string name, string labeltext, int x, int y, int w, int h)
	{
		return create(name, labeltext, x, y, w, h, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}

	public static EvilGuiText create(string name, string labeltext, int x, int y, int w, int h, EvilGuiComponent parentComponent)
	{
		return create(name, labeltext, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
	public static EvilGuiText create(string name, string labeltext, int x, int y, int w, int h, EvilGuiComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		GameObject temp = new GameObject();
		EvilGui evilgui = EvilGui.instance();
		
		EvilGuiText script = temp.AddComponent("EvilGuiText") as EvilGuiText;
		script.setName(name);
		
		script.attachTransform = script.transform;
		// Registered before the children are created, since each child takes this component as its
		// parent; only this component gathers clicks.
		script.register(parentComponent);
		script.gatherClicks = true;
		
		EvilGuiSkin skin = evilgui.getSkin("Text");
		
		script.panelScript = EvilGuiPanel.create(name + "_frame", 0, 0, w, h, script, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		script.panelScript.gatherClicks = false;
		
		script.labelScript = EvilGuiLabel.create(name + "_label", labeltext, skin.textHorizontalPadding, skin.textVerticalPadding, script.panelScript, skin.textVerticalAlign, skin.textHorizontalAlign);
		script.labelScript.gatherClicks = false;
		
		script.cursorScript = EvilGuiLabel.create(name + "_label_cursor", "_", -skin.textHorizontalPadding, skin.textVerticalPadding, script.labelScript, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		script.cursorScript.gatherClicks = false;
		
		script.evilgui = evilgui;
		script.w = w;
		script.h = h;
		script.x = x;
		script.y = y;
		script.verticalAlign = verticalAlign;
		script.horizontalAlign = horizontalAlign;
		
		script.setSkin("Text");
		script.tm = new TimedExecution();
		
		return script;
	}
	
	public override void onSkinChange (string skinName)
	{
		labelScript.setSkin(skinName);
		panelScript.setSkin(skinName);
	}
	
	public string getText()
	{
		return text;
	}
	
	public void setText(string _text)
	{
		labelScript.setText(_text);
		text = _text;
		if(_text == string.Empty)
			labelScript.w = 0;
		this.refresh();
	}
	
	public override void onInputUpdate()
	{
		if(hasfocus) 
		{
			// The key "EvilGuiText_" + name must match the one claimed in _onFocus and released in
			// _onLostFocus.
			string gather = InputDirector.getInputString("EvilGuiText_" + this.name);
			
			if(InputDirector.getKeyUp("EvilGuiText_" + this.name, KeyCode.UpArrow))
			{
				dispatchEvent("onUpArrow", Vector3.zero, this);
			}
			if(InputDirector.getKeyUp("EvilGuiText_" + this.name, KeyCode.DownArrow))
			{
				dispatchEvent("onDownArrow", Vector3.zero, this);
			}

			if(gather != null && gather.Length > 0)
			{
				// text is edited in place through ref.
				applyInput(ref text, gather);
				labelScript.setText(text);
				this.refresh();
			}
			
			// Alternates cursorUp and cursorDown every 500 on the timer, advanced by frame time.
			tm.ToggleEvery(500, Time.deltaTime, new TimedExecution.TimedDelegate(cursorUp), new TimedExecution.TimedDelegate(cursorDown));
		}
		else
		{
			cursorDown();
		}
	}
	
	protected override void _onFocus()
	{
		InputDirector.getFocus("EvilGuiText_" + this.name);
	}
	
	protected override void _onLostFocus()
	{
		InputDirector.releaseFocus("EvilGuiText_" + this.name);
	}
	
	public void unsetFocus()
	{
		this._onLostFocus();
	}
	
	public void setFocus()
	{
		this._onFocus();
	}
	
	private void cursorUp()
	{
		cursorScript.renderer.material.color = skin.textColor;
	}
	
	private void cursorDown()
	{
		cursorScript.renderer.material.color = new Color(skin.textColor.r,skin.textColor.g,skin.textColor.b,0.0f);
	}
	
	/// <summary>
	/// Applies typed characters in order: a tab stops and keeps everything applied so far,
	/// backspace (0x8) drops the last character, Enter or Return unfocuses and fires onPressEnter,
	/// and anything else is appended while under maxChars; "ab" with input "c\bd" gives "abd".
	/// </summary>
	protected string applyInput(ref string actual, string input)
	{
		foreach (char c in input)
		{
			if(c == '\t')
			{
				return actual;
			}
			else if (c == 0X8) 
			{
				if (actual.Length != 0) actual = actual.Substring(0, actual.Length - 1);
			}
			else if (c != '\n' && c != '\r')
			{
				// The check is made before appending, so the text can reach at most maxChars
				// characters.
				if(actual.Length < maxChars)
					actual += c;
			}
			else
			{
				unfocus(panelScript);
				dispatchEvent("onPressEnter", Vector3.zero, this);
			}
			
			
		}
		return actual;
	}
}
