// The host's scenes, built in code by the names the scripts load. Art and sound are blank
// placeholders named after the field they fill; sizes are in world units of a camera 10 units high.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Called through Engine.Loader once the previous scene is unloaded; each case builds every
	/// object the scene starts with, and an unknown name only logs a line, which leaves a scene
	/// with no objects.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "MainMenu": MainMenu(); break;
			// Each menu scene is the Common set plus its own GUI script on the returned object,
			// with that script's art fields filled by Art.
			case "PlayMenu": Art(Common().AddComponent<PlayMenuGui>()); break;
			case "OptionsMenu": Art(Common().AddComponent<OptionsGui>()); break;
			case "HelpMenu": Art(Common().AddComponent<HelpGui>()); break;
			case "MedalsMenu": Art(Common().AddComponent<MedalsGUI>()); break;
			case "CreditsMenu":
				GameObject credits = Common();
				Art(credits.AddComponent<CreditdsGui>());
				// MenuBird returns a template kept out of play, so the credits script gets
				// something to clone rather than a live bird.
				credits.AddComponent<AnimationsScript>().birdPrefab = MenuBird();
				break;
			case "GameCompletedScene":
				GameObject completed = Common();
				Art(completed.AddComponent<GameCompletedGUI>());
				Art(completed.AddComponent<Banner>());
				break;
			case "GameScene": GameScene(); break;
			default: Engine.Write("unknown scene " + scene); break;
		}
	}

	/// <summary>What every scene has; returns the object that holds the scene's own scripts.</summary>
	static GameObject Common()
	{
		// This camera keeps the default orthographic size of 5, so its view is 10 units high, and
		// its name is the one Camera.main looks up.
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject audio = new GameObject("AudioManager");
		AudioManager manager = Art(audio.AddComponent<AudioManager>(), 4);
		// Art fills only textures, sprites and clips, so both sources are set here by hand; the
		// 180-second music clip keeps isPlaying true for three minutes of game time after a Play
		// from its start.
		manager.musicStream = audio.AddComponent<AudioSource>();
		manager.musicStream.clip = new AudioClip("music", 180);
		manager.effectsStream = audio.AddComponent<AudioSource>();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		return new GameObject("GUI");
	}

	static void MainMenu()
	{
		Art(Common().AddComponent<MainMenuGui>());
		GameObject background = new GameObject("BG");
		background.AddComponent<GUITexture>();
		// A prefab gets no Awake when components are added to it; Awake runs on each clone that
		// Instantiate makes.
		GameObject sun = Engine.Prefab("Sun");
		sun.AddComponent<SunScript>();
		Art(background.AddComponent<WindowBackground>()).sunPrefab = sun.transform;
		Generator(0, MenuBird());
		GameObject cloud = Engine.Prefab("Cloud");
		cloud.AddComponent<SpriteRenderer>();
		Art(cloud.AddComponent<Cloud>()).speed = 0.05f;
		Generator(1, cloud.transform);
	}

	static void Generator(int type, Transform prefab)
	{
		PrefabGenerator generator = new GameObject("PrefabGenerator").AddComponent<PrefabGenerator>();
		generator.type = type;
		generator.prefab = prefab;
	}

	static Transform MenuBird()
	{
		GameObject bird = Engine.Prefab("MenuBird");
		BirdScript script = bird.AddComponent<BirdScript>();
		script.dropParatroopersEnabled = false;
		script.speed = 0.05f;
		return bird.transform;
	}

	static void GameScene()
	{
		GameObject hud = Common();
		// A second camera, centred at the origin, whose view is 2 × 4.5 × 1.3 = 11.7 units wide by
		// 9 high, x from -5.85 to 5.85; Renderer.isVisible checks it along with the main camera.
		Camera spawnRect = new GameObject("ParatroopersSpawnRectCamera").AddComponent<Camera>();
		spawnRect.orthographicSize = 4.5f;
		spawnRect.aspect = 1.3f;
		GameObject background = new GameObject("BG");
		background.AddComponent<GUITexture>();
		// Each art array on GameBackground gets 21 placeholders instead of the default 4.
		Art(background.AddComponent<GameBackground>(), 21);
		GameObject ground = new GameObject("ground");
		ground.transform.position = new Vector3(0, -3.6f);
		ground.AddComponent<Ground>();
		// The ground box is 40 by 0.2 and centred at y -3.6, so its top is at -3.5; a trooper box
		// 1 high meets it once its centre comes down to about -3.0.
		ground.AddComponent<Collider2D>().size = new Vector3(40, 0.2f);

		GameObject gun = new GameObject("Gun");
		gun.transform.position = new Vector3(0, -3.1f);
		gun.AddComponent<Renderer>().size = new Vector3(1, 1.5f);
		// With no next entry, the gun stays in GunAlive until a script plays another state.
		gun.AddComponent<Animator>().Play("GunAlive", 0, 0.5f);
		TouchController touch = gun.AddComponent<TouchController>();
		GunMovement movement = gun.AddComponent<GunMovement>();
		// The gun and, below, the HUD's Gui share this TouchController, so both get the same named
		// control objects.
		movement.touchController = touch;
		movement.aim = new GameObject("Aim");
		movement.aim.AddComponent<Renderer>().size = new Vector3(0.3f, 0.3f);
		movement.ammonPrefab = Shell();
		movement.smokePrefab = Smoke();
		Art(hud.AddComponent<Gui>()).touchController = touch;

		Main main = new GameObject("Main").AddComponent<Main>();
		Transform paratrooper = Paratrooper("Paratrooper", 0);
		// The plain bird and the bomber share one ordinary trooper template; the pro bird drops
		// its own type-1 trooper.
		main.birdPrefab = Bird("Bird", 0, 0.04f, paratrooper);
		main.proBird = Bird("ProBird", 1, 0.06f, Paratrooper("ProParatrooper", 1));
		main.bomber = Bird("Bomber", 2, 0.03f, paratrooper);
	}

	static Transform Bird(string name, int type, float speed, Transform paratrooper)
	{
		GameObject bird = Engine.Prefab(name);
		bird.AddComponent<Renderer>().size = new Vector3(1, 0.6f);
		bird.AddComponent<Collider2D>().size = new Vector3(1, 0.6f);
		bird.AddComponent<Animator>().state = "BirdAlive";
		BirdScript script = bird.AddComponent<BirdScript>();
		script.type = type;
		script.speed = speed;
		script.fallingSpeed = 0.05f;
		script.paratroopersPrefab = paratrooper;
		return bird.transform;
	}

	static Transform Paratrooper(string name, int type)
	{
		GameObject trooper = Engine.Prefab(name);
		trooper.AddComponent<Renderer>().size = new Vector3(0.5f, 1);
		trooper.AddComponent<Collider2D>().size = new Vector3(0.5f, 1);
		trooper.AddComponent<AudioSource>().clip = new AudioClip("fell", 1);
		Animator animator = trooper.AddComponent<Animator>();
		// With clip length 1 and speed 1, Advance adds 1/60 a frame, so a landing state turns into
		// its walking state about 60 frames, one second, after it is played.
		animator.next["landingLeft"] = "GoingLeft";
		animator.next["landingRight"] = "GoingRight";
		ParatrooperScript script = trooper.AddComponent<ParatrooperScript>();
		script.type = type;
		script.speed = 0.01f;
		script.fallingSpeed = 0.05f;
		return trooper.transform;
	}

	static Transform Shell()
	{
		GameObject shell = Engine.Prefab("Shell");
		// Art leaves non-art fields null, so the shell's own AudioSource is put on audio1 by hand.
		Art(shell.AddComponent<Ammo>()).audio1 = shell.AddComponent<AudioSource>();
		shell.AddComponent<Animator>().state = "ShellHit";
		shell.AddComponent<Renderer>().size = new Vector3(0.2f, 0.2f);
		shell.AddComponent<Collider2D>().size = new Vector3(0.2f, 0.2f);
		return shell.transform;
	}

	static Transform Smoke()
	{
		GameObject smoke = Engine.Prefab("Smoke");
		smoke.AddComponent<Animator>().state = "Smoke";
		smoke.AddComponent<ShootAnim>();
		return smoke.transform;
	}

	/// <summary>Fills each missing texture, sprite and sound; an array gets count of them.</summary>
	static T Art<T>(T component, int count = 4) where T : Component
	{
		// Reads the public instance fields of T, the type given at the call, and fills only those
		// still null, so values set earlier are kept; a null field of a type that is not art gets
		// null again.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.GetValue(component) == null)
				field.SetValue(component, Placeholder(field.FieldType, field.Name, count));
		return component;
	}

	static object Placeholder(Type type, string name, int count)
	{
		if (type == typeof(Texture2D))
			return new Texture2D(1, 1) { name = name };
		if (type == typeof(Sprite))
			return new Sprite { name = name };
		if (type == typeof(AudioClip))
			return new AudioClip(name, 1);
		// An array qualifies only if a trial placeholder of its element type comes back; for
		// example, a Sprite[] field named clouds with count 4 becomes sprites clouds0 to clouds3,
		// while an int[] field stays null.
		if (!type.IsArray || Placeholder(type.GetElementType(), name, count) == null)
			return null;
		Array array = Array.CreateInstance(type.GetElementType(), count);
		for (int i = 0; i < count; i++)
			array.SetValue(Placeholder(type.GetElementType(), name + i, count), i);
		return array;
	}
}
