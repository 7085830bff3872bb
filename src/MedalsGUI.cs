/*
 * Shows the medals screen: ten medal slots, a description line, a title and a back button to the
 * play menu. Start fetches the model, unlocks three medals whose conditions can be read from the
 * model's running totals, and requests a small banner. Each OnGUI pass draws the ten slots through
 * UIHelper.drawMedal, passing each medal's unlocked flag, description text and normal and hover
 * textures. It then shows Model.medalDescriptionString as it stands after those calls. onBackClick
 * does not save; the model is written only in OnApplicationQuit.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MedalsGUI : MonoBehaviour {
	public Texture2D menuTexture;
	public Texture2D medalBack;
	public Texture2D line;
	public Texture2D transparentTexture;

	public Texture2D fbMedal;
	public Texture2D thParatroopers;
	public Texture2D ohBirds;
	public Texture2D twKillsNoMiss;
	public Texture2D fiveParaBeforaHatch; 
	public Texture2D tenParaWithoutParachute; 
	public Texture2D gunToTheMax;
	public Texture2D threeParaInRound; 
	public Texture2D fourParaWhoAboutToLand; 
	public Texture2D completeGame;
	public Texture2D fbMedalHover; 
	public Texture2D thParatroopersHover; 
	public Texture2D ohBirdsHover; 
	public Texture2D twKillsNoMissHover; 
	public Texture2D fiveParaBeforaHatchHover; 
	public Texture2D tenParaWithoutParachuteHover; 
	public Texture2D gunToTheMaxHover; 
	public Texture2D threeParaInRoundHover; 
	public Texture2D fourParaWhoAboutToLandHover; 
	public Texture2D completeGameHover;

	public GUIStyle textStyle;
	public GUIStyle textStyle2;
	public GUIStyle textStyle1; //for medalDiscription
	private Rect _line, _medalDiscription, _menuBarRect, _medalsBackRect, _creditsButtonRect, _backButtonRect;
	private Rect _fbMedalRect, _thParatroopersRect, _ohBirdsRect, _twKillsNoMissRect, _fiveParaBeforaHatchRect, _tenParaWithoutParachuteRect, _gunToTheMaxRect, _threeParaInRoundRect, _fourParaWhoAboutToLandRect, _completeGameRect;
	private GUIStyle transparentStyle;
	private Model model;
	private string _medalDiscriptionString;
	private AudioManager audioManager;
	private bool _leaving;
	
	public MedalsGUI(){
		textStyle = new GUIStyle();
		textStyle2 = new GUIStyle();
		textStyle1 = new GUIStyle();
		transparentStyle = new GUIStyle();
		_medalDiscriptionString = string.Empty;
	}
	
	public virtual void Start(){
		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Medals Menu");
		}
		
		model = Model.getInstance();
		audioManager = (AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager));
		
		// The gun medal needs all three gun values at exactly 10; a 9 in any one of them keeps it
		// locked.
		if (model.gunRotationSpeed == 10 && model.gunFireRate == 10 && model.gunVelocity == 10){
			model.gunToTheMax = true;
		}
		// The thresholds use >=, so 200 paratroopers or 100 birds unlock the medal. These flags
		// are only set to true here and never cleared.
		if (model.killedParatroopersTotal >= 200){
			model.thParatroopers = true;
		}
		if (model.killedBirdsTotal >= 100){
			model.ohBirds = true;
		}
		
		int width = (int)(0.546875f*Screen.width);
		int height = (int)(0.23125f*Screen.height);

		// Requests a banner from the singleton service once per screen load, at the Small_320x480
		// size.
		MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Small_320x480);
	}
	
	public virtual void OnGUI(){
		//BACKGROUND IMAGE
		UIHelper.drawTexture(10, 20, 620, 440, menuTexture, false, false, false, false, 0, 0);
		// The 510, 190 and 110 in this panel and line match the last three arguments of every
		// drawMedal call below, so change them together.
		UIHelper.drawTextureOnCenter(0, 110, 510, 190, medalBack, true, true, false, Screen.width, Screen.height);
		UIHelper.drawTexture(100, 110, 440, 3, line, false, false, false, false, 0, 0);
		
		//MEDAL IMAGE
		UIHelper.drawMedal(15, 10, 75, 75, model.fbMedal, Texts.medalDiscription1, fbMedal, fbMedalHover, transparentTexture, 510, 190, 110);
		// The slots form a 5 by 2 grid of 75-unit squares: x steps by 100 from 15 to 415, and y is
		// 10 or 100. Each slot pairs one model flag with medalDiscription1 to 10 in order.
		UIHelper.drawMedal(115, 10, 75, 75, model.thParatroopers, Texts.medalDiscription2, thParatroopers, thParatroopersHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(215, 10, 75, 75, model.ohBirds, Texts.medalDiscription3, ohBirds, ohBirdsHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(315, 10, 75, 75, model.twKillsNoMiss, Texts.medalDiscription4, twKillsNoMiss, twKillsNoMissHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(415, 10, 75, 75, model.fiveParaBeforaHatch, Texts.medalDiscription5, fiveParaBeforaHatch, fiveParaBeforaHatchHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(15, 100, 75, 75, model.tenParaWithoutParachute, Texts.medalDiscription6, tenParaWithoutParachute, tenParaWithoutParachuteHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(115, 100, 75, 75, model.gunToTheMax, Texts.medalDiscription7, gunToTheMax, gunToTheMaxHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(215, 100, 75, 75, model.threeParaInRound, Texts.medalDiscription8, threeParaInRound, threeParaInRoundHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(315, 100, 75, 75, model.fourParaWhoAboutToLand, Texts.medalDiscription9, fourParaWhoAboutToLand, fourParaWhoAboutToLandHover, transparentTexture, 510, 190, 110);
		UIHelper.drawMedal(415, 100, 75, 75, model.completeGame, Texts.medalDiscription10, completeGame, completeGameHover, transparentTexture, 510, 190, 110);
		
		//TEXT
		_medalDiscriptionString = Model.medalDescriptionString;
		// The description is read from the static Model.medalDescriptionString after all ten
		// drawMedal calls, so a value set during those calls shows in the same pass.
		textStyle1.normal.background = transparentTexture;
		textStyle1.normal.textColor = new Color(1f*116/255, 1f*92/255, 1f*70/255);
		textStyle1.hover.background = transparentTexture;
		textStyle1.hover.textColor = new Color(1f*116/255, 1f*92/255, 1f*70/255);
		textStyle1.alignment= TextAnchor.MiddleCenter;
		// At 1280x720, the description, title and back label all use 720 / 24 = 30.
		textStyle1.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		UIHelper.drawLabel(120, 63, 400, 60, _medalDiscriptionString, textStyle1);

		//TITLE
		textStyle2.normal.background = transparentTexture;
		textStyle2.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle2.hover.background = transparentTexture;
		textStyle2.hover.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle2.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		UIHelper.drawLabel(290, 35, 100, 25, Texts.medalsTitle, textStyle2);
		
		//BUTTON Back
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(1f*192/255, 1f*173/255, 1f*157/255);
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(1f*247/255, 1f*229/255, 1f*219/255);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24; 
		// The back button and Escape load PlayMenu, not MainMenu.
		UIHelper.drawButton(290, 425, 70, 50, textStyle, Texts.creditsBack, onBackClick);
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			onBackClick();
		}
	}
	
	private void onBackClick(){
		// Escape is seen by every OnGUI pass of the frame; the screen is left once.
		if (_leaving) return;
		_leaving = true;
		audioManager.playClickSound();
		Application.LoadLevel("PlayMenu");
	}
	
	public virtual void OnApplicationQuit(){
		// Writes model.xml under persistentDataPath on every platform, including the medal flags
		// that Start set.
		model.Save(System.IO.Path.Combine (Application.persistentDataPath, "model.xml"));
	}
}
