/*
 * Shows the end-of-game victory screen: a framed image, a back button, "Victory!!!", a
 * congratulation line and the final score from the shared Model. Start looks up the AudioManager
 * and the model instance before any back action can use them. Each OnGUI pass redraws everything
 * from the model. Update and OnGUI both send Escape to onBackClick, which returns to the main
 * menu.
 */
using UnityEngine;
using MG.Utils;
using System;
using MG.Enums;
using MG;

[System.Serializable]
public class GameCompletedGUI : MonoBehaviour {
	public Texture2D menuBar;
	public Texture2D transparentTexture;
	public Texture2D image;
	public GUIStyle textStyle;
	private Rect _menuBarRect, _backButtonRect, _imageRect, _victoryRect, _congrRect, _scoreTextRect, _scoreRect;
	public GUIStyle textStyle2;
	private Model model;
	private AudioManager audioManager;
	private bool _leaving;
	
	public GameCompletedGUI(){
		textStyle = new GUIStyle();
		textStyle2 = new GUIStyle();
	}
	
	public virtual void Start(){
		// True for any player other than iPhone and Android, WP8 included.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.WP8Player) {
			Screen.showCursor = true;
		}

		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Game Completed Menu");
		}
		
		// GameObject.Find needs an object named AudioManager in the loaded scene; onBackClick uses
		// this reference for the click sound.
		audioManager = (AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager));
		model = Model.getInstance();
		OnApplicationQuit();
	}
	
	//BACK to Menu
	public virtual void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
	}
	
	public virtual void OnGUI(){
		model = Model.getInstance();
		// Pads the progress list so that indexes 0 to 21 exist before model.currentLvlIndex is
		// used; with 5 stored entries, the first pass adds 17 new ProgressVO objects and later
		// passes add none.
		while (model.progress.Count < 22) {
			model.progress.Add(new ProgressVO());
		}
		// Unity can call OnGUI several times per frame, so this entry is read and written again on
		// each of those passes.
		Model.readLevelData (model.progress[model.currentLvlIndex]);
		Model.writeLevelData (model.progress [model.currentLvlIndex]);

		UIHelper.drawTexture(10, 20, 620, 440, menuBar, false, false, false, false, 0, 0);
		UIHelper.drawTextureOnCenter(0, 110, 500, 180, image, true, true, false, Screen.width, 0);
		
		//BUTTON Back
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		// The 1f* makes the division float; plain 192/255 is integer division and gives 0.
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*247/255, 1f*229/255, 1f*219/255);
		// The font size follows the shorter screen side: 720 / 24 = 30 on a 1280x720 screen.
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		UIHelper.drawButton (290, 410, 70, 50, textStyle, Texts.creditsBack, onBackClick);
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
		
		textStyle.normal.textColor = new Color(1f*70/255,1f*53/255,1f*33/255);
		textStyle.hover.textColor = new Color(1f*70/255,1f*53/255,1f*33/255);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
		
		textStyle.alignment = TextAnchor.MiddleCenter;
		UIHelper.drawLabel(170, 290, 320, 35, "Victory!!!", textStyle);
		
		textStyle.alignment = TextAnchor.MiddleLeft;
		UIHelper.drawLabel(350, 370, 140, 120, model.score + "", textStyle);
		
		textStyle.normal.textColor = new Color(1f*114/255, 1f*97/255, 1f*77/255);
		textStyle.hover.textColor = new Color(1f*114/255, 1f*97/255, 1f*77/255);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/22;
		
		textStyle.alignment = TextAnchor.MiddleCenter;
		UIHelper.drawLabel(170, 325, 320, 45, Texts.gameCompletedCongratulation, textStyle);
		
		textStyle.alignment = TextAnchor.MiddleRight;
		// textStyle2 copies the size and font set just above, so the score value next to the
		// Texts.finalScore label matches it, but in the darker color.
		textStyle2.fontSize = textStyle.fontSize; 
		textStyle2.font = textStyle.font;
		textStyle2.normal.textColor = new Color(1f*70/255,1f*53/255,1f*33/255);
		textStyle2.hover.textColor = new Color(1f*70/255,1f*53/255,1f*33/255);
		UIHelper.drawCounter(170, 370, 180, 20, 0, Texts.finalScore, textStyle, model.score + "", textStyle2);
	}
	
	private void onBackClick(){
		// Escape is seen by Update and by every OnGUI pass of the frame; the screen is left once.
		if (_leaving) return;
		_leaving = true;
		audioManager.playClickSound();
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Mobile builds save model.xml under the persistent data path, and other platforms use
	/// SaveWeb; Start calls it too, so the completed game is kept.
	/// </summary>
	public virtual void OnApplicationQuit(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			model.Save(System.IO.Path.Combine(Application.persistentDataPath, "model.xml"));
		else model.SaveWeb();
	}
}
