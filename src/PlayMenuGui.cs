/*
 * Runs the play menu screen. Start loads the Model singleton, empties leftover static collections
 * from play, saves, and builds the upgrade panel and the level selector. Each OnGUI pass
 * recomputes layout from the screen size and draws the background. It then draws either the
 * upgrade panel with its labels or the level map, followed by a fixed row of buttons and a
 * clickable ad square. The Model singleton is the shared state: the level selector reads and
 * resets its progress, and progress is saved through OnApplicationQuit at start, after a reset and
 * before going back to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class PlayMenuGui : MonoBehaviour{
	public Texture2D[] array;

	public Texture2D    menuBar;
	public Texture2D    transparentTexture;
	public Texture2D    menuMap;
	public Texture2D    improoveBtnSkin;  
	public Texture2D    improoveBtnHoverSkin;  
	public Texture2D	upgradePoint;
	public Texture2D	upgradePointDefault;
	public Texture2D	levelPointer;
	public Texture2D	levelCompletedPointer;
	public Texture2D	levelSelectedPointer;
	public Texture2D    buttonStartNormal;
	public Texture2D    buttonBodyNormal;
	public Texture2D    buttonEndNormal;
	private AudioManager audioManager;
	public Texture2D	popupBG;
	public Texture2D	popupMessageBG;
	
	public Texture2D    buttonStartHover;
	public Texture2D    buttonBodyHover;
	public Texture2D    buttonEndHover;
	
	public GUIStyle btn1Normal = new GUIStyle();
	public GUIStyle btn2Normal = new GUIStyle();
	public GUIStyle btn3Normal = new GUIStyle();

	public GUIStyle btn1Hover = new GUIStyle();
	public GUIStyle btn2Hover = new GUIStyle();
	public GUIStyle btn3Hover = new GUIStyle();
	
	public GUIStyle btn1Blocked = new GUIStyle();
	public GUIStyle btn2Blocked = new GUIStyle();
	public GUIStyle btn3Blocked = new GUIStyle();
	
	public GUIStyle popupBtnNormal = new GUIStyle();
	public GUIStyle popupBtnHover = new GUIStyle();
	
	public GUIStyle buttonTextStyle = new GUIStyle();
	public GUIStyle textStyle = new GUIStyle();
	public GUIStyle textStyle2 = new GUIStyle();
	
	private Rect _menuBarRect;
	private Rect _menuMapRect;
	private Rect _upgradesRect;
	
	private UnityScript.Lang.Array _levelsRects = new UnityScript.Lang.Array();
	/// <summary>
	/// The LevelSelector constructor fills this same array with its 21 LevelPointer objects, and
	/// onResetClick reads them from here.
	/// </summary>
	private UnityScript.Lang.Array _levelsPointers = new UnityScript.Lang.Array();
	
	private bool _drawRotationSpeedPoint = true;
	
	private UnityScript.Lang.Array _rotationPoints = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array _firePoints = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array _velocityPoints = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array _ammoPoints = new UnityScript.Lang.Array();
	
	private GUIStyle btn1Current = new GUIStyle();
	private GUIStyle btn2Current = new GUIStyle();
	private GUIStyle btn3Current = new GUIStyle();
	
	private GUIStyle btn21Current = new GUIStyle();
	private GUIStyle btn22Current = new GUIStyle();
	private GUIStyle btn23Current = new GUIStyle();
	
	private GUIStyle btn31Current = new GUIStyle();
	private GUIStyle btn32Current = new GUIStyle();
	private GUIStyle btn33Current = new GUIStyle();
	
	private GUIStyle btn41Current = new GUIStyle();
	private GUIStyle btn42Current = new GUIStyle();
	private GUIStyle btn43Current = new GUIStyle();
	
	private Model model;
	
	private LevelSelector levelSelect;
	private UpgradeSystem upSystem;
	
	/// <summary>
	/// False shows the upgrade panel and true shows the level map. It controls the background,
	/// which panel is drawn and the button and heading texts.
	/// </summary>
	private bool _showMap = false;
	
	/// <summary>
	/// _showAd limits the shown-ad analytics event to once per menu instance. _leaving stops the
	/// main-menu exit from running twice.
	/// </summary>
	private bool _showAd = false;
	private bool _leaving = false;
	public Texture2D m_adTexture2;
	/// <summary>
	/// Width in pixels of the grey frame drawn around the ad square.
	/// </summary>
	private int _bannerSize= 5;
	private Texture2D _quadTexture;

	public virtual void Start(){
		// init must run first because it sets model and audioManager, which every later step uses.
		init();

		// The cursor is shown on any platform other than Android and iPhone, and also on WP8.
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer
		   || Application.platform == RuntimePlatform.WP8Player)
			Screen.showCursor = true;
		
		upSystem = new UpgradeSystem(btn1Normal,btn2Normal,btn3Normal,
									btn1Hover,btn2Hover,btn3Hover,
									btn1Blocked,btn2Blocked,btn3Blocked,
									upgradePoint,upgradePointDefault);
		
		// Passing _levelsPointers lets this class and the selector work on the same pointer
		// objects.
		levelSelect = new LevelSelector(levelPointer,levelCompletedPointer,levelSelectedPointer,_levelsPointers,array,
										popupBtnNormal,popupBtnHover);

		MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.B480x70);

	}
	
	public virtual void Update(){
		
		if(Input.GetKeyDown(KeyCode.Escape))
			onMainMenuClick();
	}
	
	public virtual void OnGUI(){
		initSizes();
		drawBG();
		
		// jei yra senas save'as.
		while(model.progress.Count < 21 + 1)
			model.progress.Add(new ProgressVO());
			
		if(!_showMap){
			upSystem.doGUI();
			placeLabels();
		}
		
		// At 1280x770 the font size is min(1280, 720)/24 = 30.
		buttonTextStyle.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 24;
		placeButtons();
		
		if(Input.GetKeyDown(KeyCode.Escape) && !_leaving){
			audioManager.playClickSound();
			OnApplicationQuit();
			Application.LoadLevel("MainMenu");
		}
		
		// initSizes has already capped currentLvlIndex at 20, and the padding above guarantees 22
		// entries, so this index is in range for any non-negative value. The current level's
		// progress is written on every GUI pass.
		Model.writeLevelData(model.progress[model.currentLvlIndex]);
		if(_showMap)
			levelSelect.doGUI(textStyle,popupBG,popupMessageBG);

		// At a width of 1280 the square ad is 500 pixels, at x 60 and y 0.22916667*(height - 50).
		// The grey quad is 5 pixels larger on each side (510 square) and is drawn first, so it
		// frames the ad.
		int size = (int)(0.390625f * Screen.width);
		Rect  rect = new Rect(60,0.22916667f * (Screen.height-50),size,size);
		DrawQuad(new Rect(rect.x - _bannerSize,rect.y - _bannerSize, rect.width + _bannerSize * 2, rect.height + _bannerSize * 2), Color.gray);
		
		// The downloaded ad texture is drawn when present; otherwise the m_adTexture2 fallback is
		// drawn.
		if(Constants.m_adTexture){
			GUI.DrawTexture(rect,Constants.m_adTexture);
			
			if(!_showAd)
			{
				_showAd = true;
				if(GoogleAnalytics.instance) GoogleAnalytics.instance.RecordEvent("InternalAdsShown", "InternalAds", "Online", "Shown");
			}
		}else{
			GUI.DrawTexture(rect,m_adTexture2);	
		}
		
		// An invisible button covers the ad square. It opens the online ad URL when the downloaded
		// texture exists, otherwise the default URL, and logs each click as online or offline.
		if(GUI.Button(rect,string.Empty,new GUIStyle())){
			if(Constants.m_adTexture){
				Application.OpenURL(Constants.m_URLToOpen);
				if(GoogleAnalytics.instance) GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Online", "Clicked");
			}else{
				FOG.API.GoToURL(Constants.defaultURL);
				if(GoogleAnalytics.instance) GoogleAnalytics.instance.RecordEvent("InternalAdsClicked", "InternalAds", "Offline", "Clicked");
			}	
		}
	}
	
	private void DrawQuad(Rect position, Color color) {
		// Makes its 1x1 texture on the first call only. It also replaces the shared skin's box
		// background, so later GUI.Box calls use this colour.
		if(_quadTexture == null)
			_quadTexture = new Texture2D(1,1);
		Texture2D t = _quadTexture;
		t.SetPixel(0, 0, color);
		t.Apply();		
		GUI.skin.box.normal.background = t;
		GUI.Box(position,GUIContent.none);
	}
	
	
	private void initSizes(){
		
		// Same scaling as the level map, but with 50 pixels taken off the height. At 1280x770,
		// xRatio is about 2.17 and yRatio is 0.65625*720/315 = 1.5, so sizeRatio is 1.5.
		float xRatio = 0.3898305f * Screen.width / 230;
		float yRatio = 0.65625f * (Screen.height - 50) / 315;
		float sizeRatio = Mathf.Min(xRatio, yRatio); 
	
		_menuMapRect = new Rect(0.0625f * Screen.width + (0.4375f * Screen.width - 230 * sizeRatio) / 2,
								0.14583333f * (Screen.height - 50) + (0.7083333f * (Screen.height - 50) - 315 * sizeRatio) / 2,
								230 * sizeRatio, 315 * sizeRatio);
		
		// The upgrades area starts at the map's right edge. At 1280x770 the map is at x 187.5 and
		// 345 wide, so this area starts at x 532.5 and is 1280 - 532.5 - 56.25 + 10 = 701.25 wide.
		_upgradesRect = new Rect(_menuMapRect.x + _menuMapRect.width,
								0.104166664f * (Screen.height - 50),
								Screen.width - _menuMapRect.x - _menuMapRect.width - 0.078125f * (Screen.height - 50) + 10,
								0.7708333f * (Screen.height - 50));

		// Keeps currentLvlIndex at most 20 so it stays a valid index among the 21 levels.
		if(model.currentLvlIndex > 20)
			model.currentLvlIndex = 20;
	}
	
	private void placeLabels(){
		textStyle.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 16;

		textStyle2.normal.background = transparentTexture;
		textStyle2.normal.textColor = new Color(192/255f,173/255f,157/255f);
		textStyle2.hover.background = transparentTexture;
		textStyle2.hover.textColor = new Color(192/255f,173/255f,157/255f);
		textStyle2.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 24;

		textStyle.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 16;
		// Only the last fontSize assignment takes effect, so the heading uses a size of min(width,
		// height - 50)/18.
		textStyle.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 18;
		textStyle.alignment = TextAnchor.MiddleLeft;
		
		textStyle.normal.textColor = new Color(114 / 255f,97 / 255f,77 / 255f);
		textStyle.hover.textColor = new Color(114 / 255f,97 / 255f,77 / 255f);
		textStyle.fontStyle = FontStyle.Normal;
		
		// The heading's label width is measured from its own text at the current font size, so it
		// fits the whole string.
		UIHelper.drawLabelRelativelyTo(_upgradesRect,new Rect(0,20,textStyle.CalcSize(new GUIContent(Texts.playMenuUpgradePoints)).x,20),true,
										Texts.playMenuUpgradePoints,textStyle);
		
		textStyle.normal.textColor = new Color(70 / 255f,53 / 255f,33 / 255f);
		textStyle.hover.textColor = new Color(70 / 255f,53 / 255f,33 / 255f);
		textStyle.fontSize = Mathf.Min(Screen.width,Screen.height-50) / 20;
		textStyle.alignment = TextAnchor.MiddleLeft;
		
		// The point count is placed at half the heading's width plus 20, measured with the smaller
		// /20 font set just above.
		UIHelper.drawLabelRelativelyTo(_upgradesRect,new Rect(textStyle.CalcSize(new GUIContent(Texts.playMenuUpgradePoints)).x / 2 + 20,20,40,20),
										false,model.updatePoints.ToString(),textStyle);
	}
	
	private void placeButtons(){
		string text = "Play";
		
		// The buttons are given fixed coordinates and sizes, with the first four in one row at y
		// 390.
		UIHelper.drawButton(40,390,70,40,
							   buttonTextStyle, text,onPlayClick,false);
		
		string levelSelectString = "Level Select";
		
		// The toggle button is labelled with the view it switches to.
		if(_showMap)
			levelSelectString = "Upgrades";
		
		UIHelper.drawButton(180,390,90,40,
							   buttonTextStyle, levelSelectString,onMedalsClick,false);
		

		UIHelper.drawButton(330,390,130,40,
							   buttonTextStyle, Texts.playMenuMainMenu,onMainMenuClick,false);
		
		UIHelper.drawButton(505,390,70,40,
							   buttonTextStyle, "More Games", onMoreGames, false);

		UIHelper.drawButton(540,10,80,25,
							   buttonTextStyle, Texts.playMenuReset, onResetClick, false);

		// The heading names the view now on screen, the opposite of the toggle button's text.
		if(_showMap)
			levelSelectString = "Level Select";
		else
			levelSelectString = "Upgrades";
		
		UIHelper.drawLabel(270,15,100,25,levelSelectString,buttonTextStyle);
		
		UIHelper.drawLabel(20,10,100,25,Texts.playMenuScore,buttonTextStyle);
		UIHelper.drawLabel(80,10,100,25,model.score.ToString(),buttonTextStyle);

	}
	
	
	private void onMoreGames(){
		Application.OpenURL("amzn://apps/android?s=Example%20Games%20Studio");
	}
	private void onPlayClick(){
		audioManager.playClickSound();
		Application.LoadLevel("GameScene");
	}
	
	/// <summary>
	/// Flips between the upgrade panel and the level map; the next OnGUI pass draws the new view.
	/// </summary>
	private void onMedalsClick(){
		audioManager.playClickSound();
		
		if(!_showMap)
			_showMap = true;
		else
			_showMap = false;
	}
	
	private void onMainMenuClick(){
		// Escape is seen by Update and by every OnGUI pass of the frame; the menu is left once.
		if(_leaving) return;
		_leaving = true;
		audioManager.playClickSound();
		OnApplicationQuit();
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Relies on levelSelect having filled _levelsPointers in Start. The current level keeps its
	/// completed flag, every other level's flag is cleared, and the reset model is then saved.
	/// </summary>
	private void onResetClick(){
		audioManager.playClickSound();
		model.reset();
		for(int i = 0;i<21;i++)
			if(model.currentLvlIndex != i)
				(_levelsPointers[i] as LevelPointer).levelCompleted = false;

		OnApplicationQuit();
	}
	private void init(){
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Play Menu");

		model = Model.getInstance();
		audioManager = GameObject.Find("AudioManager").GetComponent( typeof(AudioManager) ) as AudioManager;
		
		// Pops every entry from the static per-round collections so nothing from the last game
		// carries over.
		while(Model.leftBirds.length > 0)
			Model.leftBirds.Pop();
		
		while(Model.rightBirds.length > 0)
			Model.rightBirds.Pop();
		
		while(Model.destroyedParatroopers.length > 0)
			Model.destroyedParatroopers.Pop();
		
		// Builds four lists of 10 UpgradePoint objects, all using the same visible and invisible
		// textures.
		for(int i = 0;i<10;i++){
			_rotationPoints[i] = new UpgradePoint(upgradePoint,upgradePointDefault);
			_firePoints[i] = new UpgradePoint(upgradePoint,upgradePointDefault);
			_velocityPoints[i] = new UpgradePoint(upgradePoint,upgradePointDefault);
			_ammoPoints[i] = new UpgradePoint(upgradePoint,upgradePointDefault);
		}
		
		// Saves the model right after it is loaded.
		OnApplicationQuit();
	}
	
	private void drawBG(){
				
		// The menu bar is always drawn; the map image is drawn only in map view.
		UIHelper.drawTexture(10,0,620,440,menuBar,false,false,false,false,0,0);
		
		if(_showMap)
			UIHelper.drawTexture(350,30,230,315,menuMap,true,false,true,true,280,340);
	} 
		
	 public virtual void OnApplicationQuit()
    {
		// On Android and iPhone the model is saved to model.xml under persistentDataPath; every
		// other platform uses SaveWeb.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		    model.Save(System.IO.Path.Combine(Application.persistentDataPath, "model.xml"));
		else model.SaveWeb();
    }  
}
