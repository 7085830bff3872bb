// Stand-ins for the ad and analytics services the scripts call: MoreGamers banners, Google
// Analytics, AdMob interstitials and the FOG portal link. Nothing is fetched or shown: each request
// is written to the engine's log, and no banner is ever delivered.
using System;
using UnityEngine;

namespace MG.Utils
{
	public class Singleton<T> where T : new()
	{
		static T instance;
		public static T Instance { get { return instance == null ? instance = new T() : instance; } }
	}
}

namespace MG.Enums
{
	public enum BannerSize { AmazingBird, Medium, Small_320x480, B480x70 }
}

namespace MG.Events
{
	public class EventBannerArgs : EventArgs
	{
		public string ClickURL;
		public Texture2D Image;
	}
}

public class MoreGamers
{
	public static EventHandler<MG.Events.EventBannerArgs> OnBannerReceived;

	public void banner(MG.Enums.BannerSize size)
	{
		Engine.Write("MoreGamers banner " + size);
	}
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Engine.Write("GoogleAnalytics screen " + title);
	}

	public void RecordEvent(string category, string action, string label, string value)
	{
		Engine.Write("GoogleAnalytics event " + string.Join(" ", category, action, label, value));
	}
}

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool isHiddenAtCreation)
	{
		Engine.Write("AdmobAd load interstitial");
	}

	public void ShowInterstitialAd()
	{
		Engine.Write("AdmobAd show interstitial");
	}
}

namespace FOG
{
	public static class API
	{
		public static void GoToURL(string url)
		{
			Application.OpenURL(url);
		}
	}
}
