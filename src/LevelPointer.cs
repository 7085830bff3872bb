/*
 * Draws one level marker as an immediate-mode GUI button and handles choosing that level. Each
 * pointer swaps _currentState between its completed, uncompleted and selected styles, and the
 * selected style's background cycles through flag frames. Clicking a marker other than the model's
 * current level opens a full-screen confirmation window whose Ok calls markLikeSelected, which
 * resets the other pointers, loads that level's progress into Model, and saves. doGUI must run
 * every OnGUI pass, and the shared pointer list must hold at least 21 entries including this one.
 */
using System;
using System.Linq;
using System.IO;
using Boo.Lang;
using UnityEngine;
using MG.Utils;
using MG.Enums;

[Serializable]
public class LevelPointer
{
	public Texture2D popupBG;
	public Texture2D popupMessageBG;
	public bool levelCompleted;
	private Texture2D _normalState;
	private GUIStyle _currentState;
	private GUIStyle _completedState;
	private GUIStyle _uncopletedState;
	private GUIStyle _selectedState;
	private Model model;
	private UnityScript.Lang.Array _otherPointers;
	private Texture2D[] _flagFrames;
	private GUIStyle textStyle;
	private GUIStyle _popuBtnCurrentState;
	private GUIStyle _popuBtnNormalState;
	private GUIStyle _popuBtnHoverState;
	private int _currentFrame;
	private float st;
	private bool _showPopup;
	/// <summary>
	/// _currentState starts as its own style, so the == test against _selectedState only matches
	/// after markLikeSelected assigns it; st starts the flag-frame timer.
	/// </summary>
	public LevelPointer(Texture2D normalState, Texture2D completedState, Texture2D selectedMovie, UnityScript.Lang.Array otherPointers, Texture2D[] frames, GUIStyle popupBtnNormal, GUIStyle popupBtnHover)
	{
		_currentState = new GUIStyle();
		_completedState = new GUIStyle();
		_uncopletedState = new GUIStyle();
		_selectedState = new GUIStyle();
		_popuBtnNormalState = popupBtnNormal;
		_popuBtnHoverState = popupBtnHover;
		_popuBtnCurrentState = _popuBtnNormalState;
		_flagFrames = frames;
		st = Time.time;
		_otherPointers = otherPointers;
		_selectedState.normal.background = selectedMovie;
		_uncopletedState.normal.background = normalState;
		_completedState.normal.background = completedState;
		_currentState.normal.background = normalState;
		_selectedState.stretchHeight = _selectedState.stretchWidth = _uncopletedState.stretchHeight = _uncopletedState.stretchWidth = _completedState.stretchHeight = _completedState.stretchWidth = _currentState.stretchHeight = _currentState.stretchWidth = false;
	}
	
	public virtual void Start()
	{
		model = Model.getInstance();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void doGUI(Rect rect, GUIStyle style, Texture2D popupBg, Texture2D popupMessageBg)
	{
		// Kept in fields because PopUp runs as a GUI.Window callback that only receives the window
		// id.
		textStyle = style;
		popupBG = popupBg;
		popupMessageBG = popupMessageBg;
		// Wrapping before the read keeps the index inside _flagFrames: with 4 frames it runs 0, 1,
		// 2, 3, 0.
		if (_currentFrame >= _flagFrames.Length)
		{
			_currentFrame = 0;
		}
		// At most one frame advance per call once 0.03 s have passed, so doGUI's call rate also
		// caps the animation.
		if (Time.time - st >= 0.03f)
		{
			st = Time.time;
			_selectedState.normal.background = _flagFrames[_currentFrame];
			_currentFrame++;
		}
		if (_currentState == _selectedState)
		{
			// Both factors are 1 on a 640x480 screen; at 1280x960 both are 2, so the selected
			// marker is drawn 100x80.
			float wRatio = (0.078125f * Screen.width) / 50;
			float hRatio = (0.083333336f * Screen.height) / 40;
			float ratio = Mathf.Min(wRatio, hRatio);
			// Draws the uncompleted texture 3 px left and down as a base under the flag, then
			// undoes the shift.
			rect.x -= 3;
			rect.y += 3;
			GUI.DrawTexture(rect, _uncopletedState.normal.background);
			rect.x += 3;
			rect.y -= 3;
			// Centres the enlarged rect horizontally and keeps its bottom edge: a 40x30 rect at
			// ratio 2 moves 30 left and 50 up.
			rect.x -= (50 * ratio - rect.width) / 2;
			rect.y -= (40 * ratio - rect.height);
			rect.width = 50 * ratio;
			rect.height = 40 * ratio;
		}
		if (GUI.Button(rect, string.Empty, _currentState))
		{
			// The popup opens only when this pointer sits at an index other than
			// model.currentLvlIndex, so clicking the current level does nothing.
			for (int i = 0; i < 21; i++)
			{
				if ((_otherPointers[i] as LevelPointer) == this && i != model.currentLvlIndex)
				{
					_showPopup = true;
				}
			}
		}
		if (_showPopup)
		{
			GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height), this.PopUp, string.Empty);
		}
		model = Model.getInstance();
	}
	
	public virtual void PopUp(int windowID)
	{
		textStyle.wordWrap = true;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), popupBG);
		GUI.DrawTexture(new Rect(0.234375f * Screen.width, 0.25f * Screen.height, 0.53125f * Screen.width, 0.5f * Screen.height), popupMessageBG);
		// Font sizes use integer division of the smaller screen side: at 640x480, 480/19 = 25 for
		// the title and 480/23 = 20 for the message.
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height) / 19;
		textStyle.normal.textColor = new Color(0.27450982f, 0.20784314f, 0.12941177f);
		textStyle.hover.textColor = new Color(0.27450982f, 0.20784314f, 0.12941177f);
		textStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.375f * Screen.width, 0.33333334f * Screen.height, 0.25f * Screen.width, 0.0625f * Screen.height), Texts.confirmation, textStyle);
		textStyle.fontSize = Mathf.Min(Screen.width, Screen.height) / 23;
		textStyle.normal.textColor = new Color(0.44705883f, 0.38039216f, 0.3019608f);
		textStyle.hover.textColor = new Color(0.44705883f, 0.38039216f, 0.3019608f);
		GUI.Label(new Rect(0.28125f * Screen.width, 0.4375f * Screen.height, 0.4375f * Screen.width, 0.14583333f * Screen.height), Texts.warningMessage, textStyle);
		// The hover test uses the Ok button's rect. Both buttons share the two style objects given
		// to the constructor, so the fontSize and colour writes below change those passed-in
		// objects themselves.
		if (new Rect(0.28125f * Screen.width, 0.6041667f * Screen.height, 0.21875f * Screen.width, 0.104166664f * Screen.height).Contains(Event.current.mousePosition))
		{
			_popuBtnCurrentState = _popuBtnHoverState;
		}
		else
		{
			_popuBtnCurrentState = _popuBtnNormalState;
		}
		_popuBtnCurrentState.fontSize = Mathf.Min(Screen.width, Screen.height) / 22;
		_popuBtnCurrentState.normal.textColor = new Color(0.7058824f, 0.6666667f, 0.6117647f);
		_popuBtnCurrentState.hover.textColor = new Color(0.7058824f, 0.6666667f, 0.6117647f);
		if (GUI.Button(new Rect(0.28125f * Screen.width, 0.6041667f * Screen.height, 0.21875f * Screen.width, 0.104166664f * Screen.height), "Ok", _popuBtnCurrentState))
		{
			// markLikeSelected does nothing for an uncompleted level, in which case Ok only saves
			// and closes.
			this.markLikeSelected();
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Mobile builds write model.xml under persistentDataPath, the file
				// MainMenuGui.init loads; other platforms use SaveWeb.
				model.Save(Path.Combine(Application.persistentDataPath, "model.xml"));
			}
			else
			{
				model.SaveWeb();
			}
			_showPopup = false;
			int adSize;
			adSize = (int)(0.390625f * Screen.width);
			Singleton<MoreGamers>.Instance.banner(BannerSize.Medium);
		}
		if (new Rect(0.515625f * Screen.width, 0.6041667f * Screen.height, 0.21875f * Screen.width, 0.104166664f * Screen.height).Contains(Event.current.mousePosition))
		{
			_popuBtnCurrentState = _popuBtnHoverState;
		}
		else
		{
			_popuBtnCurrentState = _popuBtnNormalState;
		}
		_popuBtnCurrentState.fontSize = Mathf.Min(Screen.width, Screen.height) / 22;
		_popuBtnCurrentState.normal.textColor = new Color(0.7058824f, 0.6666667f, 0.6117647f);
		_popuBtnCurrentState.hover.textColor = new Color(0.7058824f, 0.6666667f, 0.6117647f);
		// Cancel closes the popup and requests the banner without changing the selection or
		// saving.
		if (GUI.Button(new Rect(0.515625f * Screen.width, 0.6041667f * Screen.height, 0.21875f * Screen.width, 0.104166664f * Screen.height), "Cancel", _popuBtnCurrentState))
		{
			_showPopup = false;
			int adSize;
			adSize = (int)(0.390625f * Screen.width);
			Singleton<MoreGamers>.Instance.banner(BannerSize.Medium);
		}
		// textStyle is the caller's style object, so word wrap is switched back off for whatever
		// it draws next.
		textStyle.wordWrap = false;
	}
	
	public virtual void markLikeCompleted()
	{
		_currentState = _completedState;
	}
	
	public virtual void markLikeUncompleted()
	{
		_currentState = _uncopletedState;
	}
	
	public virtual void setCurrentState()
	{
		if (levelCompleted)
		{
			this.markLikeCompleted();
		}
		else
		{
			this.markLikeUncompleted();
		}
	}
	
	public virtual void markLikeSelected()
	{
		if (levelCompleted)
		{
			_currentState = _selectedState;
			// Walks the 21 shared pointers: the others return to their completed or uncompleted
			// look, and at this pointer's index i the model switches level, with currentLvlIndex
			// and maxCompletedLvlIndex set to i, progress[i] read, and both bird lists emptied.
			for (int i = 0; i < 21; i++)
			{
				if ((_otherPointers[i] as LevelPointer) != this)
				{
					(_otherPointers[i] as LevelPointer).setCurrentState();
				}
				else
				{
					model = Model.getInstance();
					model.currentLvlIndex = i;
					Model.readLevelData(model.progress[i]);
					model.maxCompletedLvlIndex = i;
					Model.leftBirds = new UnityScript.Lang.Array();
					Model.rightBirds = new UnityScript.Lang.Array();
				}
			}
		}
	}
}
