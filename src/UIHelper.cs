/*
 * Static IMGUI helpers that lay elements out in a 640×480 design space and convert them to the
 * current screen's pixels before drawing; GUI calls are only valid during OnGUI. Positions scale
 * per axis. Sizes either stretch per axis or, when asked, scale uniformly by the smaller axis
 * ratio so the element keeps its shape.
 */
using UnityEngine;
using System;

[Serializable]
public class UIHelper
{
    [NonSerialized]
    public static float originWidth = 640;
    [NonSerialized]
    public static float originHeight = 480;

	public static void drawButton(float x, float y, float width, float height, GUIStyle style, String text, Action callBack, bool proportionaly = false){  
		// width cancels out, so this is Screen.width / 640 and the next is Screen.height / 480;
		// the smaller of the two fits both axes. For example, at 1280×720 they are 2 and 1.5, so a
		// proportional 100×40 button is 150×60 instead of 200×60 stretched.
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		Rect rect = new Rect();
		rect.x = x / originWidth * Screen.width;
		rect.y = y / originHeight * Screen.height;
		rect.width = proportionaly ? width * proportion : width / originWidth * Screen.width;
		rect.height = proportionaly ? height * proportion : height / originHeight * Screen.height;
		// The callback runs only on the pass in which the button is clicked, and only if one was
		// given.
		if (GUI.Button (rect, text, style) && !Equals(callBack, null)) 
			callBack();
	}

	public static void drawLabel(float x, float y, float width, float height, String text, GUIStyle style){ 
		Rect rect = new Rect();
		rect.x = x / originWidth * Screen.width;
		rect.y = y / originHeight * Screen.height;
		rect.width = width / originWidth * Screen.width;
		rect.height = height / originHeight * Screen.height;
	  	GUI.Label(rect, text, style);
	}

	public static void drawLabelWithPadding(float x, float y, float width, float height, float top, String text, GUIStyle style){ 
		Rect rect = new Rect();
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		rect.width = width * proportion;
		rect.height = height * proportion;
		rect.x = x / originWidth * Screen.width;
		// Takes the scaled y minus the scaled top padding, then halves it. For example, y 100 at
		// height 720 gives 150, and top 20 at scale 1.5 gives 30, so y is 60.
		rect.y = (y / originHeight * Screen.height - top*proportion)/2;
	  	GUI.Label(rect, text, style);
	}

	public static void drawCounter(float x, float y, float width, float height, float top, String text, GUIStyle style, String text2, GUIStyle style2){ 
		Rect rect = new Rect(), rect2 = new Rect();
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		
		// The first label is sized to its text; width and height only feed the scale used for top.
		rect.width = style.CalcSize(new GUIContent(text)).x;
		rect.height = style.CalcSize(new GUIContent(text)).y;
		rect.x = x / originWidth * Screen.width;
		// A positive top applies the same halved padding rule as drawLabelWithPadding.
		rect.y = top <= 0 ? y / originHeight * Screen.height
			:  ((y / originHeight * Screen.height) - top*proportion)/2;
		GUI.Label(rect, text, style);

		// The second label starts where the first text ends, on the same line.
		rect2.x = rect.x + style.CalcSize(new GUIContent(text)).x;
		rect2.y = rect.y;
		rect2.width = style2.CalcSize(new GUIContent(text2)).x;
		rect2.height = style2.CalcSize(new GUIContent(text2)).y;
		GUI.Label(rect2, text2, style2);
	}

	public static void drawLabelOnCenter(float width, float height, String text, GUIStyle style){ 
		Rect rect = new Rect();
		rect.width = width / originWidth * Screen.width;
		rect.height = height / originHeight * Screen.height;
		rect.x = (Screen.width-rect.width)/2;
		rect.y = (Screen.height-rect.height)/2;
		GUI.Label(rect, text, style);
	}

	public static void drawTimer(float x, float y, float width, float height, float top, String text, GUIStyle style, float angle, Texture2D texture){ 
		Rect rect = new Rect(), rect2 = new Rect();
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		rect.width = width*proportion;
		rect.height = height*proportion;
		rect.x = (x / originWidth * Screen.width);
		rect.y = (y / originHeight * Screen.height - top*proportion)/2;
		GUI.Label(rect, text, style);

		// The icon sits just after the text, 30 units square and 4 units higher, both scaled.
		rect2.x = rect.x + style.CalcSize(new GUIContent(text)).x;
		rect2.y = rect.y - 4*proportion;
		rect2.width = 30*proportion;
		rect2.height = 30*proportion;
		// The rotation is applied around the icon centre and undone right after drawing, so later
		// GUI calls are not rotated.
		GUIUtility.RotateAroundPivot(angle, new Vector2(rect2.x+rect2.width/2, rect2.y+rect2.height/2));
		GUI.DrawTexture(rect2, texture);
		GUIUtility.RotateAroundPivot(-angle, new Vector2(rect2.x+rect2.width/2, rect2.y+rect2.height/2));
	}

	public static void drawLabelRelativelyTo(Rect relativelyRect, Rect labelRect, bool centreX, String text, GUIStyle style){ 
		Rect rect = new Rect();
		rect.width = style.CalcSize(new GUIContent(text)).x;
		rect.height = labelRect.height / originHeight * Screen.height;
		// The label is centred within relativelyRect when centreX is set; otherwise the centred x
		// is shifted by the raw labelRect.x plus half the text width.
		rect.x = centreX ? (relativelyRect.x + (relativelyRect.width - rect.width) / 2) : (relativelyRect.x + (relativelyRect.width - rect.width) / 2) + labelRect.x + rect.width/2;
		rect.y = relativelyRect.y + labelRect.y / originHeight * Screen.height;
		
		GUI.Label(rect, text, style);
	}

	public static void drawTextureOnCenter(float x, float y, float width, float height, Texture2D texture, bool proportionaly, bool centreX, bool centreY, float rectWidth, float rectHeight){
		Rect rect = new Rect();
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		rect.width = proportionaly ? width*proportion : width / originWidth * Screen.width;
		rect.height = proportionaly ? height*proportion : height / originHeight * Screen.height;
		// rectWidth and rectHeight are used here as unscaled pixel sizes, unlike in drawTexture.
		rect.x = centreX ? (rectWidth - rect.width) / 2 : x / originWidth * Screen.width;
		rect.y = centreY ? (rectHeight - rect.height) / 2 : y / originHeight * Screen.height;

		GUI.DrawTexture(rect, texture, ScaleMode.StretchToFill);
	}

	public static void drawTopBorder(float height, Texture2D texture){
		Rect rect = new Rect();
		rect.x = 0;
		rect.y = 0;
		rect.width = Screen.width;
		rect.height = height / originHeight * Screen.height;
		GUI.DrawTexture(rect, texture, ScaleMode.StretchToFill);
	}

	public static void drawTexture(float x, float y, float width, float height, Texture2D texture, bool proportionaly, bool alternativeAlignment, 
	                               bool centreX, bool centreY, float rectWidth, float rectHeight){ 
		Rect rect = new Rect();
		float proportion1 = width / originWidth * Screen.width / width;
		float proportion2 = height / originHeight * Screen.height / height;
		float proportion = Mathf.Min (proportion1, proportion2);
		rect.x = x / originWidth * Screen.width;
		rect.y = y / originHeight * Screen.height;
		rect.width = proportionaly ? width*proportion : width / originWidth * Screen.width;
		rect.height = proportionaly ? height*proportion : height / originHeight * Screen.height;
		proportion1 = Screen.width / originWidth;
		proportion2 = Screen.height / originHeight;
		proportion = Mathf.Max (proportion1, proportion2);
		// With both proportionaly and alternativeAlignment set, x and y are raw pixels and the
		// size scales by the larger ratio, so the texture covers its area rather than fitting it.
		rect.x = proportionaly && alternativeAlignment == true ? x : rect.x;
		rect.y = proportionaly && alternativeAlignment == true ? y : rect.y;
		rect.width = proportionaly && alternativeAlignment == true ? width*proportion : rect.width;
		rect.height = proportionaly && alternativeAlignment == true ? height*proportion : rect.height;

		// Centring overrides either mode: the texture is centred in a rectWidth by rectHeight area
		// given in design units, starting at the scaled x or y.
		rect.x = centreX ? x / originWidth * Screen.width + (rectWidth / originWidth * Screen.width - rect.width)/2 : rect.x;
		rect.y = centreY ? y / originHeight * Screen.height + (rectHeight / originHeight * Screen.height - rect.height)/2 : rect.y;

		GUI.DrawTexture(rect, texture, ScaleMode.StretchToFill);
	}
	
	public static void drawMedal(float x, float y, float width, float height, bool flag, String text, 
	                             Texture2D medalUnlocked, Texture2D medalUnlockedHover, Texture2D medalLocked, 
	                             float medalsRectWidth, float medalsRectHeight, float medalsRectY){
		Rect rect = new Rect();
		// 510 and 190 cancel, giving the same fit scale; medal coordinates are relative to a
		// 510-unit-wide block centred horizontally, medalsRectY design units down.
		float proportion1 = 510 / originWidth * Screen.width / 510f;
		float proportion2 = 190 / originHeight * Screen.height / 190f;
		float proportion = Mathf.Min (proportion1, proportion2);
		float tmpX = (Screen.width - 510*proportion)/2;
		float tmpY = medalsRectY / 480 * Screen.height;
		rect.x = tmpX + x*proportion;
		rect.y = tmpY + y*proportion; 
		rect.width = width*proportion;
		rect.height = height*proportion;
		GUIStyle buttonStyle = new GUIStyle();
		if (flag == true){
			buttonStyle.normal.background = medalUnlocked;
			buttonStyle.hover.background = medalUnlockedHover;
		} else {
			buttonStyle.normal.background = medalLocked;
			buttonStyle.hover.background = medalLocked;
		}
		
		GUI.Button(rect, "", buttonStyle);
		
		// Hovering drives the description: Model.medalDescriptionString becomes the text, prefixed
		// by Texts.medalCompelteText when the medal is unlocked.
		if (rect.Contains (Event.current.mousePosition)) {
			if (flag == true) Model.medalDescriptionString = Texts.medalCompelteText + text;
			else Model.medalDescriptionString = text;
		}
	}
}
