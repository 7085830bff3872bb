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

		string file = Path.Combine(data, "model.xml");
		model.Save(file);
		model.reset();
		Model.Load(file);
		Assert.Equal(new object[] { 420, 3, 2f, 0f, true, 300 }, new object[] { model.score, model.currentLvlIndex, model.gunAmmo, model.volumeMusic, model.fbMedal, model.progress[2].score });

		Model.writeLevelData(model.progress[5]);
		model.score = 0;
		model.gunAmmo = 0;
		Model.readLevelData(model.progress[5]);
		Assert.Equal(420, model.score);
		Assert.Equal(2f, model.gunAmmo);
	}
}
