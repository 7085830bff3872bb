/*
 * Opens each menu scene through the Play harness and checks its buttons and what they save:
 * volumes, upgrades, level choice, reset and medals, plus the scenery moving behind the main menu.
 * Buttons are pressed by label with Click or by pixel with Engine.Click. Results are read from the
 * model, PlayerPrefs, the engine's log and Engine.Drawn. Tests that open scenes as
 * RuntimePlatform.Android check that progress is kept in model.xml in the data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void J1_MainMenuLoadsSavedProgressAndPlayOpensTheLevelMap()
	{
		Open("MainMenu");
		Assert.Equal(1, model.volume);
		model.currentLvlIndex = 2;
		Engine.Press(KeyCode.Escape);
		Assert.True(Engine.Quitted);
		string prefs = Path.Combine(data, "PlayerPrefs.txt");
		// Rewrites the saved prefs without the fbMedal line, so the next load must cope with a
		// missing key and still return level 2.
		File.WriteAllLines(prefs, File.ReadAllLines(prefs).Where(l => !l.StartsWith("fbMedal=")));
		Open("MainMenu");
		Assert.Equal(2, model.currentLvlIndex);
		Click(Texts.mainMenuPlay);
		Assert.Equal("PlayMenu", Engine.Scene);
	}

	[Fact]
	public void J1_OnAPhoneProgressIsKeptInModelXml()
	{
		Open("MainMenu", RuntimePlatform.Android);
		// The first phone load finds no model.xml and logs a FileNotFoundException without
		// stopping, and after Reopen the file exists and holds level 4.
		Assert.Contains(Engine.Errors, e => e.Contains("FileNotFoundException"));
		model.currentLvlIndex = 4;
		Reopen("MainMenu", RuntimePlatform.Android);
		Assert.True(File.Exists(Path.Combine(data, "model.xml")));
		Assert.Equal(4, model.currentLvlIndex);
	}

	[Fact]
	public void J1_MainMenuButtons()
	{
		Open("MainMenu");
		AssertFrameTextureKept();
		Click(Texts.mainMenuCredits);
		// By this point the default URL must have been opened exactly twice, across the credits
		// button and the click at (400, 200).
		Engine.Click(400, 200);
		Assert.Equal(2, Engine.Log.Count(l => l == "open " + Constants.defaultURL));
		Engine.Click(20, 20);
		Assert.Equal(0, model.volume);
		Engine.Click(20, 20);
		Assert.Equal(1, model.volume);
		Click(Texts.mainMenuHelp);
		Assert.Equal("HelpMenu", Engine.Scene);
		Engine.Press(KeyCode.Escape);
		Click(Texts.mainMenuOptions);
		Assert.Equal("OptionsMenu", Engine.Scene);
		Engine.Press(KeyCode.Escape);
		Click(Texts.mainMenuPlay);
		Assert.Equal("GameScene", Engine.Scene);
	}

	[Fact]
	public void J2_OptionsSetTheVolumesAndSaveAtOnce()
	{
		Open("OptionsMenu");
		AssertFrameTextureKept();
		// A single click on Sound already leaves both saved volumes at 0, written at once before
		// the menu is left, and two more toggles bring both back to 1.
		Click(Texts.optionsMenuSound);
		Assert.Equal(new[] { 0f, 0f }, new[] { PlayerPrefs.GetFloat("volume"), PlayerPrefs.GetFloat("volumeMusic") });
		Click(Texts.optionsMenuMusic);
		Assert.Equal(0, model.volumeMusic);
		Click(Texts.optionsMenuSound);
		Click(Texts.optionsMenuMusic);
		Assert.Equal(new[] { 1f, 1f }, new[] { PlayerPrefs.GetFloat("volume"), PlayerPrefs.GetFloat("volumeMusic") });
		// On desktop the vibration switch is not drawn.
		Assert.False(Drawn(Texts.optionsMenuVibroOff));
		Click(Texts.optionsMenuBack);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void J2_OnAPhoneVibrationCanBeTurnedOff()
	{
		Open("OptionsMenu", RuntimePlatform.Android);
		Click(Texts.optionsMenuVibroOff);
		Assert.False(model.vibration);
		Click(Texts.optionsMenuVibroOn);
		Assert.True(model.vibration);
		Engine.Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void J3_HelpShowsTheBriefingAndTheBanner()
	{
		Open("HelpMenu");
		Assert.True(Drawn(Texts.helpText1) && Drawn("m_adTexture2"));
		AssertFrameTextureKept();
		Click(Texts.creditsBack);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	/// <summary>Clicks the middle of a round button's drawn label.</summary>
	static void Upgrade(string text)
	{
		// Uses the first drawn item with that label, so a rect at (100, 200) sized 50 by 40 gets
		// clicked at (125, 220).
		Rect r = Engine.Drawn.First(d => d.text == text).rect;
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
	}

	[Fact]
	public void J4_UpgradesTakeOnePointEachAndSave()
	{
		Open("PlayMenu");
		// Four points buy one level of each upgrade, and with none left a further velocity click
		// changes nothing.
		model.updatePoints = 4;
		foreach (string upgrade in new[] { Texts.playMenuRotationSpeed, Texts.playMenuFireRate, Texts.playMenuVelocity, Texts.playMenuAmmo })
			Upgrade(upgrade);
		Assert.Equal(new[] { 0f, 1f, 1f, 1f, 1f }, new[] { model.updatePoints, model.gunRotationSpeed, model.gunFireRate, model.gunVelocity, model.gunAmmo });
		Assert.Equal(1, PlayerPrefs.GetInt("gunAmmo"));
		Upgrade(Texts.playMenuVelocity);
		Assert.Equal(1f, model.gunVelocity);
	}

	[Fact]
	public void J4_UpgradesStopAtTheirCapsAndAllFullSetsGunToTheMax()
	{
		Open("PlayMenu");
		// Ammo at 6 takes no point, so 6 is its cap. Velocity goes from 9 to 10 for one point and
		// the second click is free. With all four at their caps, gunToTheMax turns on.
		model.gunRotationSpeed = model.gunFireRate = 10;
		model.gunVelocity = 9;
		model.gunAmmo = 6;
		model.updatePoints = 3;
		Upgrade(Texts.playMenuAmmo);
		Assert.Equal(new object[] { 3f, 6f, false }, new object[] { model.updatePoints, model.gunAmmo, model.gunToTheMax });
		Upgrade(Texts.playMenuVelocity);
		Upgrade(Texts.playMenuVelocity);
		Assert.Equal(new object[] { 2f, 10f, true }, new object[] { model.updatePoints, model.gunVelocity, model.gunToTheMax });
	}

	[Fact]
	public void J5_ChoosingACompletedLevelRollsProgressBack()
	{
		Open("PlayMenu");
		model.currentLvlIndex = model.maxCompletedLvlIndex = 3;
		model.score = 120;
		model.updatePoints = model.gunAmmo = 2;
		// Progress entries hold a snapshot for each level. Choosing level 1 at (424, 341) and
		// confirming restores entry 1's score 50, one point and ammo 1, clears entry 2 and saves
		// the result.
		model.progress[1].score = 50;
		model.progress[1].updatePoints = model.progress[1].gunAmmo = 1;
		model.progress[2].score = 200;
		Click("Level Select");
		// Twenty-one level buttons, drawn 18 or 50 pixels wide.
		Assert.Equal(21, Engine.Drawn.Count(d => d.kind == "Button" && (d.rect.width == 18 || d.rect.width == 50)));
		Engine.Click(424, 341);
		Assert.True(Drawn(Texts.confirmation));
		Click("Cancel");
		Assert.False(Drawn(Texts.confirmation));
		Engine.Click(424, 341);
		Click("Ok");
		Assert.Equal(new[] { 1, 1, 0 }, new[] { model.currentLvlIndex, model.maxCompletedLvlIndex, model.progress[2].score });
		Assert.Equal(new object[] { 50, 1f, 1f }, new object[] { model.score, model.updatePoints, model.gunAmmo });
		Assert.Equal(new[] { 1, 50, 1, 1 }, new[] { PlayerPrefs.GetInt("currentLvlIndex"), PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("updatePoints"), PlayerPrefs.GetInt("gunAmmo") });
	}

	[Fact]
	public void J6_PlayMenuButtons()
	{
		Open("PlayMenu");
		model.score = 120;
		model.updatePoints = 2;
		AssertFrameTextureKept();
		Assert.True(Drawn("120") && Drawn("2"));
		Click("More Games");
		Assert.Contains("open amzn://apps/android?s=Example%20Games%20Studio", Engine.Log);
		Click(Texts.playMenuMainMenu);
		Assert.Equal(new[] { "MainMenu", "120" }, new[] { Engine.Scene, PlayerPrefs.GetInt("score").ToString() });
		Open("PlayMenu");
		Engine.Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Engine.Scene);
		Open("PlayMenu");
		Click("Play");
		Assert.Equal("GameScene", Engine.Scene);
	}

	[Fact]
	public void J6_ResetClearsAllProgress()
	{
		Open("PlayMenu");
		model.score = 500;
		model.currentLvlIndex = model.maxCompletedLvlIndex = 4;
		model.gunAmmo = 2;
		// Saved first so that the reset must also clear stored values, and four completed-level
		// markers show for a best index of 4.
		model.SaveWeb();
		Click("Level Select");
		Assert.Equal(4, Engine.Drawn.Count(d => d.text == "levelCompletedPointer"));
		Click(Texts.playMenuReset);
		Assert.Equal(0, Engine.Drawn.Count(d => d.text == "levelCompletedPointer"));
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("maxCompletedLvlIndex") });
		Reopen("MainMenu");
		Assert.Equal(new object[] { 0, 0, 0, 0f }, new object[] { model.score, model.currentLvlIndex, model.maxCompletedLvlIndex, model.gunAmmo });
	}

	[Fact]
	public void J7_MedalsShowEarnedAndLockedWithTheirDescriptions()
	{
		Open("PlayMenu", RuntimePlatform.Android);
		// A phone's install folder is not where progress is written.
		Application.dataPath = Path.Combine(data, "install");
		model.killedBirdsTotal = 100;
		model.fbMedal = true;
		// Opening the medals menu with 100 birds killed earns ohBirds within two frames.
		Application.LoadLevel("MedalsMenu");
		Engine.Frame();
		Engine.Frame();
		Assert.True(model.ohBirds);
		// Hovering at (117, 157) shows the first medal's text with the completed prefix, and
		// hovering at (217, 157) shows the second description, with two frames after each move.
		Engine.Move(117, 157);
		Engine.Frame();
		Engine.Frame();
		Assert.True(Drawn(Texts.medalCompelteText + Texts.medalDiscription1));
		Engine.Move(217, 157);
		Engine.Frame();
		Engine.Frame();
		Assert.True(Drawn(Texts.medalDiscription2));
		Reopen("MainMenu", RuntimePlatform.Android);
		Assert.True(model.ohBirds && model.fbMedal);
		Application.LoadLevel("MedalsMenu");
		Engine.Frame();
		Engine.Frame();
		Click(Texts.creditsBack);
		Assert.Equal("PlayMenu", Engine.Scene);
	}

	[Fact]
	public void J8_CreditsShowRolesAndNames()
	{
		Open("CreditsMenu", RuntimePlatform.Android);
		// With dataPath moved after opening, the reopened scene still writes model.xml to the data
		// folder.
		Application.dataPath = Path.Combine(data, "install");
		Assert.True(Drawn(Texts.creditsPrograming) && Drawn(Texts.creditsProgrammer) && Drawn(Texts.creditsMusic));
		Reopen("CreditsMenu", RuntimePlatform.Android);
		Assert.True(File.Exists(Path.Combine(data, "model.xml")));
		Engine.Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void J9_GameCompletedShowsVictoryAndTheFinalScore()
	{
		Open("GameCompletedScene");
		model.currentLvlIndex = 21;
		// The final score comes from progress entry 21, the one after the last level.
		model.progress[21].score = 3456;
		Engine.Frame();
		Assert.True(Drawn("Victory!!!") && Drawn(Texts.finalScore) && Drawn("3456"));
		Click(Texts.creditsBack);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void J10_BirdsAndCloudsCrossTheMenuAndAreReused()
	{
		Open("MainMenu", RuntimePlatform.Android);
		// After 100 seconds the menu holds between 2 and 20 clouds and between 2 and 20 birds, so
		// their numbers stay bounded.
		Engine.Run(100);
		Cloud[] clouds = Live<Cloud>();
		Assert.InRange(clouds.Length, 2, 20);
		Assert.InRange(Live<BirdScript>().Length, 2, 20);
		float[] before = clouds.Select(c => c.transform.position.x).ToArray();
		Engine.Frame();
		// At least one cloud moves right in a single frame.
		Assert.Contains(true, clouds.Select((c, i) => c.transform.position.x > before[i]));
		Transform sun = Live<SunScript>().Single().transform;
		// The sun sits at (6.67, 5) within 0.01 and is turned about z.
		Assert.Equal(new[] { 6.67f, 5f }, new[] { sun.position.x, sun.position.y }, (a, b) => System.Math.Abs(a - b) < 0.01f);
		Assert.NotEqual(0, sun.eulerAngles.z);
		Rect background = GameObject.Find("BG").guiTexture.pixelInset;
		// The background inset covers the whole 640 by 480 screen.
		Assert.Equal(new Rect(0, 0, 640, 480), background);
	}
}
