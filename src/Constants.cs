using UnityEngine;

/// <summary>
/// Values shared between scenes: the tutorial and end-of-level flags that Gui and GunMovement set,
/// the banner received for the menus (null until one arrives) and the portal address opened when
/// there is none.
/// </summary>
public class Constants
{
	public static bool _shownTutorialRotate;
	public static bool _shownTutorialFire;
	public static bool showLost;
	public static bool showWon;
	public static Texture2D m_adTexture;
	public static string m_URLToOpen;
	public static string defaultURL = "http://www.games-portal.example/";
}
