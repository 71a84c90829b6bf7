// Job 13 (fill colours) driven through the start's commands: rubbing off the white cover, the balloons, Next; then the
// rules it rests on: the share of the cover that must go, the colour order and its saved place, the balloons popping by
// themselves, and the first-time help.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test launches the game through Open, then rubs with Rub and taps balloons. It reads the
/// results from the printed sound lines, the shown tree and PlayerPrefs. Open can reuse a
/// persistent folder to stand for a restart, and it can set the saved colour index before the boot.
/// Setting a colour also sets MatchHintForScratchCard to 1, and those launches show no first-time
/// help.
/// </summary>
public class FillColorsTests
{
	const string Screen = "Canvas/Mode4-FillColors";
	const string Cover = Screen + "/WoodenBg/PaintImage/WhiteImage";
	// Four strokes across the picture's four rows (the blank cover is 4x4 pixels, the brush one pixel).
	const string Rub = "drag 740 255 1320 255 1320 405 740 405 740 555 1320 555 1320 705 740 705";
	static readonly string[] Balloons = { "tap 881 645", "tap 1199 646", "tap 881 397", "tap 1199 396" };

	// A launch (a new one, or a restart of the given game) with the fill-colours button tapped, waited until input is free.
	static Harness Open(Harness restartOf = null, int color = -1)
	{
		// With no colour given, nothing is written before the boot, so a restart keeps the colour
		// index and hint flag that the earlier run saved.
		Harness game = Harness.Start(restartOf?.Persistent, color < 0 ? null : g =>
		{
			PlayerPrefs.SetInt("Color", color);
			PlayerPrefs.SetInt("MatchHintForScratchCard", 1);
		});
		game.Do("wait 6", "tap 600 270", "wait 8");
		return game;
	}

	/// <summary>
	/// The blank cover's texture has 16 pixels, so 16 here means the whole cover is rubbed off.
	/// </summary>
	static int Erased() => Harness.Find(Cover).GetComponent<Image>().sprite.texture.GetPixels().Count(p => p.a == 0);

	static int Count(string printed, string line) => Regex.Matches(printed, Regex.Escape(line)).Count;

	[Fact]
	public void RubbingRevealsAndNamesThePictureFourBalloonsPopAndNextMovesToTheNextColour()
	{
		Harness game = Open();
		// A launch with nothing saved starts at the first colour, the red apple.
		Assert.Contains("\"Red Apple\"", game.Do("show " + Screen));
		Assert.Equal(0, Erased());
		Sprite cover = Harness.Find(Cover).GetComponent<Image>().sprite;

		string printed = game.Do(Rub, "wait 5");
		Assert.Contains("♪ Mode4-FillColors: DrawComplete", printed);
		Assert.Contains("♪ Mode4-FillColors: Red", printed);
		Assert.Contains("♪ Mode4-FillColors: Apple", printed);
		string shown = game.Do("show " + Screen);
		Assert.DoesNotContain("WhiteImage", shown);
		Assert.Contains("Ballon4_4 [1089,266,", shown);

		// Each balloon tap is followed by half a second. Every pop plays the blast sound and says
		// the colour again, which is why four of each are expected.
		printed = string.Concat(Balloons.Select(tap => game.Do(tap, "wait 0.5")));
		Assert.Equal(4, Count(printed, "♪ Mode4-FillColors: BallonBlastSound"));
		Assert.Equal(4, Count(printed, "♪ Mode4-FillColors: Red"));
		game.Do("wait 6");
		Assert.Contains("Splash4 [1049,246,300,300] sprite=0-", game.Do("show " + Screen + "/BallonPanel"));
		Assert.Contains("NextButton [1610,155,", game.Do("show " + Screen + "/GamePlayClose"));

		// The first Next shows the praise screen, and the second one starts the next colour,
		// green.
		Assert.Contains("\"Good job!\"", game.Do(Harness.Next, "wait 6", "show " + Screen));
		Assert.Contains("♪ Mode4-FillColors: FillGreen", game.Do(Harness.Next, "wait 10"));
		// The rubbed copy of the last picture is let go with its texture once the next one is made.
		Assert.True(cover == null && cover.texture == null);
		// Green is index 1 and the saved place is already 2, so the saved index is the colour
		// still to come, and a restart of the same folder opens on yellow.
		Assert.Equal(2, PlayerPrefs.GetInt("Color"));
		Assert.Contains("♪ Mode4-FillColors: FillYellow", Open(game).Output);
	}

	[Fact]
	public void TheCoverStaysUntilNearlyAllOfItIsRubbedOff()
	{
		Harness game = Open(color: 0);
		string printed = game.Do("drag 740 255 1320 255 1320 405 740 405 740 555 1320 555 1320 705 900 705", "wait 1");
		// The last stroke stops short at x 900 and leaves one of the 16 pixels, and 15 erased does
		// not finish the round.
		Assert.Equal(15, Erased());
		Assert.DoesNotContain("DrawComplete", printed);
		Assert.True(Harness.Find(Cover).activeSelf);

		// Rubbing that pixel brings the count to 16, and only then does the cover go.
		printed = game.Do("drag 800 705 760 705", "wait 1");
		Assert.Equal(16, Erased());
		Assert.Contains("♪ Mode4-FillColors: DrawComplete", printed);
		Assert.False(Harness.Find(Cover).activeSelf);
	}

	/// <summary>
	/// Saved 0 shows red and saves 1. Saved 10 shows gray and saves 0, so the order wraps after
	/// index 10.
	/// </summary>
	[Theory]
	[InlineData(0, "FillRed", "Red", 1)]
	[InlineData(10, "FillGray", "Gray", 0)]
	public void EachColourComesInTurnAndTheNextOneIsSaved(int saved, string voice, string colour, int next)
	{
		Harness game = Open(color: saved);
		Assert.Contains("♪ Mode4-FillColors: " + voice, game.Output);
		Assert.Matches("Text-Title .* \"" + colour + " ", game.Do("show " + Screen + "/WoodenBg"));
		Assert.Equal(next, PlayerPrefs.GetInt("Color"));
		Assert.Null(Harness.Find(Screen + "/WoodenBg/ScretchpadHelp(Clone)"));

		game.Do(Rub, "wait 5");
		Assert.Contains("\"" + colour + "\"", game.Do("show " + Screen + "/WoodenBg"));
		Assert.Equal(saved.ToString(), Harness.Find(Screen + "/BallonPanel/Ballon1_1").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ATapOffTheBalloonsPopsNothingAndAfterOnePopTheRestPopByThemselves()
	{
		Harness game = Open(color: 1);
		game.Do(Rub, "wait 5");
		Assert.DoesNotContain("BallonBlastSound", game.Do("tap 960 900", "wait 0.5"));

		string printed = game.Do(Balloons[2], "wait 4");
		Assert.Equal(1, Count(printed, "BallonBlastSound"));
		printed = game.Do("wait 9");
		// After the one tapped pop, the other three pop within nine seconds, and green is named
		// once among them.
		Assert.Equal(3, Count(printed, "BallonBlastSound"));
		Assert.Equal(1, Count(printed, "♪ Mode4-FillColors: Green"));
		Assert.Contains("NextButton [1610,155,", game.Do("show " + Screen + "/GamePlayClose"));
	}

	[Fact]
	public void TheFirstTimeHelpShowsUntilARoundIsFinished()
	{
		Harness game = Open();
		Assert.NotNull(Harness.Find(Screen + "/WoodenBg/ScretchpadHelp(Clone)"));
		game = Open(game);
		Assert.Contains("\"Red Apple\"", game.Do("show " + Screen + "/WoodenBg"));
		Assert.NotNull(Harness.Find(Screen + "/WoodenBg/ScretchpadHelp(Clone)"));
		// The unfinished first round left the saved place at 0, so the restart shows red again
		// with the help.
		Assert.Equal(0, PlayerPrefs.GetInt("Color"));

		game.Do(Rub, "wait 5");
		Assert.Null(Harness.Find(Screen + "/WoodenBg/ScretchpadHelp(Clone)"));
		Assert.Contains("trigger=ClickHint", game.Do("show " + Screen + "/BallonPanel/Ballon1_1/HelpClick"));
		game.Do("wait 8");
		Assert.Null(Harness.Find(Screen + "/BallonPanel/Ballon1_1/HelpClick"));
		// Finishing the round leaves the hint flag at 1, so the next restart has no help and moves
		// on to green.
		Assert.Equal(1, PlayerPrefs.GetInt("MatchHintForScratchCard"));

		game = Open(game);
		Assert.Null(Harness.Find(Screen + "/WoodenBg/ScretchpadHelp(Clone)"));
		Assert.Contains("♪ Mode4-FillColors: FillGreen", game.Output);
	}
}
