/*
 * Runs the options screen: vibration on and off buttons on iPhone, Android and WP8 players, sound
 * and music toggles, labels, a back button and a bordered ad square. Button looks are not kept
 * between passes; each OnGUI pass rebuilds them from model.vibration, model.volume and
 * model.volumeMusic. The click handlers change the model and save it at once through
 * OnApplicationQuit. Music can only be toggled while sound is on. The back button and Escape, seen
 * in Update or OnGUI, lead to the main menu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OptionsGui : MonoBehaviour {
	public Texture2D menuBar;
	public Texture2D transparentTexture;
	public GUIStyle vibroOnStyle, vibroOffStyle, soundStyle, musicStyle, disabledStyle, normalState, pressedState, textStyle;
	/// <summary>
	/// _soundBool, _musicBool and _soundDisabled are reset from the model on every OnGUI pass, and
	/// the click handlers read them.
	/// </summary>
	private bool _lowBool = true, _mediumBool, _hightBool, _soundBool, _musicBool, _soundDisabled = true, _vibro = true;
	private Model model;
	private AudioManager audioManager;
	/// <summary>
	/// This is the left x of the buttons: vibration at 360 and 470, sound at 360, music at 480, and
	/// the labels at 420.
	/// </summary>
	private int startingX = 360;
	object m_URLToOpen;
	Texture2D m_adTexture;
	public Texture2D m_adTexture2;
	private int _bannerSize;
	private bool _showAd, _leaving;
	private Texture2D _quadTexture;
	
	public OptionsGui(){
		textStyle = new GUIStyle();
		// The ad's gray border is 5 px per side, wider than the help screen's 2.
		_bannerSize = 5;
	}
	
	public virtual void Start(){
		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Options Menu");
		}
		
		model = Model.getInstance();
		audioManager = (AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager));
		
		int sizeAdv = (int) ( (500f / 1280f) * Screen.width );
	}
	
	public virtual void OnGUI(){
		_vibro = model.vibration;
		
		//BACKGROUND IMAGE
		UIHelper.drawTexture(10, 20, 620, 440, menuBar, false, false, false, false, 0, 0);
		
		//BUTTON Back
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*247/255, 1f*229/255, 1f*219/255);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24; 
		UIHelper.drawButton (30, 20, 70, 50, textStyle, Texts.creditsBack, onBackClick);
		
		//BACK
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
		
		//TITLE
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		UIHelper.drawLabel(270, 20, 100, 50, Texts.optionsMenuTitle, textStyle);
		
		//VIBRO
		if (_vibro){
			// These fields only point at pressedState or normalState. GUIStyle is a class, so the
			// fontSize set below changes those shared styles themselves.
			vibroOnStyle = pressedState;
			vibroOffStyle = normalState;
		} else {
			vibroOffStyle = pressedState;
			vibroOnStyle = normalState;		
		}
		
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.WP8Player){
			vibroOnStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
			UIHelper.drawButton(startingX, 160, 90, 45, vibroOnStyle, Texts.optionsMenuVibroOn, vibroOnClick);
			vibroOffStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24; 
			UIHelper.drawButton(startingX + 110, 160, 90, 45, vibroOffStyle, Texts.optionsMenuVibroOff, vibroOffClick);
		}
		
		//SOUND AND MUSIC STYLES
		
		soundStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		// Sound counts as on for any volume above 0. At 0 the music button uses disabledStyle,
		// whatever volumeMusic holds.
		if (model.volume > 0){
			_soundBool = true;
			soundStyle = pressedState;
			musicStyle = normalState;
			_soundDisabled = false;
		} else {
			_soundBool = false;
			soundStyle = normalState;
			_soundDisabled = true;
			musicStyle = disabledStyle;
		}
		UIHelper.drawButton(startingX, 275, 90, 45, soundStyle, Texts.optionsMenuSound, onSoundClick);
		musicStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		if (!_soundDisabled){
			// Music shows as on only when sound is on and volumeMusic is above 0. For example,
			// volume 1 with volumeMusic 0 gives a pressed sound button and a normal music button.
			if (_soundBool && model.volumeMusic > 0){
				musicStyle = pressedState;
				_musicBool = true;
			} else {
				_musicBool = false;
				musicStyle = normalState;
			}
		} else {
			musicStyle = disabledStyle;
		}
		UIHelper.drawButton(startingX + 120, 275, 90, 45, musicStyle, Texts.optionsMenuMusic, onMusicClick);
		
		//LABELS
		textStyle.normal.textColor = new Color(1f*70/255, 1f*53/255, 1f*33/255);
		textStyle.hover.textColor = new Color(1f*70/255, 1f*53/255, 1f*33/255);
		textStyle.normal.background = transparentTexture;
		textStyle.hover.background = transparentTexture;
		
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.WP8Player){
			UIHelper.drawLabel(startingX + 60, 130, 80, 30, Texts.optionsMenuVibro, textStyle);
		}
		UIHelper.drawLabel(startingX + 60, 240, 80, 30, Texts.optionsMenuSound, textStyle);
		UIHelper.drawLabel(410, 370, 110, 40, "Music by Kevin Macleod", textStyle);
		
		int sizeAd = (int) ( (500f / 1280f) * Screen.width );

		// At 1280x720, sizeAd is 500 and the ad's corner is at (140, 135). The 5 px gray border
		// behind it starts at (135, 130) and is 510 wide and tall.
		Rect adRect = new Rect(Screen.width - 0.890625f * Screen.width,  0.1875f * Screen.height, sizeAd, sizeAd);

		DrawQuad(new Rect(adRect.x - _bannerSize, adRect.y - _bannerSize, adRect.width + _bannerSize * 2, adRect.height + _bannerSize * 2), Color.gray); 

		//EXTERNAL ADS
		if(Constants.m_adTexture){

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

		// An empty GUIStyle makes this button invisible over the ad. The texture is tested again
		// here, so the link matches the ad drawn in this pass.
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
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
	
	//BUTTON on CLICK
	private void onBackClick(){
		// Escape is seen by Update and by every OnGUI pass of the frame; the screen is left once.
		if (_leaving) return;
		_leaving = true;
		audioManager.playClickSound();
		Application.LoadLevel("MainMenu");
	}
	
	private void vibroOnClick(){
		audioManager.playClickSound();
		// The setting is saved at once. The style lines below are overwritten on the next OnGUI
		// pass, which reads model.vibration again.
		model.vibration = true;
		vibroOnStyle = pressedState;
		vibroOffStyle = normalState;
		OnApplicationQuit();
	}
	
	private void vibroOffClick(){
		audioManager.playClickSound();
		model.vibration = false;
		vibroOffStyle = pressedState;
		vibroOnStyle = normalState;
		OnApplicationQuit();
	}
	
	private void onSoundClick(){
		audioManager.playClickSound();
		// _soundBool was set from model.volume in OnGUI, so this flips the current state. Turning
		// sound off zeroes both volume and volumeMusic. Turning it on sets volume to 1 but leaves
		// music at 0, so music then shows off. Starting from volume 0.5 and music 1, the first
		// click gives 0 and 0, and the second gives 1 and 0.
		_soundBool = !_soundBool;
		if (!_soundBool) {
			soundStyle = normalState;
			_soundDisabled = true;
			musicStyle = disabledStyle;
			model.volume = 0;
			model.volumeMusic = 0;
		} else {
			soundStyle = pressedState;
			_soundDisabled = false;
			model.volume = 1f;
		}
		OnApplicationQuit();
	}
	
	private void onMusicClick(){
		audioManager.playClickSound();
		// While sound is off, the click only plays the click sound and saves; volumeMusic stays at
		// 0.
		if (!_soundDisabled){
			_musicBool = !_musicBool;
			if (!_musicBool) {
				musicStyle = normalState;
				model.volumeMusic = 0;
			} else {
				musicStyle = pressedState;
				model.volumeMusic = 1f;
			}
		}
		OnApplicationQuit();
	}
	
	public virtual void OnApplicationQuit(){
		// Mobile builds save to persistentDataPath. All other platforms use SaveWeb, unlike the
		// Help and Medals screens, which always save model.xml.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			model.Save(System.IO.Path.Combine (Application.persistentDataPath, "model.xml"));
		} else {
			model.SaveWeb(); 
		}
	}
	
	//BACK to Menu
	public virtual void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
	}
}
