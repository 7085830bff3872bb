/*
 * Draws the help screen: a frame, a picture, a help text block, a title, a back button and a
 * clickable ad square with a gray border. Each OnGUI pass first calls intSizes to rebuild layout
 * rectangles from the current screen size, and the help text's font size comes from one of them.
 * The ad shows Constants.m_adTexture when it exists and m_adTexture2 otherwise. An invisible
 * button over the same rectangle opens the matching link. The back button and Escape, seen in
 * Update or OnGUI, lead to the main menu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HelpGui : MonoBehaviour {
	public Texture2D menuBar;
	public Texture2D picture;
	public Texture2D transparentTexture;
	public GUIStyle textStyle;
	private Rect _menuBarRect, _backButtonRect, _pictureRect, _text1Rect, _text2Rect, _helpText;
	private Model model;
	private AudioManager audioManager;
	public Texture2D m_adTexture2;
	private int _bannerSize;
	private bool _showAd, _leaving;
	private Texture2D _quadTexture;

	public HelpGui(){
		textStyle = new GUIStyle();
		// This is the width in pixels of the gray frame that DrawQuad paints on each side of the
		// ad.
		_bannerSize = 2; 
	}
	
	public virtual void Start(){
		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Help Menu");
		}
		
		audioManager = (AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager));
		model = Model.getInstance();
		
		int sizeAdv = (int) ( (300f / 1280f) * Screen.width );
	}
	
	public virtual void OnGUI(){
		intSizes();
		
		UIHelper.drawTexture(10, 20, 620, 440, menuBar, false, false, false, false, 0, 0);
		UIHelper.drawTexture(50, 80, 220, 140, picture, false, false, false, false, 0, 0);
		
		//BUTTON Back
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*247/255, 1f*229/255, 1f*219/255);
		textStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/22;
		UIHelper.drawButton (30, 20, 70, 50, textStyle, Texts.creditsBack, onBackClick);
		
		//BACK
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
		
		//TEXT
		textStyle.alignment = TextAnchor.UpperLeft;
		textStyle.normal.textColor = new Color(1f*114/255, 1f*97/255, 1f*77/255);
		textStyle.hover.textColor = new Color(1f*114/255, 1f*97/255, 1f*77/255);
		// This reads _text1Rect, so intSizes has to run earlier in the same pass. At 1280x720 that
		// rect is 750 by 660, and 660 / 28.5 truncates to 23.
		textStyle.fontSize = (int) ( Mathf.Min(_text1Rect.width, _text1Rect.height)/28.5f );
		UIHelper.drawLabel(275, 75, 320, 440, Texts.helpText1, textStyle);

		//TITLE
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/22;
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		UIHelper.drawLabel(270, 20, 100, 50, Texts.help, textStyle);
		
		int sizeAd = (int) ( (300f / 1280f) * Screen.width );

		// x is 0.140625 of the width. At 1280x720, sizeAd is 300 and the square's corner is at
		// (180, 337.5).
		Rect adRect = new Rect(Screen.width - 0.859375f * Screen.width,  0.46875f * Screen.height, sizeAd, sizeAd);

		// The quad is drawn before the ad, so the ad covers its middle and only the border shows.
		// At 1280x720 the quad is 304 square with its corner at (178, 335.5).
		DrawQuad(new Rect(adRect.x - _bannerSize, adRect.y - _bannerSize, adRect.width + _bannerSize * 2, adRect.height + _bannerSize * 2), Color.gray); 

		//EXTERNAL ADS
		if(Constants.m_adTexture){

			// A Unity object tests false when it is null or destroyed. _showAd limits the Shown
			// event to one per screen instance.
			GUI.DrawTexture(adRect, Constants.m_adTexture);

			if(!_showAd){
				_showAd = true;
				if (GoogleAnalytics.instance){
					GoogleAnalytics.instance.RecordEvent("InternalAdsShown", "InternalAds", "Online", "Shown");
				}
			}
		}
		else{
			GUI.DrawTexture(adRect, m_adTexture2);
		}

		// An empty GUIStyle makes this button invisible over the ad. The click branch tests the
		// texture again, so the link it opens matches the ad drawn in this pass.
		if(GUI.Button(adRect, string.Empty, new GUIStyle())){
			//EXTERNAL ADS
			if(Constants.m_adTexture){

				Application.OpenURL(Constants.m_URLToOpen);

				if (GoogleAnalytics.instance){
					GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Online", "Clicked");
				}
			}
			else{
				FOG.API.GoToURL(Constants.defaultURL);

				if (GoogleAnalytics.instance){
					GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Offline", "Clicked");
				}
			}
		}
	}

	void DrawQuad(Rect position, Color color) {
		// Makes the 1x1 texture on the first call only, not on every OnGUI pass.
		if (_quadTexture == null)
			_quadTexture = new Texture2D(1, 1);
		Texture2D texture = _quadTexture;
		texture.SetPixel(0, 0, color);
		texture.Apply();
		// This replaces the shared skin's box background, so any later GUI.Box drawn with the
		// default skin in the pass also takes this color.
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
	
	//BACK to Menu
	public virtual void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
	}
	
	private void onBackClick(){
		// Escape is seen by Update and by every OnGUI pass of the frame; the screen is left once.
		if (_leaving) return;
		_leaving = true;
		audioManager.playClickSound();
		Application.LoadLevel("MainMenu");
	}
	
	private void intSizes(){
		// This is the 10, 20, 620, 440 frame as fractions of 640 by 480. At 1280x720 it is (20,
		// 30, 1240, 660).
		_menuBarRect = new Rect(0.015625f*Screen.width, 0.041666668f*Screen.height, 0.96875f*Screen.width, 0.9166667f*Screen.height);
		float wScale = 0.34375f*Screen.width / (220f);
		float hScale = 0.29166666f*Screen.height / (140f);
		// Taking the smaller scale keeps the 220x140 picture's aspect. At 1280x720, wScale is 2
		// and hScale is 1.5, so the picture is 330 by 210 and is centered vertically at y 255.
		float scale = Mathf.Min(wScale, hScale);
		_pictureRect = new Rect(0.078125f*Screen.width, (Screen.height - 140*scale)/2, 220*scale, 140*scale);

		// The text starts 5 px right of the picture. Its width is the menu width minus the
		// picture's x, the picture's width and a 0.046875 margin: 1240 - 100 - 330 - 60 = 750 at
		// 1280 wide.
		_text1Rect = new Rect(_pictureRect.x + _pictureRect.width + 5, 0.15625f*Screen.height, _menuBarRect.width - _pictureRect.x - 0.046875f*Screen.width - _pictureRect.width, _menuBarRect.height);
	}
	
	public virtual void OnApplicationQuit(){
		// Writes model.xml under persistentDataPath on every platform.
		model.Save(System.IO.Path.Combine (Application.persistentDataPath, "model.xml"));
	}
}
