/*
 * Draws an upgrade progress bar for the in-game HUD with immediate-mode GUI, as a plain
 * serializable object that Gui builds in its Start and draws once per OnGUI pass through doGUI.
 * doGUI splits the given rect into two 3-pixel caps and a body, then draws padded background
 * pieces. It works out how far the score has moved through the current upgrade tier, draws the
 * matching fill pieces, and writes the update points over the bar as a transparent button. The
 * model is looked up again inside doGUI, so drawing does not depend on Start having been called.
 */
using System;
using UnityEngine;

[Serializable]
public class GameProgressBar 
{
	private Model model;
    private Texture2D _bgTextureStart;
    private Texture2D _bgTextureBody;
    private Texture2D _bgTextureEnd;

    private Texture2D _progressTextureStart;
    private Texture2D _progressTextureBody;
    private Texture2D _progressTextureEnd;

    private GUIStyle _currentState;
    private GUIStyle _completedState;
    private GUIStyle _uncopletedState;

    private Texture2D _transparentTexture;

    private Rect _startBGRect;
    private Rect _bodyBGRect;
    private Rect _endBGRect;

    private Rect _startProgressRect;
    private Rect _bodyProgressRect;
    private Rect _endProgressRect;

    public GameProgressBar(
            Texture2D bgTextureStart,
            Texture2D bgTextureBody,
            Texture2D bgTextureEnd,
            Texture2D progressTextureStart,
            Texture2D progressTextureBody,
            Texture2D progressTextureEnd,
            Texture2D transparentTexture
        )
    {
        this._currentState = new GUIStyle();
        this._completedState = new GUIStyle();
        this._uncopletedState = new GUIStyle();

        this._bgTextureStart = bgTextureStart;
        this._bgTextureBody = bgTextureBody;
        this._bgTextureEnd = bgTextureEnd;

        this._progressTextureStart = progressTextureStart;
        this._progressTextureBody = progressTextureBody;
        this._progressTextureEnd = progressTextureEnd;

        this._transparentTexture = transparentTexture;
    }
    public virtual void Start()
    {
		model = Model.getInstance(); 
    }
    public virtual void Update()
    {

    }
	/// <summary>
	/// The caller's rect is the whole bar, with caps 3 pixels wide and a body of width minus 6; at
	/// width 90 the body is 84 pixels wide and starts 3 pixels in.
	/// </summary>
	public virtual void doGUI(Rect rect)
	{
		model = Model.getInstance(); 

		_startBGRect = new Rect (rect.x, rect.y, 3, rect.height);
		_endBGRect = new Rect(rect.x + rect.width - 3, rect.y, 3, rect.height);
		_bodyBGRect = new Rect(_startBGRect.x + _startBGRect.width, _startBGRect.y, rect.width - 6, rect.height);

		// Background pieces are enlarged by amounts scaled to the screen size, so the frame
		// reaches beyond the fill rects on all sides.
		GUI.DrawTexture(new Rect(_startBGRect.x - Screen.width * 0.5f / 128, _startBGRect.y - Screen.height * 0.5f / 128, _startBGRect.width + Screen.width * 0.6f / 128, _startBGRect.height + Screen.height * 1.5f / 144), _bgTextureStart);

		GUI.DrawTexture(new Rect(_bodyBGRect.x - Screen.width * 0.5f / 128, _bodyBGRect.y - Screen.height * 0.3f / 128, _bodyBGRect.width + Screen.width * 0.6f / 128, _bodyBGRect.height + Screen.height * 1.2f / 144), _bgTextureBody);

		GUI.DrawTexture(new Rect(_endBGRect.x - Screen.width * 0.5f / 128, _endBGRect.y - Screen.height * 0.5f / 128, _endBGRect.width + Screen.width * 0.6f / 128, _endBGRect.height + Screen.height * 1.5f / 144), _bgTextureEnd);

		// upd counts every upgrade level spent plus the points not yet spent, and it picks the
		// tier of score thresholds used below.
		int upd = (int)(model.updatePoints + model.gunVelocity + model.gunFireRate + model.gunRotationSpeed);
		float v;
        float f = (model.currentLevelPoints % model.pointsPerLvl) / model.pointsPerLvl;

		// Tiers are five upgrades wide and cost 50, 100, 150, 200 and 250 points each, except the
		// first, which holds two; the constants subtracted are the running totals 100, 600, 1350
		// and 2350. For example, upd 3 and score 350 give v = 350 - 100 - 100 = 150 and f = 50/100
		// = 0.5. A score below the tier start makes v negative, and the float remainder keeps that
		// sign, so f is not above zero and no fill is drawn.
		if(upd < 2)
		{
			v = model.score - upd * 50;
			f = (v % 50) / 50;
		}
		else if(upd < 7)
		{
			v = (model.score - 100 - (upd - 2)*100);
			f = (v % 100) / 100;
		}
		else if(upd < 12)
		{
			v =(model.score - 500 - 100 - (upd - 2 - 5) * 150);
			f = (v % 150) / 150;
		}
		else if(upd < 17)
		{
			v = (model.score - 750 - 500 - 100 - (upd - 2 - 5 - 5) * 200);
			f = (v % 200) / 200;
		}
		else 
		{
			v = (model.score - 750 - 1000 - 500 - 100 - (upd - 2 - 5 - 5 - 5) * 250);
			f = (v % 250) / 250;
		}

        // The fill has three stages: start cap only, start cap plus a partial body, or the full
        // bar; f of zero or less draws nothing.
        if ((f > 0) && (f <= 0.05f))
        {
            GUI.DrawTexture(_startBGRect, _progressTextureStart);
        }
        else if ((f > 0.05f) && (f <= 0.95f))
        {
            GUI.DrawTexture(_startBGRect, _progressTextureStart);
            // The partial body width scales with the whole rect width, not the body width; with
            // width 90 and f 0.5 it is 90 * 0.45 = 40.5 pixels.
            GUI.DrawTexture(new Rect(_bodyBGRect.x, _bodyBGRect.y, rect.width * (f - 0.05f), _bodyBGRect.height), _progressTextureBody);
            
        }
        else if ((f > 0.95f) && (f <= 1))
        {
            GUI.DrawTexture(_startBGRect, _progressTextureStart);
            GUI.DrawTexture(_bodyBGRect, _progressTextureBody);
            GUI.DrawTexture(_endBGRect, _progressTextureEnd);
        }

		GUIStyle myButtonStyleCenter = new GUIStyle();
		myButtonStyleCenter.normal.background = _transparentTexture;
		myButtonStyleCenter.normal.textColor = new Color(234.0f/255.0f, 215.0f/255.0f, 0.6f, 196.0f/255.0f);
		myButtonStyleCenter.hover.textColor = new Color(234.0f/255.0f, 215.0f/255.0f, 0.6f, 196.0f/255.0f);
		myButtonStyleCenter.alignment = TextAnchor.MiddleCenter;
		myButtonStyleCenter.fontStyle = FontStyle.Bold;
		// The font size follows the smaller screen side; on a 1280x960 screen it is 960 / 26,
		// about 36.
		myButtonStyleCenter.fontSize = Mathf.Min (Screen.width, Screen.height) / 26;

		// The button only displays the count; its click result is not read.
		GUI.Button(rect, model.updatePoints.ToString(), myButtonStyleCenter);
	}
}
