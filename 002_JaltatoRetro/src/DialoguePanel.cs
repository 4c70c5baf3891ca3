/*
 * Builds a dialogue box as a tree of GUI parts: a skinned background panel, a portrait image
 * placed against its left or right side, a title label and a body text label, all parented to the
 * background. The shorter create overloads fill in a null parent and top-left alignment and pass
 * everything to the full builder. Afterwards, setTitle and setDialogue swap the label text, and
 * fadeOut fades every part together.
 */
using UnityEngine;

public class DialoguePanel : EvilGuiComponent
{
	public static int barSize = 166;

	public EvilGuiPanel		bgPanel;
	public EvilGuiImage		image;
	public EvilGuiLabel		title;
	public EvilGuiLabel		text;
	
	public static DialoguePanel	create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide)
	{
		return create(name, image, title, dialogue, x, y, w, h, textRatio, rightSide, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static DialoguePanel	create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide, EvilGuiComponent parentComponent)
	{
		return create(name, image, title, dialogue, x, y, w, h, textRatio, rightSide, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	public static DialoguePanel	create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject go		= new GameObject();
		EvilGui	evilgui		= EvilGui.instance();
		DialoguePanel guipanel	= go.AddComponent("DialoguePanel") as DialoguePanel;
		
		guipanel.attachTransform = guipanel.transform;

		guipanel.setName(name);
		
		//register component with GUI and parent
		guipanel.register(parentComponent);

		guipanel.bgPanel = EvilGuiPanel.create(name + "_dialoguePanel", x, y, w, h, guipanel, verticalAlign, horizontalAlign);
		guipanel.bgPanel.setSkin("PanelComplexDialogue");

		//Find Aspect
		float aspect = (float)image.width / (float)image.height;
		// The image height is two thirds of the screen height, and the division happens first, so
		// a 1000-pixel screen gives 333 * 2 = 666. The width keeps the texture's aspect, so a
		// 512x1024 texture comes out round(666 * 0.5) = 333 wide. The texture must not be null,
		// because its size is read here.
		int imgHeight = (Screen.height / 3) * 2;
		int imgWidth = Mathf.RoundToInt(imgHeight * aspect);

		// The portrait is centred vertically and offset by minus half its width from the side that
		// rightSide selects.
		guipanel.image = EvilGuiImage.create(name + "_image", image, -imgWidth / 2, 0, imgWidth, imgHeight, guipanel.bgPanel, EvilGuiComponent.Align.Middle, rightSide ? EvilGuiComponent.Align.Right : EvilGuiComponent.Align.Left);
		guipanel.image.zorder = guipanel.bgPanel.zorder - 1;



		// The title is inset 48 pixels and lifted by 26 pixels scaled by textRatio, then floored,
		// so a ratio of 1.5 gives y = -39. The title and the body share the same font scale.
		guipanel.title = EvilGuiLabel.create(name + "_title", title, 48, Mathf.FloorToInt(-26f * textRatio), guipanel.bgPanel);
		guipanel.title.setSkin("PanelComplexDialogue_Title");
		guipanel.title.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		guipanel.title.setFontScale(textRatio);

		guipanel.text = EvilGuiLabel.create(name + "_text", dialogue, 28, 28, guipanel.bgPanel);
		guipanel.text.setSkin("PanelComplexDialogue_Text");
		guipanel.text.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		guipanel.text.setFontScale(textRatio);

		guipanel.w = w;
		guipanel.h = h;
		
		// set coords to relative position of parent
		guipanel.x = x;
		guipanel.y = y;
		
		guipanel.verticalAlign = verticalAlign;
		guipanel.horizontalAlign = horizontalAlign;
		
		guipanel.masterComponent = guipanel;
		guipanel.evilgui = evilgui;
		
		return guipanel;
	}

	public void setTitle(string _title)
	{
		title.setText(_title);
	}
	
	public void setDialogue(string _dialogue)
	{
		text.setText(_dialogue);
	}
	
	public override void onSkinChange(string skinName)
	{
	}

	/// <summary>
	/// Fades the box out over 0.5 seconds, with alpha going linearly from 1 to 0. On each step,
	/// every part that is not null gets its own skin's text colour RGB with the eased alpha, so any
	/// earlier tint on a part is replaced. The easing is returned to the caller.
	/// </summary>
	public Easing fadeOut()
	{
		return Easing.easeFloat(1f, 0f, 0.5f, EasingType.Linear).setOnEasingProgressFloat(
			(Easing es, float val)=>{

			if (title != null)
				title.setColor(new Color(title.skin.textColor.r, title.skin.textColor.g, title.skin.textColor.b, val));
			if (bgPanel != null)
				bgPanel.setColor(new Color(bgPanel.skin.textColor.r, bgPanel.skin.textColor.g, bgPanel.skin.textColor.b, val));
			if (text != null)
				text.setColor(new Color(text.skin.textColor.r, text.skin.textColor.g, text.skin.textColor.b, val));
			if (image != null)
				image.setColor(new Color(image.skin.textColor.r, image.skin.textColor.g, image.skin.textColor.b, val));
		});
	}
}
