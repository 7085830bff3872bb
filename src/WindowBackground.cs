/*
 * Shows a background texture through the GUITexture, scaled each OnGUI pass from a 640x480 base to
 * cover the screen and centred, and spawns sunPrefab at the origin on Start.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class WindowBackground : MonoBehaviour
{
	public Texture2D background;
	public Transform sunPrefab;
	public virtual void Start()
	{
		guiTexture.texture = background;
		UnityEngine.Object.Instantiate(sunPrefab, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		float widthRatio;
		float heightRatio;
		float ratio;
		float newWidth;
		float newHeight;
		float newX;
		float newY;
		widthRatio = Screen.width / 640f;
		heightRatio = Screen.height / 480f;
		// Max, not min, so the image fills both sides and the overflow is cropped: at 1280x720 the
		// ratio is 2, giving 1280x960 at y = -120.
		ratio = Mathf.Max(widthRatio, heightRatio);
		newWidth = 640f * ratio;
		{
			Rect newWidthClone;
			// pixelInset is a struct, so each field is changed on a copy and written back.
			newWidthClone = guiTexture.pixelInset;
			newWidthClone.width = newWidth;
			guiTexture.pixelInset = newWidthClone;
		}
		newHeight = 480f * ratio;
		{
			Rect newHeightClone;
			newHeightClone = guiTexture.pixelInset;
			newHeightClone.height = newHeight;
			guiTexture.pixelInset = newHeightClone;
		}
		newX = 0.5f * (Screen.width - guiTexture.pixelInset.width);
		{
			Rect newXClone;
			newXClone = guiTexture.pixelInset;
			newXClone.x = newX;
			guiTexture.pixelInset = newXClone;
		}
		newY = 0.5f * (Screen.height - guiTexture.pixelInset.height);
		{
			Rect newYClone;
			newYClone = guiTexture.pixelInset;
			newYClone.y = newY;
			guiTexture.pixelInset = newYClone;
		}
	}
}
