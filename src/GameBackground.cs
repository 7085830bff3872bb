/*
 * Shows the current level's background and, every GUI pass, scales the 640×480 image by the larger
 * screen ratio so it covers the screen, centred so any overflow is cropped evenly.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class GameBackground : MonoBehaviour
{
	public Texture2D[] textures;

	private Model model;

	void Start()
	{
		model = Model.getInstance();
		guiTexture.texture = textures[model.currentLvlIndex];
	}

	void OnGUI()
	{
		var proportion1 = Screen.width / 640f;
		var proportion2 = Screen.height / 480f;
		// For example, at 1280×720 the ratios are 2 and 1.5, so the image is 1280×960 at y = -120.
		var proportion = Mathf.Max(proportion1, proportion2);


		var width = 640f * proportion;
		Rect pixelInset1 = guiTexture.pixelInset;
		pixelInset1.width = width;
		guiTexture.pixelInset = pixelInset1;


		var height = 480f * proportion;
		var pixelInset2 =  guiTexture.pixelInset;
		pixelInset2.height = height;
		guiTexture.pixelInset = pixelInset2;

		
		var x = 0.5f * (Screen.width - guiTexture.pixelInset.width);
		var pixelInset3 = guiTexture.pixelInset;
		pixelInset3.x = x;
		guiTexture.pixelInset = pixelInset3;

		
		var y = 0.5f * (Screen.height - guiTexture.pixelInset.height);
		var pixelInset4 = guiTexture.pixelInset;
		pixelInset4.y = y;
		guiTexture.pixelInset = pixelInset4;
	}
}
