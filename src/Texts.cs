/*
 * Holds the game's user-facing text for the main, play, options and in-game menus, the medals
 * list, the credits, the help briefing, the end-of-game message and the reset confirmation dialog.
 * Every string is a public static field, so any script reads it through the class name without
 * needing a component instance, and a value assigned at runtime is seen by every reader. Unless
 * some code assigns them, the values are the initializers written here.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using Boo.Lang.Runtime;

[Serializable]
[XmlRootAttribute("Texts")]
public class Texts : MonoBehaviour {
	/// <summary>
	/// Unity's serializer and XmlSerializer both skip static fields already, so NonSerialized on
	/// each field adds no behaviour beyond stating that these strings are not meant to be
	/// persisted.
	/// </summary>
	[NonSerialized]
	public static string mainMenuPlay = "Play";
	[NonSerialized]
	public static string mainMenuOptions = "Options";
	[NonSerialized]
	public static string mainMenuHelp = "Help";
	[NonSerialized]
	public static string mainMenuCredits = "More Games";
	[NonSerialized]
	public static string mainMenuPlayMore = "Play More Shooting Games";
	[NonSerialized]
	public static string mainMenuAddThis = "Add this game to your website";
	
	[NonSerialized]
	public static string playMenuPlay = "Play";
	[NonSerialized]
	public static string playMenuMedals = "Medals";
	[NonSerialized]
	public static string playMenuMainMenu = "Main Menu";
	[NonSerialized]
	public static string playMenuReset = "Reset";
	[NonSerialized]
	public static string playMenuPlayMore = "Play More Shooting Games";
	[NonSerialized]
	public static string playMenuBriefing = "Briefing";
	[NonSerialized]
	public static string playMenuStatistic = "Statistic";
	/// <summary>
	/// The play menu and the in-game display each have their own "Level:" field, so relabelling one
	/// screen leaves the other unchanged.
	/// </summary>
	[NonSerialized]
	public static string playMenuLevel = "Level:";
	[NonSerialized]
	public static string playMenuScore = "Score:";
	[NonSerialized]
	public static string playMenuUpgrades = "Upgrades";
	[NonSerialized]
	public static string playMenuUpgradePoints = "Upgrade Points:";
	[NonSerialized]
	public static string playMenuRotationSpeed = "Rotation speed";
	[NonSerialized]
	public static string playMenuFireRate = "Fire rate";
	[NonSerialized]
	public static string playMenuVelocity = "Velocity";
	[NonSerialized]
	public static string playMenuAmmo = "Ammo";
	
	[NonSerialized]
	public static string optionsMenuBack = "Back";
	[NonSerialized]
	public static string optionsMenuTitle = "Options";
	[NonSerialized]
	public static string optionsMenuVibroOn = "On";
	[NonSerialized]
	public static string optionsMenuVibroOff = "Off";
	[NonSerialized]
	public static string optionsMenuSound = "All Sound";
	[NonSerialized]
	public static string optionsMenuMusic = "Music";
	[NonSerialized]
	public static string optionsMenuVibro = "Vibration";
	
	[NonSerialized]
	public static string gameMenuLevel = "Level:";
	[NonSerialized]
	public static string gameMenuUpgrades = "Upgrades:";
	[NonSerialized]
	public static string gameMenuScore = "Score:";
	[NonSerialized]
	public static string gameMenuTime = "Time:";
	
	[NonSerialized]
	public static string medalsTitle = "Medals";
	[NonSerialized]
	public static string medalsBack = "Back";
	/// <summary>
	/// Each of the ten medal descriptions is its own field whose name ends in the medal's number,
	/// so a caller picks one by name; there is no array to index.
	/// </summary>
	[NonSerialized]
	public static string medalDiscription1 = "First blood!";
	[NonSerialized]
	public static string medalDiscription2 = "Shoot down 200 paratroopers";
	[NonSerialized]
	public static string medalDiscription3 = "Shoot down 100 birds";
	[NonSerialized]
	public static string medalDiscription4 = "Get 20 consecutive kills without mising a singl shot";
	[NonSerialized]
	public static string medalDiscription5 = "Shoot down 5 paratroopers before they hatch";
	[NonSerialized]
	public static string medalDiscription6 = "Kill 10 paratroopers whose chute was shot down";
	[NonSerialized]
	public static string medalDiscription7 = "Upgrade your gun to the max";
	[NonSerialized]
	public static string medalDiscription8 = "Shoot down 3 paratroopers with single round";
	[NonSerialized]
	public static string medalDiscription9 = "Shoot down the fourth paratrooper who is about to land";
	[NonSerialized]
	public static string medalDiscription10 = "Complete the game";
	/// <summary>
	/// The trailing space separates this label from whatever value is drawn right after it, so it
	/// should be kept if the text is changed.
	/// </summary>
	[NonSerialized]
	public static string medalCompelteText = "Completed: ";
	
	[NonSerialized]
	public static string creditsTitle = "Credits";
	[NonSerialized]
	public static string creditsBack = "Back";
	[NonSerialized]
	public static string creditsPrograming = "Programming:"; 
	[NonSerialized]
	public static string creditsGraphics = "Graphics:";
	[NonSerialized]
	public static string creditsMusic = "Music:";
	[NonSerialized]
	public static string creditsProgrammer = "Alex Sample";
	/// <summary>
	/// The embedded newline puts the two names on separate lines wherever this string is drawn.
	/// </summary>
	[NonSerialized]
	public static string creditsDesigner = "Sam Example\nAlex Sample";
	[NonSerialized]
	public static string creditsCompositor = "Jordan Placeholder";
	
	/// <summary>
	/// The literals are joined with +, and each "\n\t" starts a new, tab-indented paragraph, so the
	/// briefing needs a text area that honours newlines and tabs.
	/// </summary>
	[NonSerialized]
	public static string helpText1 = "Ooookey soldier! Here`s a short briefing for your crew!"+
		"\n\tUse your mouse to aim and shoot down paratroopers before they land and form groups of four on either side of your bunker."
			+ "\n\tYou let one of those groups form up - we lose! This is real war, son! Don`t dissapoint me!"+
			"\n\tAs we`re running low on ammo this high in the mountains, each shot will cost you 2 points."+
			" You`ll get extra points for shooting down multiple targets with a single round, so make those rounds count!  "+
			"\n\tAccumulating score points will give you upgrade points, which you can use to upgrade your gun. With the upgraded gun, you`ll be mowing down those chutez in no time!  "+
			"\n\tThat`s about all you need to know! Make me proud, son! Show them what you`re made of!\n\tDismissed!";
	
	[NonSerialized]
	public static string help = "Help";
	[NonSerialized]
	public static string gameCompletedCongratulation = "Congratulations, soldier! That was an exellent performance!";
	[NonSerialized]
	public static string finalScore = "Final score:";
	
	[NonSerialized]
	public static string confirmation = "Confirmation";
	/// <summary>
	/// The newline puts the question on its own line below the warning.
	/// </summary>
	[NonSerialized]
	public static string warningMessage = "This will roll back all your progress to that specific level!\nAre you sure?";
	
	public virtual  void  Save ( string path  ){}
}
