/*
 * Draws one upgrade marker as a textless button whose style switches between prebuilt visible and
 * invisible textures. It starts invisible, and makeVisible and makeInvisible choose which style
 * doGUI draws.
 */
using UnityEngine;

[System.Serializable]
	
public class UpgradePoint {
	public Texture2D upgradePoint;
	
	private Rect _rotationLastPointRect;

	private GUIStyle _currentStyle = new GUIStyle();
	private GUIStyle _visibleStyle = new GUIStyle();
	private GUIStyle _invisibleStyle = new GUIStyle();

	public UpgradePoint(Texture2D visible,Texture2D invisible){
		_currentStyle.normal.background = invisible;
		_visibleStyle.normal.background = visible;
		_invisibleStyle.normal.background = invisible;
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
	}
	
	public void doGUI(Rect rec){
		// The click result is ignored.
		GUI.Button(rec,string.Empty,_currentStyle);
	}
	
	public void makeVisible(){
		_currentStyle = _visibleStyle;
	}
	
	public void makeInvisible(){
		_currentStyle = _invisibleStyle;
	}
}
