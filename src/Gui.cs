/*
 * Runs the in-game HUD: the top border, sound and exit buttons, the centred game message, the
 * timer, level and score counters, the upgrade progress bar, a mouse aim marker and full-screen
 * won or lost pictures. Start resets the static flags and counters that GunMovement reads and
 * writes during a level, and it stores the level start time in the model. OnGUI rebuilds the
 * styles and layout on every pass, reading volume, score and level from the shared model. When the
 * application quits, the model is saved to a file on Android and iPhone and by SaveWeb on other
 * platforms.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class Gui : MonoBehaviour
{
    public Texture2D topBorderStyle;
    public Texture2D progressBarBGStart;
    public Texture2D timerTexture;
    public Texture2D progressBarBGBody;
    public Texture2D progressBarBGEnd;
    public Texture2D progressBarStart;
    public Texture2D progressBarBody;
    public Texture2D progressBarEnd;

    public Texture2D rotateTutorial;
    public Texture2D fireTutorial;

    public GUIStyle textStyle = new GUIStyle();

    public Texture2D defaultExitBtnSkin;
    public Texture2D pressedExitBtnSkin;

    public Texture2D transparentTexture;

    public GUIStyle musicGUIStyle = new GUIStyle();
    public GUIStyle buttonStyleOn = new GUIStyle();
    public GUIStyle buttonStyleOff = new GUIStyle();

    public Texture2D aim;
    public TouchController touchController;

    private Rect _progressBarRect;
    private Model model;
    private GUIStyle soundBtnStyle = new GUIStyle();

    private GameProgressBar _progressBar;

    private float _startTime;
    private bool soundToggle;
    private bool _leaving;

    private AudioManager audioManager;

    public Texture2D wonImage;
    public Texture2D lostImage;

    public virtual void Start()
    {

        // The interstitial is loaded when the level begins; GunMovement shows it when the level is
        // left.
        AdmobAd.Instance().LoadInterstitialAd(true);
        // On desktop and other non-touch platforms, the system cursor is hidden because OnGUI
        // draws the aim texture at the mouse position.
        if ((Application.platform != RuntimePlatform.Android) && (Application.platform != RuntimePlatform.IPhonePlayer) && (Application.platform != RuntimePlatform.WP8Player)) 
        {
            Screen.showCursor = false;
        }

        this._startTime = Time.time;
        // The scene must contain a GameObject named AudioManager that carries an AudioManager
        // component.
        this.audioManager = ((AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager)));
        this.model = Model.getInstance();
        // The message is cleared here; GunMovement later sets it to "You won" or "You lost".
        Model.gameMessage = string.Empty;
        // Google analytics
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Game: level_" + (model.currentLvlIndex + 1));
        // Static values outlive the scene, so the count of shots in flight is reset for each
        // level; GunMovement caps new shots against it.
        Model.ammoInTheAir = 0;
        // GunMovement declares the level won once lvlTime has passed since this start time.
        model.lvlStartTime = this._startTime;
        this._progressBar = new GameProgressBar(progressBarBGStart, progressBarBGBody, progressBarBGEnd, progressBarStart, progressBarBody, progressBarEnd, transparentTexture);
        
        // These static flags persist across levels, so they are cleared at each level start.
        // GunMovement sets the tutorial flags on the first rotate or fire input, and it sets
        // showLost or showWon when the level ends.
        Constants._shownTutorialRotate = false;
        Constants._shownTutorialFire = false;

        Constants.showLost = false;
        Constants.showWon = false;
    }

    public virtual void OnGUI()
    {
        // The rect is rebuilt from the current screen size before its x is replaced further down,
        // so a resized screen is picked up on each pass.
        this.intSizes();
        UIHelper.drawTopBorder(50, topBorderStyle);
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.onBackClick();
        }

        GUIStyle m_ButtonStyleExit = new GUIStyle();
        m_ButtonStyleExit.normal.background = defaultExitBtnSkin;
        m_ButtonStyleExit.hover.background = pressedExitBtnSkin;

        // The toggle state is taken again from model.volume on every pass, so the volume value
        // decides which button style is shown.
        if(model.volume > 0)
        {
            soundToggle = true;
            musicGUIStyle = buttonStyleOn;
        }
        else
        {
            soundToggle = false;
            musicGUIStyle = buttonStyleOff;
        }

        UIHelper.drawButton(550, 10, 39, 33, musicGUIStyle, string.Empty, onSoundBtnClick, true);

		GUIStyle myButtonStyle = new GUIStyle();
		myButtonStyle.normal.background = transparentTexture; 
		myButtonStyle.hover.background = transparentTexture;
		myButtonStyle.alignment = TextAnchor.MiddleCenter;
		myButtonStyle.fontSize = Mathf.Min (Screen.width, Screen.height) / 18 ;
		myButtonStyle.normal.textColor = new Color (1, 1, 1);
		myButtonStyle.hover.textColor = new Color (1, 1, 1);
		UIHelper.drawLabelOnCenter (70, 40, Model.gameMessage, myButtonStyle);

        // Draw interface
        textStyle.normal.textColor = new Color(182.0f / 255.0f, 168.0f / 255.0f, 153.0f / 255.0f);
        textStyle.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
        textStyle.alignment = TextAnchor.UpperLeft;
        // The timer angle is the fraction of the level time elapsed, times 360; with lvlTime 60
        // and 15 seconds elapsed it is 90, and it wraps back to 0 once the level time has passed.
        float angle = (Time.time - _startTime) % model.lvlTime / model.lvlTime * 360;

        UIHelper.drawTimer(430, 35, textStyle.CalcSize(new GUIContent(Texts.gameMenuScore)).x, 35, 10, Texts.gameMenuTime, textStyle, angle, this.timerTexture);
        UIHelper.drawLabelWithPadding(130, 35, textStyle.CalcSize(new GUIContent(Texts.gameMenuUpgrades)).x, 35, 10, Texts.gameMenuUpgrades, textStyle);
        UIHelper.drawCounter(300, 35, textStyle.CalcSize(new GUIContent(Texts.gameMenuScore)).x, 35, 10, Texts.gameMenuScore, textStyle, model.score.ToString(), textStyle);
        UIHelper.drawCounter(20, 35, textStyle.CalcSize(new GUIContent(Texts.gameMenuLevel)).x, 35, 10, Texts.gameMenuLevel, textStyle, ((model.currentLvlIndex + 1)).ToString(), textStyle);

        // The bar starts just past the upgrades label: on a 1280-wide screen with a 100-pixel
        // label, x = 260 + 100 + 5 = 365.
        this._progressBarRect.x = 260.0f / 1280 * Screen.width + textStyle.CalcSize(new GUIContent(Texts.gameMenuUpgrades)).x + 5;
        this._progressBar.doGUI(_progressBarRect);
        

        UIHelper.drawButton(590, 5, 37, 40, m_ButtonStyleExit, string.Empty, onExitClick, true);

        // The aim texture is 15x15 and centred on the GUI mouse position.
        GUI.DrawTexture(new Rect(Event.current.mousePosition.x - 7.5f, Event.current.mousePosition.y - 7.5f, 15, 15), aim); 

        // The result picture is drawn last and fills the screen, so it covers the whole HUD; lost
        // is checked first and wins if both flags are set.
        if (Constants.showLost)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), lostImage); 
        else
            if (Constants.showWon)
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), wonImage); 
    }

    private void onExitClick()
    {
        this.audioManager.playClickSound();
        Application.LoadLevel("PlayMenu");
    }

    /// <summary>
    /// Flips the toggle, then sets both volume fields to 1 or 0; the next OnGUI pass reads the
    /// toggle back from model.volume.
    /// </summary>
    private void onSoundBtnClick()
    {
        soundToggle = !soundToggle;
        if (soundToggle)
        {
            musicGUIStyle = buttonStyleOn;
            model.volume = 1;
            model.volumeMusic = 1;
        }
        else
        {
            musicGUIStyle = buttonStyleOff;
            // The click sound is played before the volume fields are set to zero.
            this.audioManager.playClickSound();
            model.volumeMusic = 0;
            model.volume = 0;
        }            
    }

    private void onBackClick()
    {
        // Escape is seen by every OnGUI pass of the frame; the level is left once.
        if (this._leaving) return;
        this._leaving = true;
        this.audioManager.playClickSound();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// The rect is given as fractions of a 1280x960 layout, so on a screen of that size it is (380,
    /// 26, 90, 40).
    /// </summary>
    private void intSizes()
    {
        this._progressBarRect = new Rect(380.0f / 1280 * Screen.width, 26.0f / 960 * Screen.height, 90.0f / 1280 * Screen.width, 40.0f / 960 * Screen.height);
    }

    public virtual void OnApplicationQuit()
    {
        // On Android and iPhone the model is written to model.xml in the persistent data path; on
        // all other platforms SaveWeb is used.
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            model.Save(Path.Combine(Application.persistentDataPath, "model.xml"));
        }
        else
        {
            model.SaveWeb();
        }
    }
}
