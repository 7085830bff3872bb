/*
 * Draws one three-part button (a left cap, a text body and a right cap) inside a GUI group and
 * calls a callback when its area is clicked. Each doGUI pass chooses hover or normal styles by
 * whether the mouse is over rect. It then switches to the blocked styles whenever the Model
 * singleton has zero or fewer update points.
 */
using UnityEngine;

[System.Serializable]
public class RoundButton {
	public GUIStyle btn1Normal = new GUIStyle();
	public GUIStyle btn2Normal = new GUIStyle();
	public GUIStyle btn3Normal = new GUIStyle();

	public GUIStyle btn1Hover = new GUIStyle();
	public GUIStyle btn2Hover = new GUIStyle();
	public GUIStyle btn3Hover = new GUIStyle();
	
	public GUIStyle btn1Blocked = new GUIStyle();
	public GUIStyle btn2Blocked = new GUIStyle();
	public GUIStyle btn3Blocked = new GUIStyle();
	
	private GUIStyle btn1Current = new GUIStyle();
	private GUIStyle btn2Current = new GUIStyle();
	private GUIStyle btn3Current = new GUIStyle();
	
	private Model model;
	
	public RoundButton(GUIStyle p1Normal,GUIStyle p2Normal,GUIStyle p3Normal,GUIStyle p1Hover,
		                   GUIStyle p2Hover,GUIStyle p3Hover,GUIStyle p1Disabled,GUIStyle p2Disabled,
		                   GUIStyle p3Disabled){
		btn1Normal = p1Normal;
		btn2Normal = p2Normal;
		btn3Normal = p3Normal;
		
		btn1Hover = p1Hover;
		btn2Hover = p2Hover;
		btn3Hover = p3Hover;
		
		btn1Blocked = p1Disabled;
		btn2Blocked = p2Disabled;
		btn3Blocked = p3Disabled;
		
		model = Model.getInstance();
	}
	
	public void Update () {
		
	}
	
	public void doGUI(Rect parentRect,Rect rect,string text,Boo.Lang.ICallable callBack){
		model = Model.getInstance();
		
		GUI.BeginGroup(parentRect);
		
		// Inside BeginGroup the mouse position is relative to the group, which matches rect's
		// coordinates.
		if(rect.Contains(Event.current.mousePosition)){
			btn1Current = btn1Hover;
			btn2Current = btn2Hover;
			btn3Current = btn3Hover;
		}
		else{
			btn1Current = btn1Normal;
			btn2Current = btn2Normal;
			btn3Current = btn3Normal;
		}
			
		// This check runs after the hover check so blocked styles win. The click area below is
		// still drawn, so clicks still reach the callback.
		if(model.updatePoints <= 0){
			btn1Current = btn1Blocked;
			btn2Current = btn2Blocked;
			btn3Current = btn3Blocked;
		}
			
		// btn2Current refers to one of the shared styles, so these writes change btn2Normal,
		// btn2Hover or btn2Blocked itself.
		btn2Current.normal.textColor = new Color(192/255f,173/255f,157/255f);
		btn2Current.hover.textColor = new Color(192/255f,173/255f,157/255f);
		
		btn2Current.fontSize = Mathf.Min(Screen.width,Screen.height) / 26;
		
		// At 1280x720, xRatio is 2 and yRatio is 1.5. A sizeRatio of 1.5 gives caps 12 wide and a
		// 300-wide body, all 31.5 high.
		float xRatio = 0.0125f * Screen.width / 8;
		float yRatio = 0.04375f * Screen.height / 21;
		float sizeRatio = Mathf.Min(xRatio, yRatio); 
		
		// The click area is 250x42 scaled, larger than the 216x21 drawn parts, with coordinates
		// relative to parentRect; drawn first, so it takes every click inside it.
		if(GUI.Button(new Rect(rect.x,rect.y,250 * sizeRatio,42 * sizeRatio),string.Empty,GUIStyle.none))
			callBack.Call(new object[0]);
		
		// These three buttons only draw the visible parts; the click area above takes their clicks.
		if(GUI.Button(new Rect(rect.x,rect.y,8 * sizeRatio,21 * sizeRatio),string.Empty,btn1Current)){
		}
        else if(GUI.Button(new Rect(rect.x + 8 * sizeRatio,rect.y,200 * sizeRatio,21 * sizeRatio),text,btn2Current)){
		}
		else if(GUI.Button(new Rect(rect.x + 8 * sizeRatio + 200 * sizeRatio,rect.y,8 * sizeRatio,21 * sizeRatio),string.Empty,btn3Current)){
		}
		
		GUI.EndGroup();
	}
}
