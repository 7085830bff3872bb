/*
 * Checks three behaviours on scenes started through Play: model values survive a web save, a file
 * save and a per-level write and read; the completed scene's banner click opens a store link until
 * a banner arrives, then that banner's URL; bullets vanish after their lifetime or on touching a
 * collider.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PartTests : Play
{
	[Fact]
	public void P1_SaveWebAndSaveBringBackTheSameModel()
	{
		Open("MainMenu");
		model.reset();
		model.score = 420;
		model.currentLvlIndex = 3;
		model.maxCompletedLvlIndex = 3;
		model.gunAmmo = 2;
		model.volumeMusic = 0;
		model.fbMedal = true;
		model.progress[2].score = 300;
		model.SaveWeb();
		model.reset();
		model.LoadWeb();
		Assert.Equal(new object[] { 420, 3, 3, 2f, 0f, true, 300 }, new object[] { model.score, model.currentLvlIndex, model.maxCompletedLvlIndex, model.gunAmmo, model.volumeMusic, model.fbMedal, model.progress[2].score });

		// The file sits in the fresh temporary folder that Dispose deletes.
		string file = Path.Combine(data, "model.xml");
		model.Save(file);
		model.reset();
		Model.Load(file);
		Assert.Equal(new object[] { 420, 3, 2f, 0f, true, 300 }, new object[] { model.score, model.currentLvlIndex, model.gunAmmo, model.volumeMusic, model.fbMedal, model.progress[2].score });

		// Level 5's stored data must bring back score 420 and ammo 2 after both are zeroed.
		Model.writeLevelData(model.progress[5]);
		model.score = 0;
		model.gunAmmo = 0;
		Model.readLevelData(model.progress[5]);
		Assert.Equal(420, model.score);
		Assert.Equal(2f, model.gunAmmo);
	}

	[Fact]
	public void P2_BannerOpensTheStoreUntilABannerArrives()
	{
		Open("GameCompletedScene");
		AssertFrameTextureKept();
		Engine.Click(480, 170);
		Assert.Contains("open amzn://apps/android?s=Example%20Games", Engine.Log);
		// Once a banner is received, the same click point draws its image and opens its ClickURL.
		MoreGamers.OnBannerReceived(null, new MG.Events.EventBannerArgs { ClickURL = "http://ads.example/offer", Image = new Texture2D(1, 1) { name = "offer" } });
		Engine.Click(480, 170);
		Assert.True(Drawn("offer"));
		Assert.Contains("open http://ads.example/offer", Engine.Log);
	}

	static BulletJS Bullet(Vector3 position)
	{
		GameObject bullet = new GameObject("Bullet");
		bullet.transform.position = position;
		bullet.AddComponent<Collider>();
		BulletJS script = bullet.AddComponent<BulletJS>();
		script.Init(null);
		return script;
	}

	[Fact]
	public void P3_BulletIsRemovedAfterItsLifetimeOrOnATrigger()
	{
		Open("HelpMenu");
		BulletJS lasting = Bullet(new Vector3(-5, 0)), hitting = Bullet(new Vector3(5, 0));
		Engine.Run(1);
		Assert.True(lasting && hitting);
		// The wall at (5, 0.5) overlaps only the right-hand bullet.
		new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(5, 0.5f);
		Engine.Frame();
		Assert.False(hitting);
		Engine.Run(4);
		// A destroyed component converts to false.
		Assert.False(lasting);
	}
}
