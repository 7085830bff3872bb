/*
 * Lays out and drives the 21 level markers on the level map. The constructor creates one
 * LevelPointer per level and writes each into the array passed in, so the caller holds the same
 * objects. Each doGUI pass works out the map and marker rectangles from the current screen size,
 * then clears progress for levels beyond the current one. It then draws every marker and sets each
 * one's completed, uncompleted and selected marks from the shared Model singleton's indices.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelector{
	public Texture2D levelPointer;
	public Texture2D levelCompletedPointer;
	public Texture2D levelSelectedPointer;
	public GUIStyle popupBtnNormal = new GUIStyle();
	public GUIStyle popupBtnHover = new GUIStyle();
	public Texture2D popupBG;
	public Texture2D popupMessageBG;
	public GUIStyle textStyle = new GUIStyle();
	public Texture2D[] array;

	private Rect _menuMapRect;
	
	private UnityScript.Lang.Array _levelsRects = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array _levelsPointers = new UnityScript.Lang.Array();
	
	private Model model;
	
	/// <summary>
	/// The 21 pointers are stored in otherPointers itself, so the caller's array and this class
	/// share the same LevelPointer objects. Every pointer is also given that same array, the three
	/// state textures, the animation frames and both popup button styles.
	/// </summary>
	public LevelSelector(Texture2D normalState,Texture2D completedState,Texture2D selectedMovie,UnityScript.Lang.Array otherPointers,Texture2D[] frames,GUIStyle popupBtnNormal1,GUIStyle popupBtnHover1){
		levelPointer = normalState;
		levelCompletedPointer = completedState;
		levelSelectedPointer = selectedMovie;
		_levelsPointers = otherPointers;
		array = frames;
		
		popupBtnNormal = popupBtnNormal1;
		popupBtnHover = popupBtnHover1;

		for(int i = 0;i<21;i++)
				_levelsPointers[i] = new LevelPointer(levelPointer,levelCompletedPointer,levelSelectedPointer,_levelsPointers,array,
														popupBtnNormal,popupBtnHover);
	}
	
	public void doGUI(GUIStyle txtStyle,Texture2D popUpBg, Texture2D popUpMsgBG){
		
		// Scale factor for the 230x315 map. At 1280x720, xRatio is 0.359375*1280/230 = 2 and
		// yRatio is 0.65625*720/315 = 1.5. The smaller value, 1.5, keeps the whole map on screen.
		float xRatio = 0.359375f * Screen.width / 230;
		float yRatio = 0.65625f * (Screen.height) / 315;
		float sizeRatio = Mathf.Min(xRatio, yRatio); 
		
		// The scaled map is centred inside a region 0.4375 of the width and 0.7083333 of the
		// height. At 1280x720 it is 345x472.5, at x 700 + (560 - 345)/2 = 807.5 and y 45 + (510 -
		// 472.5)/2 = 63.75.
		_menuMapRect = new Rect(0.546875f * Screen.width + (0.4375f * Screen.width - 230 * sizeRatio) / 2,
									0.0625f * Screen.height + (0.7083333f * (Screen.height) - 315 * sizeRatio) / 2,
									230 * sizeRatio, 315 * sizeRatio);
		
		// Marker offsets are in the map's unscaled 230x315 units and each marker is 18 units
		// square. At 1280x720, level 0 lands at 807.5 + 52.5 = 860 and 63.75 + 465 = 528.75, and
		// it is 27 pixels wide.
		_levelsRects[0] = new Rect(_menuMapRect.x + 35 * sizeRatio, _menuMapRect.y + 310 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[1] = new Rect(_menuMapRect.x + 40 * sizeRatio, _menuMapRect.y + 290 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[2] = new Rect(_menuMapRect.x + 95 * sizeRatio, _menuMapRect.y + 285 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[3] = new Rect(_menuMapRect.x + 105 * sizeRatio, _menuMapRect.y + 265 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[4] = new Rect(_menuMapRect.x + 55 * sizeRatio, _menuMapRect.y + 240 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[5] = new Rect(_menuMapRect.x + 55 * sizeRatio, _menuMapRect.y + 220 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[6] = new Rect(_menuMapRect.x + 100 * sizeRatio, _menuMapRect.y + 220 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[7] = new Rect(_menuMapRect.x +  105 * sizeRatio, _menuMapRect.y + 200 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[8] = new Rect(_menuMapRect.x + 75 * sizeRatio, _menuMapRect.y + 175 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[9] = new Rect(_menuMapRect.x + 85 * sizeRatio, _menuMapRect.y + 160 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		 _levelsRects[10] = new Rect(_menuMapRect.x + 135 * sizeRatio, _menuMapRect.y + 160 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[11] = new Rect(_menuMapRect.x +  140 * sizeRatio, _menuMapRect.y +140 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[12] = new Rect(_menuMapRect.x + 85 * sizeRatio, _menuMapRect.y + 120 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[13] = new Rect(_menuMapRect.x + 95 * sizeRatio, _menuMapRect.y + 100 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[14] = new Rect(_menuMapRect.x +  125 * sizeRatio, _menuMapRect.y + 100 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[15] = new Rect(_menuMapRect.x + 120 * sizeRatio, _menuMapRect.y + 80 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[16] = new Rect(_menuMapRect.x + 40 * sizeRatio, _menuMapRect.y + 65 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[17] = new Rect(_menuMapRect.x + 45 * sizeRatio, _menuMapRect.y + 45 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		_levelsRects[18] = new Rect(_menuMapRect.x +  85 * sizeRatio, _menuMapRect.y +  50 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[19] = new Rect(_menuMapRect.x + 95 * sizeRatio, _menuMapRect.y + 35 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		_levelsRects[20] = new Rect(_menuMapRect.x + 85 * sizeRatio, _menuMapRect.y + 5 * sizeRatio, 18 * sizeRatio, 18 * sizeRatio);
		
		textStyle = txtStyle;
		popupBG = popUpBg;
		popupMessageBG = popUpMsgBG;
		// The model is fetched again on every pass rather than once in the constructor.
		model = Model.getInstance();
		
		
		// On every pass, each level above currentLvlIndex loses its completed flag and has reset()
		// called on its progress entry. Only levels up to the current one keep their progress.
		for(int i = 0;i<21;i++)
			if(model.currentLvlIndex < i){
				(_levelsPointers[i] as LevelPointer).levelCompleted = false;
				model.progress[i].reset();
		}
		
		// Each marker is drawn in its own rectangle, with the same text style and popup
		// backgrounds for all of them.
		for(int i = 0;i < 21;i++)
			(_levelsPointers[i] as LevelPointer).doGUI((Rect)_levelsRects[i],textStyle,popupBG,popupMessageBG);
		
		// The selected mark is applied last, after the completed or uncompleted mark. The current
		// level therefore gets the selected call even when it is also at or below
		// maxCompletedLvlIndex.
		for(int i = 0;i < 21;i++){
			if(i > model.maxCompletedLvlIndex)
				(_levelsPointers[i] as LevelPointer).markLikeUncompleted();
			if(i <= model.maxCompletedLvlIndex){
				(_levelsPointers[i] as LevelPointer).levelCompleted = true;
				(_levelsPointers[i] as LevelPointer).markLikeCompleted();
			}
			if(i == model.currentLvlIndex)
				(_levelsPointers[i] as LevelPointer).markLikeSelected();
		}
	}
}
