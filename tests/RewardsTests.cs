// Job 16 (rewards) played through match the shape from the start, and the reward rules: the order, one reward a level,
// the gift adding one toy, the sticker and the stamp saved.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the match-the-shape mode through several levels to check which reward each finished level
/// brings, and what is kept after a restart.
/// </summary>
public class RewardsTests
{
	const string Screen = MatchShapeTests.Screen;

	/// <summary>
	/// Counts the toys in the toy document held in memory. A fresh launch starts at 0, and each
	/// opened gift adds one.
	/// </summary>
	static int Toys() => GameDataManager.Instance.xDocToys.Element("ToyData").Elements("Toy").Count();

	[Fact]
	public void FinishedLevelsBringGoodJobStickerGiftAndStampAndWhatWasWonShowsInTheShowcaseAfterARestart()
	{
		Harness game = MatchShapeTests.Open();
		MatchShapeTests.MatchAll(game);
		// The first finished level brings the good-job screen, the second a sticker, the third the
		// gift and the fourth a stamp. This is the 0-3 order the next test checks.
		Assert.Contains("GoodJob [", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("CollectSticker [", game.Do(Harness.Next, "wait 2", "show " + Screen));
		// The sticker's sprite name is kept, so the showcase can be matched against it after the
		// restart.
		string sticker = Harness.Find(Screen + "/CollectSticker/Img-StickerBoard/Img-Sticker").GetComponent<Image>().sprite.name;
		// After the sticker screen's time, the next button has moved up to y=155.
		Assert.Contains("NextButton [1610,155,", game.Do("wait 4", "show " + Screen + "/GamePlayClose"));
		game.Do(Harness.Next, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("gift_box_anim_rect [710,210,500,500]", game.Do(Harness.Next, "wait 2", "show " + Screen));
		// The gift box's rect [710,210,500,500] has its centre at 710+250, 210+250, which is 960
		// 460, so the tap lands on the box.
		Assert.Contains("♪ GiftBox: GiftBoxOpen", game.Do("tap 960 460", "wait 6"));
		Assert.Equal(1, Toys());
		game.Do(Harness.Next, "wait 8");

		MatchShapeTests.MatchAll(game);
		Assert.Contains("StampCollection [", game.Do(Harness.Next, "wait 2", "show " + Screen));
		string stamp = Harness.Find(Screen + "/StampCollection/Img-StampBoard/Img-Stamp").GetComponent<Image>().sprite.name;
		game.Do("wait 4", Harness.Next, "wait 8");
		Assert.False(Harness.Shown(Screen + "/StampCollection"));
		// After the stamp screen the next level begins with three fresh shapes.
		Assert.Equal(3, MatchShapeTests.Shapes().Count);

		// The restart shows that the toy, sticker and stamp won were all saved.
		game = game.Restart();
		game.Do("wait 4");
		Assert.True(Harness.Shown("Canvas/MainScreen/ShowCaseBtn"));
		string shown = game.Do("tap 110 970", "wait 1", "show Canvas/Showcase");
		Assert.Contains("Toy [", shown);
		Assert.Contains("Sticker [", shown);
		Assert.Contains("sprite=" + sticker, shown);
		Assert.Contains("Stamp [", shown);
		Assert.Contains("sprite=" + stamp, shown);
	}

	[Fact]
	public void EachLevelGivesOneRewardInTurnAndAskingAgainGoesOnToTheNextLevel()
	{
		Harness.Start();
		GameUIController ui = GameUIController.Instance;
		// Each raised count yields the next reward in turn, 0, 1, 2, 3, and then back to 0. A
		// second ask at the same count returns -1, meaning no reward and on to the next level.
		foreach (int expected in new[] { 0, 1, 2, 3, 0 })
		{
			ui.LevelCompleteCount += 1;
			Assert.Equal(expected, ui.GetLevelCompleteScreen(GameUIController.GameModes.MatchShape));
			Assert.Equal(-1, ui.GetLevelCompleteScreen(GameUIController.GameModes.MatchShape));
		}
	}

	// Finishes the level with the gift as its reward, then plays the gift screen as given; returns what that printed.
	static string Gift(Harness game, params string[] play)
	{
		// These values make the level MatchAll finishes next yield the gift, which is index 2 in
		// that order.
		GameUIController.Instance.LevelCompleteCount = 2;
		GameUIController.Instance.lastCompleteScreen = 2;
		MatchShapeTests.MatchAll(game);
		game.Do(Harness.Next, "wait 2");
		return game.Do(play);
	}

	[Theory]
	[InlineData("tap 960 460", "wait 6", "tap 960 460")]
	[InlineData("wait 6")]
	public void TheGiftOpensOnATapOrByItselfAndAddsOneToy(params string[] play)
	{
		string printed = Gift(MatchShapeTests.Open(), play);
		// Only one line says the box opened, even when a second tap follows after it is already
		// open.
		Assert.Single(printed.Split((char)10), l => l.Contains("♪ GiftBox: GiftBoxOpen"));
		Assert.Equal(1, Toys());
	}

	[Fact]
	public void TheRabbitThrowsConfettiAtEveryGift()
	{
		Harness game = MatchShapeTests.Open();
		// Two gifts in a row each throw confetti, and the toy count goes to 1 and then to 2.
		for (int gift = 1; gift <= 2; gift++)
		{
			Assert.Contains("♪ RabbitStickerAndGift: GiftConfitteSound", Gift(game, "tap 960 460", "wait 6"));
			Assert.Equal(gift, Toys());
			game.Do(Harness.Next, "wait 8");
		}
	}
}
