// Job 16 (rewards) played through match the shape from the start, and the reward rules: the order, one reward a level,
// the gift adding one toy.
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardsTests
{
	const string Screen = MatchShapeTests.Screen;
	const string Send = "send " + Screen + " OnNext";

	static int Toys() => GameDataManager.Instance.xDocToys.Element("ToyData").Elements("Toy").Count();

	[Fact]
	public void FinishedLevelsBringGoodJobStickerGiftAndStampAndTheToyShowsInTheShowcaseAfterARestart()
	{
		Harness game = MatchShapeTests.Open();
		MatchShapeTests.MatchAll(game);
		Assert.Contains("GoodJob [", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("CollectSticker [", game.Do(Harness.Next, "wait 2", "show " + Screen));
		game.Do(Send, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("gift_box_anim_rect [710,210,500,500]", game.Do(Harness.Next, "wait 2", "show " + Screen));
		Assert.Contains("♪ GiftBox: GiftBoxOpen", game.Do("tap 960 460", "wait 6"));
		Assert.Equal(1, Toys());
		game.Do(Harness.Next, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("StampCollection [", game.Do(Harness.Next, "wait 2", "show " + Screen));

		game = game.Restart();
		game.Do("wait 4");
		Assert.True(Harness.Shown("Canvas/MainScreen/ShowCaseBtn"));
		Assert.Contains("Showcase [", game.Do("tap 110 970", "wait 1", "show Canvas/Showcase"));
	}

	[Fact]
	public void EachLevelGivesOneRewardInTurnAndAskingAgainGoesOnToTheNextLevel()
	{
		Harness.Start();
		GameUIController ui = GameUIController.Instance;
		foreach (int expected in new[] { 0, 1, 2, 3, 0 })
		{
			ui.LevelCompleteCount += 1;
			Assert.Equal(expected, ui.GetLevelCompleteScreen(GameUIController.GameModes.MatchShape));
			Assert.Equal(-1, ui.GetLevelCompleteScreen(GameUIController.GameModes.MatchShape));
		}
	}

	[Theory]
	[InlineData("tap 960 460", "wait 6", "tap 960 460")]
	[InlineData("wait 6")]
	public void TheGiftOpensOnATapOrByItselfAndAddsOneToy(params string[] play)
	{
		Harness game = MatchShapeTests.Open();
		GameUIController.Instance.LevelCompleteCount = 2;
		GameUIController.Instance.lastCompleteScreen = 2;
		MatchShapeTests.MatchAll(game);
		game.Do(Harness.Next, "wait 2");
		string printed = game.Do(play);
		Assert.Single(printed.Split((char)10), l => l.Contains("♪ GiftBox: GiftBoxOpen"));
		Assert.Equal(1, Toys());
	}
}
