/*
 * Shows a scrolling news ticker. TickMe stores the panel and label, then starts a coroutine that
 * posts Mode and Version to the configured ticker URL and reads back a JSON array of messages.
 * showMessage sets the text, colour and an optional click-to-open link, then eases the label's x
 * position from just off the panel's left edge to its right edge. On completion it calls itself
 * with the next index, wrapping to 0, so the messages loop for as long as the easing runs. Every
 * ticker easing is in the "Ticker" group, which is removed when the component is destroyed.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LabelTicker : MonoBehaviour {

	private EvilGuiPanel tickerPanel;
	private EvilGuiLabel lbTicker;

	private JsonData messages;

	// Use this for initialization
	void Start () {		
		
	}

	public void TickMe(EvilGuiPanel _tickerPanel, EvilGuiLabel _lbTicker){
		tickerPanel = _tickerPanel;
		lbTicker = _lbTicker;
		StartCoroutine(loadTicker());
	}

	public IEnumerator loadTicker(){		
		WWWForm webEndpoint = new WWWForm();
		webEndpoint.AddField ("Mode", "Messages");			
		webEndpoint.AddField ("Version", GameOptions.Self.gameVersion);
		
		WWW webObject = new WWW (GameOptions.Self.newsTickerURL, webEndpoint);
		yield return webObject;

		// A request error or an empty body leaves messages null, so showMessage returns at once
		// and nothing scrolls.
		if(webObject.error == null || webObject.error.Trim() == string.Empty){
			if(webObject.text != null && webObject.text.Trim() != string.Empty)
			{
				messages = JsonMapper.ToObject(webObject.text);				
				showMessage(0);
			}			
		}										
	}

	public void showMessage(int messageNum){
		if(lbTicker == null || messages == null || messages.Count == 0) return;

		// Each field is cast to string. Speed must hold a numeric string, and Color must be
		// "r,g,b" with values 0 to 255, as in "255,128,0", which gives Color32(255,128,0,255).
		string message = (string)messages[messageNum]["MessageText"];
		int speed = System.Convert.ToInt32((string)messages[messageNum]["Speed"]);
		string colorCode = (string)messages[messageNum]["Color"];
		string url = (string)messages[messageNum]["LinkURL"];		
		Color32 color = GameOptions.Self.newsTickerDefaultColor;

		if(colorCode != null && colorCode.Trim() != string.Empty){
			string[] colorParts = colorCode.Split(',');
			color = new Color32(
				System.Convert.ToByte(colorParts[0]),
				System.Convert.ToByte(colorParts[1]),
				System.Convert.ToByte(colorParts[2]),
				255
				); 

		}

		lbTicker.setText(message);
		lbTicker.setColor(color);
		
		if(url != null && url.Trim() != string.Empty)
		{
			// A click leaves full screen and opens this message's URL after 1.5 s. When a message
			// has no URL, the handler is removed so a click does not open the previous message's
			// link.
			tickerPanel.registerDelegate("onMouseDown", delegate(Vector3 coords, EvilGuiComponent cmp) {
				Screen.fullScreen = false;
				Easing.easeFloat(0, 1, 1.5f, EasingType.Linear).setOnEasingComplete(delegate(){
					Application.OpenURL(url);
				});
			});
		}
		else {
			tickerPanel.removeDelegate("onMouseDown");
		}


		// The label is refreshed first so its width matches the new text before the scroll
		// distance is computed.
		lbTicker.Update();
				
		// Example: with a label 300 wide and a panel 800 wide, x runs from -300 to 800, a distance
		// of 1100. At speed 100 that takes 11 s. A Speed of 0 uses the default speed from
		// GameOptions.
		float x1 = -lbTicker.w;
		float x2 = (tickerPanel.w);
		float realDistance = x2 - x1;
		
		float realSpeed = (speed == 0 ? GameOptions.Self.newsTickerDefaultSpeed : speed);
		float actualTime = realDistance / realSpeed;
		
		Easing.easeFloat(x1, x2, actualTime, EasingType.Linear, "Ticker").
			setOnEasingProgressFloat(delegate(Easing es, float val) {
			lbTicker.x = Mathf.RoundToInt(val);			
		}).
			setOnEasingComplete(delegate(){
			
			messageNum++;

			if(messageNum >= messages.Count)
				messageNum = 0;
		
			showMessage(messageNum);
		});
	
	}

	// Update is called once per frame
	void Update () {		
	}

	void Destroy(){		
		EasingManager.removeEasingGroup("Ticker");
	}

	/// <summary>
	/// Stops the ticker easings so their callbacks no longer touch the label after this object is
	/// gone.
	/// </summary>
	void OnDestroy(){
		EasingManager.removeEasingGroup("Ticker");
	}
}
