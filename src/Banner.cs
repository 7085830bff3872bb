using UnityEngine;
using System;

[System.Serializable]
public class Banner : MonoBehaviour {
	
	private object m_URLToOpen;  
	private Texture2D m_adTexture;
	public Texture2D m_adTexture2;
	
	private int _bannerSize = 5;
	private Texture2D _quadTexture;
	
	void Awake()
	{
	}
	

	// Use this for initialization
	public virtual void Start () {
		

		// Banner.
		int birdWidth = (int)(.390625f*Screen.width);
		MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.AmazingBird);
		
		MoreGamers.OnBannerReceived += OnBannerReceivedHandler;
	}
	
	public virtual void  OnGUI (){
		int birdWidth = (int)(.390625f*Screen.width);
		// Left edge is 0.4375 of the width from the right, e.g. x = 360 and y = 50 on 640x480.
		Rect nativeBannerRect1 = new Rect((Screen.width - .4375f*Screen.width), .104166664f*Screen.height, birdWidth, birdWidth);

		
		// Gray border drawn first, extending _bannerSize pixels on every side behind the banner.
		DrawQuad( new Rect(nativeBannerRect1.x - _bannerSize, nativeBannerRect1.y - _bannerSize, nativeBannerRect1.width + _bannerSize * 2, nativeBannerRect1.height + _bannerSize * 2), Color.gray);
		
		if(m_adTexture)
			GUI.DrawTexture(nativeBannerRect1, m_adTexture);
		else
			GUI.DrawTexture(nativeBannerRect1, m_adTexture2);
		
		// An empty style makes the button invisible, so the whole banner area is clickable.
		if (GUI.Button(nativeBannerRect1,"",new GUIStyle()))
		{
			// The received URL is only used once a banner image has arrived; otherwise a fixed
			// store link opens.
			if(m_adTexture)
				Application.OpenURL(m_URLToOpen as string);
			else
				Application.OpenURL("amzn://apps/android?s=Example%20Games");
		}
	}
	
	
	void DrawQuad(Rect position, Color color) {
		// Makes the texture on the first call only, as OnGUI runs several times a frame.
		if (_quadTexture == null)
			_quadTexture = new Texture2D(1, 1);
		Texture2D texture = _quadTexture;
		texture.SetPixel(0,0,color);
		texture.Apply();
		// Sets the shared skin's box background, so every later GUI.Box using that skin gets this
		// color.
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
	
	// The event is static: a destroyed banner leaves it, so its handler is not kept and run later.
	void OnDestroy()
	{
		MoreGamers.OnBannerReceived -= OnBannerReceivedHandler;
	}
	
	private void OnBannerReceivedHandler(object sender, MG.Events.EventBannerArgs args)
	{
		// May be called before OnGUI reads these fields; the image check gates use of the URL.
		m_URLToOpen = args.ClickURL;
		m_adTexture = args.Image;
	}
	
}
