/*
 * Runs the main menu: Start finds the AudioManager and loads the saved Model, then each OnGUI pass
 * draws the border, logo and gun art, a sound toggle, four menu buttons and an ad panel. The sound
 * button's look comes from model.volume every pass, while the click handlers change volumes or
 * load scenes. The ad panel shows Constants.m_adTexture when it exists, else m_adTexture2, and
 * opens a matching URL when clicked, logging analytics only when a GoogleAnalytics instance
 * exists. The model is saved on quit with the same mobile-file or web split used on load.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;

using System.IO;

[Serializable]
public class MainMenuGui : MonoBehaviour
{

	public Texture2D borderSkin;
	public Texture2D transparentTexture;
	public Texture2D paraBirdsLogo;
	public Texture2D menuGun;
	public GUIStyle textStyle;
	public GUIStyle musicGUIStyle;
	public GUIStyle buttonStyleOn;
	public GUIStyle buttonStyleOff;
	public MainMenuGui()
	{
		this.textStyle = new GUIStyle();
		this.musicGUIStyle = new GUIStyle();
		this.buttonStyleOn = new GUIStyle();
		this.buttonStyleOff = new GUIStyle();
		this._bannerSize = 5;
	}
	
	public virtual void Start()
	{
		this.audioManager = (AudioManager) GameObject.Find("AudioManager").GetComponent(typeof(AudioManager));
		this.init();
		int adSize = (int)(0.390625f * Screen.width);
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public virtual void OnGUI()
	{
		GameObject background;
		background = GameObject.Find("BG");
		UIHelper.drawTexture(10, 370, 620, 50, this.borderSkin, false, false, false, false, 0, 0);
		UIHelper.drawTexture(10, 25, 401, 89, this.paraBirdsLogo, true, false, false, false, 0, 0);
		// The gun is placed at the pixel inset of the object named BG, so it follows wherever that
		// background has been positioned.
		UIHelper.drawTexture((background.guiTexture.pixelInset.x), (background.guiTexture.pixelInset.y), 402, 268, this.menuGun, true, true, false, false, 0, 0);
		// soundToggle and the button style are derived again from model.volume on every pass, so
		// the volume, not onSoundClick's flip, decides what is shown.
		if (this.model.volume > 0)
		{
			this.soundToggle = true;
			this.musicGUIStyle = this.buttonStyleOn;
		}
		else
		{
			this.soundToggle = false;
			this.musicGUIStyle = this.buttonStyleOff;
		}
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
		UIHelper.drawButton(5, 8, 45, 30, musicGUIStyle, string.Empty, onSoundClick, true);
		UIHelper.drawButton(70, 370, 90, 40, textStyle, Texts.mainMenuPlay, onPlayClick, false);
		UIHelper.drawButton(180, 370, 120, 40, textStyle, Texts.mainMenuOptions, onOptionsClick, false);
		UIHelper.drawButton(340, 370, 90, 40, textStyle, Texts.mainMenuHelp, onHelpClick, false);
		UIHelper.drawButton(460, 370, 110, 40, textStyle, Texts.mainMenuCredits, onCreditsClick, false);
		// These writes stay on textStyle, so from the next pass the four menu buttons above also
		// draw on the transparent background.
		textStyle.normal.background = transparentTexture;
		textStyle.hover.background = transparentTexture;
		// An invisible button over the top-right half of the screen; clicking it only records an
		// analytics event.
		if (GUI.Button(new Rect(Screen.width - 0.5f * Screen.width, 0, 0.5f * Screen.width, 0.104166664f * Screen.height), string.Empty,textStyle))
		{
			if ((GoogleAnalytics.instance as UnityEngine.Object))
			{
				GoogleAnalytics.instance.RecordEvent("BannerClick", "BannerClick", "Banner", "Loading");
			}
		}
		int adSize;
		adSize = (int)(0.390625f * Screen.width);
		UnityEngine.Rect adBounds;
		// Square panel scaled to screen width: at 640x480 it is 250 px wide at x = 360, y = 110,
		// framed by a grey border _bannerSize (5) px thick.
		adBounds = new Rect(Screen.width - 0.4375f * Screen.width, 0.22916667f * Screen.height, adSize, adSize);
		this.DrawQuad(new Rect(adBounds.x - this._bannerSize, adBounds.y - this._bannerSize, adBounds.width + this._bannerSize * 2, adBounds.height + this._bannerSize * 2), Color.gray);
		// The Unity object test is false both for null and for a destroyed texture.
		if ((Constants.m_adTexture as UnityEngine.Object))
		{
			GUI.DrawTexture(adBounds, Constants.m_adTexture);
			// _showAd limits the shown event to once per MainMenuGui instance.
			if (this._showAd == false)
			{
				this._showAd = true;
				if ((GoogleAnalytics.instance as UnityEngine.Object))
				{
					GoogleAnalytics.instance.RecordEvent("InternalAdsShown", "InternalAds", "Online", "Shown");
				}
			}
		}
		else
		{
			GUI.DrawTexture(adBounds, this.m_adTexture2);
		}
		// The empty GUIStyle makes the button invisible over the ad, and its target follows the
		// same texture test as the drawing above.
		if (GUI.Button(adBounds, string.Empty, new GUIStyle()))
		{
			if ((Constants.m_adTexture as UnityEngine.Object))
			{
				Application.OpenURL(Constants.m_URLToOpen);
				if ((GoogleAnalytics.instance as UnityEngine.Object))
				{
					GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Online", "Clicked");
				}
			}
			else
			{
				FOG.API.GoToURL(Constants.defaultURL);
				if ((GoogleAnalytics.instance as UnityEngine.Object))
				{
					GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Offline", "Clicked");
				}
			}
		}
	}
	
	/// <summary>
	/// Makes its 1x1 texture on the first call only and changes the shared skin's box background,
	/// which other boxes drawn later also use.
	/// </summary>
	private void DrawQuad(UnityEngine.Rect position, UnityEngine.Color color)
	{
		UnityEngine.Texture2D texture;
		if (this._quadTexture == null)
		{
			this._quadTexture = new UnityEngine.Texture2D(1, 1);
		}
		texture = this._quadTexture;
		texture.SetPixel(0, 0, color);
		texture.Apply();
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, UnityEngine.GUIContent.none);
	}
	
	private bool soundToggle;
	private Rect _borderRect;
	private Rect _soundButtonRect;
	private Rect _menuGunRect;
	private Rect _paraBirdsLogoRect;
	private Model model;
	private AudioManager audioManager;
	private int _bannerSize;
	private object m_URLToOpen;
	public Texture2D m_adTexture2;
	private bool _showAd;
	private UnityEngine.Texture2D _quadTexture;
	private void onSoundClick()
	{
		// Switching on sets both volumes to 1; switching off plays the click sound first, then
		// sets both to 0.
		this.soundToggle = ! this.soundToggle;
		if (this.soundToggle)
		{
			this.musicGUIStyle = this.buttonStyleOn;
			model.volume = 1.0f;
			model.volumeMusic = 1.0f;
		}
		else
		{
			this.musicGUIStyle = this.buttonStyleOff;
			this.audioManager.playClickSound();
			model.volumeMusic = 0;
			model.volume = 0;
		}
	}
	
	private void onPlayClick()
	{
		this.audioManager.playClickSound();
		// A current level index of 0 goes straight to GameScene; any other index goes to PlayMenu.
		if (model.currentLvlIndex == 0)
		{
			Application.LoadLevel("GameScene");
		}
		else
		{
			Application.LoadLevel("PlayMenu");
		}
	}
	
	private void onOptionsClick()
	{
		Application.LoadLevel("OptionsMenu");
	}
	
	private void onHelpClick()
	{
		this.audioManager.playClickSound();
		Application.LoadLevel("HelpMenu");
	}
	
	private void onCreditsClick()
	{
		this.audioManager.playClickSound();
		FOG.API.GoToURL("http://www.games-portal.example/");
	}
	
	public virtual void init()
	{
		if ((GoogleAnalytics.instance as UnityEngine.Object))
		{
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		this.model = Model.getInstance();
		// Mobile builds reset the model and load model.xml from persistentDataPath; other
		// platforms use LoadWeb.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.model.reset();
			Model.Load(Path.Combine(Application.persistentDataPath, "model.xml"));
		}
		else
		{
			this.model.LoadWeb();
		}
		// Read again after loading, so later code uses whatever instance Model.getInstance returns
		// once Load has run.
		this.model = Model.getInstance();
		// Adds at most one entry per call: a list of 20 grows to 21, not 22.
		if (this.model.progress.Count < 22)
		{
			this.model.progress.Add(new ProgressVO());
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.model.Save(Path.Combine(Application.persistentDataPath, "model.xml"));
		}
		else
		{
			this.model.SaveWeb();
		}
	}
}
