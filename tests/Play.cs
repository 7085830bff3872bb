using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's scenes in a fresh data folder with a fresh model, as a new install would.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory("game").FullName;

	protected static Model model { get { return Model.getInstance(); } }

	protected void Open(string scene, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		typeof(Model).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		while (Model.menuClouds.length > 0)
			Model.menuClouds.Pop();
		while (Model.menuBirds.length > 0)
			Model.menuBirds.Pop();
		UnityEngine.Random.seed = 1;
		Engine.Loader = Scenes.Build;
		Engine.Start(data, scene, platform);
	}

	/// <summary>Starts again in the same folder, as the next launch would.</summary>
	protected void Reopen(string scene, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		Application.Quit();
		Engine.Frame();
		Assert.True(Engine.Quitted);
		Open(scene, platform);
	}

	/// <summary>Clicks the middle of the first button drawn with this text, then lets a new scene draw.</summary>
	protected static void Click(string text)
	{
		Rect r = Engine.Drawn.First(d => d.kind == "Button" && d.text == text).rect;
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}

	/// <summary>The grey frame around a banner is drawn with the same texture on the next frame.</summary>
	protected static void AssertFrameTextureKept()
	{
		Texture2D drawn = GUI.skin.box.normal.background;
		Engine.Frame();
		Assert.Same(drawn, GUI.skin.box.normal.background);
	}

	protected static bool Drawn(string text)
	{
		return Engine.Drawn.Any(d => d.text == text);
	}

	protected static T[] Live<T>() where T : Component
	{
		return Engine.Live<T>().ToArray();
	}

	public void Dispose()
	{
		Directory.Delete(data, true);
	}
}
