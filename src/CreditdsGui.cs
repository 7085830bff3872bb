/*
 * Draws the credits screen with Unity's immediate-mode GUI. Start caches the Model singleton and
 * the AudioManager found by GameObject name. Each OnGUI pass draws the panel, the logo and a back
 * button, then the title and the credit labels. One shared GUIStyle is restyled between groups, so
 * each group's size and colours depend on the assignments just before it. Leaving by button or
 * Escape plays a click sound and loads MainMenu once, and quitting the application saves the model
 * to XML.
 */
using UnityEngine;
using System.IO;
			
[System.Serializable]
public class CreditdsGui : MonoBehaviour {
	
	#region textures
	public Texture2D menuBar;
	public Texture2D logo;
	public Texture2D transparentTexture;
	#endregion	
	
	#region rectangles
	// panel with menu choise
	Rect _menuBarRect;
	// button back rectangle
	Rect _backButtonRect;
	// logo rectangle
	Rect _logoRect;
	// credits
	Rect _creditsText;
	#endregion
	
	Model model;
	AudioManager audioManager;
	/// <summary>
	/// Set by the first onBackClick so that later OnGUI passes in the same frame do not load the
	/// scene again.
	/// </summary>
	bool _leaving;
	
	public GUIStyle textStyle;
	
	public CreditdsGui()
	{
		textStyle = new GUIStyle();
	}
	
	public virtual void  Start ()
	{
		model = Model.getInstance();
		// Needs a GameObject named exactly AudioManager carrying an AudioManager component in this
		// scene; onBackClick uses the cached reference.
		audioManager = ((AudioManager)(UnityEngine.GameObject.Find("AudioManager").GetComponent(typeof(AudioManager ))));
	}
	
	
	/// <summary>
	/// Runs several times a frame, so everything below is rebuilt and restyled on each pass, and
	/// the style changes are applied again in the same order every time.
	/// </summary>
	public virtual void  OnGUI (){
		// panel  
		UIHelper.drawTexture(10,20,620,440,menuBar,false,false,false,false,0,0);
		UIHelper.drawTexture(160,105,390,60,logo,false,false,false,false,0,0);


		
		
		
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(0.7529412f, 0.6784314f, 0.6156863f);
							
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(0.96862745f, 0.8980392f, 0.85882354f);
		// The font scales with the shorter side of the screen, e.g. 640x480 gives 480/24 = 20 by
		// integer division.
		textStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
		
		_backButtonRect = new Rect(0.453125f*Screen.width ,0.8541667f*Screen.height ,0.109375f*Screen.width ,0.104166664f*Screen.height );


		// The button, the title and the credit labels below use fixed coordinates handed to
		// UIHelper.
		UIHelper.drawButton(30, 20, 70, 50, textStyle, Texts.creditsBack, onBackClick, false);

         // Escape (Android back) triggers the same path as the back button; OnGUI runs several
         // times a frame, so onBackClick acts on the first call only.
         if(Input.GetKeyDown(KeyCode.Escape))
         {
            onBackClick();
         }
         
		
		
		
		
		
		// The title gets the same colour for normal and hover, so unlike the back button it does
		// not light up under the pointer.
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.normal.background = transparentTexture;
		textStyle.normal.textColor = new Color(0.7529412f, 0.6784314f, 0.6156863f);
							
		textStyle.hover.background = transparentTexture;
		textStyle.hover.textColor = new Color(0.7529412f, 0.6784314f, 0.6156863f);
		
		UIHelper.drawLabel(270, 20, 100, 50, Texts.creditsTitle, textStyle);


		// Smaller text for the credit lines; at 640x480 this is 480/28 = 17.
		textStyle.fontSize = textStyle.fontSize = Mathf.Min(Screen.width, Screen.height)/28;

		textStyle.normal.textColor = new Color(0.27450982f, 0.20784314f, 0.12941177f);
		textStyle.hover.textColor = new Color(0.27450982f, 0.20784314f, 0.12941177f);
		textStyle.fontStyle = FontStyle.Normal;
		textStyle.normal.background = transparentTexture;
		textStyle.hover.background = transparentTexture;

		// These three labels use the darkest colour; each sits just below one of the three labels
		// drawn after the colour change that follows.
		UIHelper.drawLabel(240, 233, 150, 20, Texts.creditsProgrammer, textStyle);
		UIHelper.drawLabel(240, 285, 150, 20, Texts.creditsDesigner, textStyle);
		UIHelper.drawLabel(240, 345, 150, 20, Texts.creditsCompositor, textStyle);
		
		textStyle.normal.textColor = new Color(0.44705883f, 0.38039216f, 0.3019608f);
		textStyle.hover.textColor = new Color(0.44705883f, 0.38039216f, 0.3019608f);
		
		// Drawn at y 215, 260 and 325, above the darker labels at 233, 285 and 345.
		UIHelper.drawLabel(240, 215, 150, 20, Texts.creditsPrograming, textStyle);
		UIHelper.drawLabel(240, 260, 150, 20, Texts.creditsGraphics, textStyle);
		UIHelper.drawLabel(240, 325, 150, 20, Texts.creditsMusic, textStyle);

		

	}
	




	private void  onBackClick (){
		// Escape is seen by every OnGUI pass of the frame; the screen is left once.
		if (_leaving) return;
		_leaving = true;
		// The click is started before LoadLevel so it is heard as the scene changes.
		audioManager.playClickSound();
		Application.LoadLevel("MainMenu");
	}
	
	

	
	public virtual  void OnApplicationQuit ()
	{
		// Writes model.xml under the persistent data path on quit; Save uses the singleton, not this
		// model reference.
		model.Save(Path.Combine(Application.persistentDataPath, "model.xml"));
	}
}
