/*
 * Drives the game scene through the Play harness and checks gameplay by stepping frames: birds and
 * paratroopers arriving, the gun turning and firing, hits and scoring, winning, losing, and the
 * HUD and sound volumes. Time advances only through Engine.Frame and Engine.Run, and Launches
 * counts 60 frames to a second. PlayFirstLevelAs swaps the first entry of the shared static
 * Model.levelsVOs for one test. Level, ShootBird and Put set up a scene or a collision before the
 * assertions run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// The gun's animation position stands for its angle, with 0 to 1 mapping onto 0 to 180
	/// degrees, as the firing test compares Gun.normalizedTime * 180 with the shell's flight angle.
	/// </summary>
	static Animator Gun { get { return (Animator)GameObject.Find("Gun").GetComponent(typeof(Animator)); } }

	/// <summary>Plays the level from the Play menu, as the map would start it.</summary>
	void Level(int index)
	{
		Open("PlayMenu");
		model.currentLvlIndex = index;
		Click("Play");
	}

	/// <summary>Opens GameScene with the first level's time and quotas replaced while play runs.</summary>
	void PlayFirstLevelAs(LevelVO level, Action play)
	{
		// The level list is static and outlives this test, so finally puts the old entry back even
		// when play throws, or later tests would play this level.
		object first = Model.levelsVOs[0];
		Model.levelsVOs[0] = level;
		try
		{
			Open("GameScene");
			play();
		}
		finally
		{
			Model.levelsVOs[0] = first;
		}
	}

	/// <summary>Each bird Main launches stands on a spawn point at the edge of the view for one frame.</summary>
	static List<BirdScript> Launches(float seconds)
	{
		List<BirdScript> launches = new List<BirdScript>();
		for (int i = 0; i < seconds * 60; i++)
		{
			Engine.Frame();
			// A bird counts as launched on a frame when |x| is within 0.001 of 20/3, about 6.667,
			// so spawn points on both the left and the right match.
			launches.AddRange(Live<BirdScript>().Where(b => Math.Abs(Math.Abs(b.transform.position.x) - 20 / 3f) < 0.001f));
		}
		return launches;
	}

	[Fact]
	public void G1_BirdsOfTheLevelsKindsComeFromBothSidesUpToTheirQuotas()
	{
		List<BirdScript> launches = null;
		// The expected kinds, three of type 0 and two each of types 1 and 2, match the second to
		// fourth arguments of this level.
		PlayFirstLevelAs(new LevelVO(25, 3, 2, 2, 1.8f), () => launches = Launches(20));
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 2, 2 }, launches.Select(b => b.type).OrderBy(t => t));
		Assert.Equal(new[] { -1, 1 }, launches.Select(b => Math.Sign(b.transform.position.x)).Distinct().OrderBy(s => s));
	}

	[Fact]
	public void G2_ParatroopersFallLandAndWalkToTheGun()
	{
		Open("GameScene");
		while (Live<ParatrooperScript>().Length == 0)
			Engine.Frame();
		ParatrooperScript trooper = Live<ParatrooperScript>().Single();
		Animator animator = (Animator)trooper.GetComponent(typeof(Animator));
		float dropped = trooper.transform.position.y;
		// The trooper appears between heights 2 and 4, and after 13.5 seconds it must have fallen
		// more than 6 units and be in a state starting with Going.
		Assert.InRange(dropped, 2, 4);
		Engine.Run(13.5f);
		Assert.True(trooper.transform.position.y < dropped - 6);
		Assert.StartsWith("Going", animator.state);
		float distance = Math.Abs(trooper.transform.position.x);
		Engine.Run(0.5f);
		Assert.True(Math.Abs(trooper.transform.position.x) < distance);
	}

	[Fact]
	public void G2_ABomberDropsThreeParatroopers()
	{
		PlayFirstLevelAs(new LevelVO(25, 0, 0, 1, 1.8f), () => Engine.Run(6));
		Assert.Equal(3, Live<ParatrooperScript>().Length);
	}

	[Fact]
	public void G3_TheGunTurnsToTheMouseAndFiresAShellAlongItsAngle()
	{
		Open("GameScene");
		// Starting at 10, the shot leaves 8, so each shot costs 2 points.
		model.score = 10;
		Engine.Move(100, 100);
		Engine.Run(1);
		float turned = Gun.normalizedTime;
		Assert.True(turned > 0.7f);
		Engine.Click(100, 100);
		Ammo shell = Live<Ammo>().Single();
		Assert.Equal(8, model.score);
		((Animator)Assert.Single(Live<ShootAnim>()).GetComponent(typeof(Animator))).length = 2;
		Vector3 from = shell.transform.position;
		Engine.Run(0.5f);
		Vector3 to = shell.transform.position;
		// The flight angle in degrees, taken from two positions half a second apart, must equal
		// the gun's angle to one decimal place.
		Assert.Equal(Gun.normalizedTime * 180, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg, 1);
		Engine.Run(1);
		Assert.Single(Live<ShootAnim>());
		Engine.Run(1);
		Assert.Empty(Live<ShootAnim>());
		Engine.Run(2);
		// A destroyed shell converts to false, and 4.5 seconds after firing it is gone and no
		// shell is counted in the air.
		Assert.False(shell);
		Assert.Equal(0, Model.ammoInTheAir);
	}

	[Fact]
	public void G3_AShotWaitsForTheShellInTheAirAndScoreStaysAtZero()
	{
		Open("GameScene");
		Engine.Run(1);
		// x 320 is the middle of the screen, so the gun fires straight up, and the second click
		// half a second later adds no shell while the first is still in the air.
		Engine.Click(320, 100);
		Engine.Run(0.5f);
		Engine.Click(320, 100);
		Assert.Single(Live<Ammo>());
		Assert.Equal(0, model.score);
	}

	[Fact]
	public void G3_OnAPhoneLAndRTurnTheGunAndAFires()
	{
		Open("GameScene", RuntimePlatform.Android);
		Engine.Hold(KeyCode.L);
		Engine.Run(0.5f);
		Engine.Release(KeyCode.L);
		// Half a second of L takes normalizedTime above 0.6 and a second of R takes it below 0.4,
		// so L raises the angle and R lowers it.
		Assert.True(Gun.normalizedTime > 0.6f);
		Engine.Hold(KeyCode.R);
		Engine.Run(1);
		Engine.Release(KeyCode.R);
		Assert.True(Gun.normalizedTime < 0.4f);
		Engine.Press(KeyCode.A);
		Assert.Single(Live<Ammo>());
	}

	[Fact]
	public void G5_SurvivingTheLevelTimeWinsAndMovesOn()
	{
		Level(0);
		model.lvlTime = 2;
		Engine.Run(2);
		Assert.True(Drawn("You won") && Drawn("wonImage"));
		Assert.Equal("victory", Live<AudioManager>().Single().effectsStream.clip.name);
		Engine.Run(1.5f);
		Assert.Equal("PlayMenu", Engine.Scene);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { model.currentLvlIndex, model.maxCompletedLvlIndex, PlayerPrefs.GetInt("maxCompletedLvlIndex") });
	}

	[Fact]
	public void G5_WinningTheLastLevelTheFirstTimeCompletesTheGame()
	{
		// Level 20 is the last one: winning it loads the game-completed scene and moves the index
		// to 21, which is still there after the main menu is reopened.
		Level(20);
		model.lvlTime = 2;
		Engine.Run(3.5f);
		Assert.Equal("GameCompletedScene", Engine.Scene);
		Assert.True(model.completeGame);
		Reopen("MainMenu");
		Assert.Equal(new object[] { true, 21 }, new object[] { model.completeGame, model.currentLvlIndex });
	}

	[Fact]
	public void G5_OnAPhoneTheFirstWinIsKeptInModelXml()
	{
		Open("MainMenu", RuntimePlatform.Android);
		Click(Texts.mainMenuPlay);
		model.lvlTime = 2;
		Engine.Run(3.5f);
		Assert.Equal("PlayMenu", Engine.Scene);
		// On a phone the first save finds no model.xml yet, so exactly one error, a
		// FileNotFoundException, is logged, yet play returns to the menu and the win is kept.
		Assert.Contains("FileNotFoundException", Assert.Single(Engine.Errors));
		Reopen("MainMenu", RuntimePlatform.Android);
		Assert.Equal(new[] { 1, 1 }, new[] { model.currentLvlIndex, model.maxCompletedLvlIndex });
	}

	[Fact]
	public void G6_FourParatroopersOnOneSideDestroyTheGun()
	{
		Level(2);
		bool lost = false;
		List<string> sounds = new List<string>();
		for (int i = 0; i < 40 * 60 && Engine.Scene == "GameScene"; i++)
		{
			Engine.Frame();
			// Latched with |= because the lost screen is drawn only on some frames.
			lost |= Drawn("You lost") && Drawn("lostImage");
			AudioManager audio = Live<AudioManager>().SingleOrDefault();
			// Between scenes there may be no AudioManager, and then an empty list is scanned
			// instead.
			foreach (AudioSource source in audio == null ? new AudioSource[0] : new[] { audio.effectsStream, audio.musicStream })
				if (source.isPlaying && !sounds.Contains(source.clip.name))
					sounds.Add(source.clip.name);
		}
		Assert.True(lost);
		Assert.Equal(new[] { "music", "clips0", "clips1", "clips2", "looseSound" }, sounds);
		Assert.Equal(new[] { "PlayMenu", "2" }, new[] { Engine.Scene, model.currentLvlIndex.ToString() });
	}

	[Fact]
	public void G7_TheHudShowsTheLevelAndItsButtonsWork()
	{
		Open("GameScene");
		foreach (string text in new[] { Texts.gameMenuLevel, "1", Texts.gameMenuScore, Texts.gameMenuTime, "timerTexture", Texts.gameMenuUpgrades, "progressBarBGBody", "topBorderStyle" })
			Assert.True(Drawn(text), text);
		Engine.Click(560, 20);
		Assert.Equal(0, model.volume);
		Engine.Click(560, 20);
		Assert.Equal(1, model.volume);
		Engine.Click(600, 20);
		Assert.Equal("PlayMenu", Engine.Scene);
		Open("GameScene");
		Engine.Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void G8_MusicKeepsItsPlaceAndSoundsFollowTheVolumes()
	{
		Open("MainMenu");
		Engine.Run(3);
		float played = Live<AudioManager>().Single().musicStream.time;
		Click(Texts.mainMenuPlay);
		AudioManager audio = Live<AudioManager>().Single();
		// Music time picks up within 0.1 seconds of where it was, so changing scene does not
		// restart the track.
		Assert.InRange(audio.musicStream.time - played, 0, 0.1f);
		model.volume = 0.25f;
		model.volumeMusic = 0.5f;
		Engine.Run(3);
		Engine.Click(320, 100);
		Ammo shell = Live<Ammo>().Single();
		ParatrooperScript trooper = Live<ParatrooperScript>().First();
		Assert.Equal(new[] { 0.25f, 0.5f, 0.25f, 0.25f, 0.25f }, new[] { audio.effectsStream.volume, audio.musicStream.volume, shell.audio1.volume, shell.audio.volume, trooper.audio.volume });
	}

	/// <summary>
	/// Puts the target the given distance above the shell's centre, then runs one frame so the
	/// overlap can register.
	/// </summary>
	static void Put(Component target, Component shell, float above)
	{
		target.transform.position = new Vector3(shell.transform.position.x, shell.transform.position.y + above);
		Engine.Frame();
	}

	/// <summary>Fires straight up and puts the first live bird in the shell's way.</summary>
	static Ammo ShootBird()
	{
		while (!Live<BirdScript>().Any(b => b.alive))
			Engine.Frame();
		Engine.Click(320, 100);
		Ammo shell = Live<Ammo>().Single();
		Put(Live<BirdScript>().First(b => b.alive), shell, 0.3f);
		return shell;
	}

	[Fact]
	public void G4_AShellThatTouchesABirdKillsItAndScoresAndAMissEndsTheStreak()
	{
		Level(0);
		model.score = 240;
		Ammo shell = ShootBird();
		BirdScript bird = Live<BirdScript>().Single(b => !b.alive);
		Assert.Equal("BirdDead", ((Animator)bird.GetComponent(typeof(Animator))).state);
		// 240 + 8 = 248, so a bird is worth 8 points, and at this score the kill gives 3 upgrade
		// points and starts the streak at 1.
		Assert.Equal(new object[] { 248, 1, 1, 3f, true }, new object[] { model.score, model.killedBirdsTotal, model.currentKillsWithoutMiss, model.updatePoints, model.fbMedal });
		float y = bird.transform.position.y;
		Engine.Run(1.5f);
		Assert.True(bird.transform.position.y < y - 1);
		Assert.False(shell);
		Engine.Click(320, 100);
		Engine.Run(3);
		Assert.Equal(0, model.currentKillsWithoutMiss);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(99, 0, 1)]
	[InlineData(400, 0, 5)]
	[InlineData(2350, 0, 17)]
	[InlineData(2600, 0, 18)]
	[InlineData(400, 6, 0)]
	public void G4_UpgradePointsFollowTheScoreTiersLessThoseSpent(int score, int spent, int points)
	{
		Level(0);
		// Taking 8 off first means the kill lands the score exactly on the tested value. Fire rate
		// counts points already spent, so 400 with 6 spent gives 0 instead of 5.
		model.score = score - 8;
		model.gunFireRate = spent;
		ShootBird();
		Assert.Equal(points, model.updatePoints);
	}

	[Fact]
	public void G4_OneShellTakesSeveralTargetsButNoDeadOne()
	{
		Level(0);
		Engine.Run(7);
		ParatrooperScript[] troopers = Live<ParatrooperScript>().Take(3).ToArray();
		Engine.Click(320, 100);
		Ammo shell = Live<Ammo>().Single();
		Put(troopers[0], shell, 0.3f);
		Put(troopers[1], shell, -0.3f);
		Put(troopers[2], shell, 0);
		// The first trooper, already dead, is moved off the shell and back onto it. Were it hit
		// again the score would be 80 and the count 4, not 60 and 3, so each trooper is worth 20.
		Put(troopers[0], shell, 3);
		Put(troopers[0], shell, 0);
		Assert.Equal(new[] { "DeadWithParachute", "ParachuteDestroyed", "DeadWithParachute" }, troopers.Select(t => ((Animator)t.GetComponent(typeof(Animator))).state));
		Assert.Equal(new object[] { 60, 3, true }, new object[] { model.score, model.killedParatroopersTotal, model.threeParaInRound });
	}
}
