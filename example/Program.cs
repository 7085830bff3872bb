// The host: plays the engine's part for the scripts in src/. It builds each scene the scripts load
// (Scenes.cs), starting at MainMenu, runs its frames at 60 a second, turns typed commands into input
// and prints what happens.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--platform")
				platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
		string data = Path.GetFullPath("data");
		Directory.CreateDirectory(data);
		Engine.Out = Console.Out;
		Engine.Error = Console.Error;
		Engine.Loader = Scenes.Build;
		// The game starts at the main menu, the only scene that loads the saved progress.
		Engine.Start(data, "MainMenu", platform);
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine("cannot read '" + line + "': " + e.Message);
			}
		}
		if (!Engine.Quitted)
			Command(new[] { "quit" });
		return 0;
	}

	static void Command(string[] words)
	{
		if (words.Length == 0)
			return;
		string scene = Engine.Scene;
		switch (words[0])
		{
			case "click": Engine.Click(Number(words[1]), Number(words[2])); break;
			case "move": Engine.Move(Number(words[1]), Number(words[2])); Engine.Frame(); break;
			case "press": Engine.Press(Key(words[1])); break;
			case "hold": Engine.Hold(Key(words[1])); break;
			case "release": Engine.Release(Key(words[1])); break;
			case "wait": Engine.Run(Number(words[1])); break;
			case "load": Application.LoadLevel(words[1]); Engine.Frame(); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); Engine.Frame(); break;
			default: Console.Error.WriteLine("unknown command " + words[0] + ": click X Y, move X Y, press KEY, hold KEY, release KEY, wait SECONDS, load SCENE, show, quit"); break;
		}
		// A scene loaded at the end of the last frame gets its first frame, so show finds it drawn.
		if (Engine.Scene != scene && !Engine.Quitted)
			Engine.Frame();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static KeyCode Key(string word)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), word, true);
	}

	static void Show()
	{
		Console.WriteLine("scene {0} at {1:0.00} s", Engine.Scene, Time.time);
		foreach (Engine.Drawing drawing in Engine.Drawn)
			Console.WriteLine("  " + drawing);
		foreach (GameObject o in Engine.Objects)
		{
			Animator animator = o.GetComponent(typeof(Animator)) as Animator;
			Console.WriteLine("  object {0} at {1}{2}", o.name, o.transform.position, animator == null ? "" : " in " + animator.state);
		}
	}
}
