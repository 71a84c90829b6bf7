// Job 10 (trace shapes) and the play part of job 5 (teaching mode's chosen shapes), driven through the start's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives trace mode by dragging through the green dots that `show` prints, line by line, to check
/// tracing, resets and the shape order.
/// </summary>
public class TraceShapeTests
{
	const string Screen = "Canvas/Mode1-TraceMode";
	const string ShapeView = Screen + "/MainPanel/ShapePanel/ShapeParent";
	const string Next = "tap 1740 265";

	// A fresh launch with the trace button pressed.
	static Harness OpenTraceMode(Action<Harness> before = null)
	{
		Harness game = Harness.Start(before: before);
		game.Do("wait 6", "tap 600 590", "wait 5");
		return game;
	}

	// The centres of the shown green dots of a line, in order, as `show` prints them.
	static List<string> Greens(Harness game, int line)
	{
		string shown = game.Do("show " + ShapeView + "/Shape/Green_" + line);
		// Each rect prints as x,y,w,h, and the centre is x+w/2, y+h/2 with integer division. For
		// example, [100,200,40,40] gives "120 220".
		return Regex.Matches(shown, @"l_\d+_\d+ \[(-?\d+),(-?\d+),(\d+),(\d+)\]")
			.Select(m => (int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[3].Value) / 2) + " " + (int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[4].Value) / 2))
			.ToList();
	}

	static string TraceLine(Harness game, int line, int from = 0, int to = int.MaxValue)
	{
		List<string> points = Greens(game, line);
		// Keeps the dots from `from` up to `min(to, count)`. The default `to` runs to the end.
		// With 12 dots, 0 and 6 give the first six.
		points = points.Skip(from).Take(Math.Min(to, points.Count) - from).ToList();
		// One drag runs through all the chosen points in order, then waits for the line to settle.
		return game.Do("drag " + string.Join(" ", points), "wait 3");
	}

	static string TraceShapeOnScreen(Harness game)
	{
		string printed = "";
		// Traces every line of the shape in turn. The final wait covers the end of the task.
		for (int line = 0; line < TraceShape.LineCount; line++)
		{
			printed += TraceLine(game, line);
		}
		return printed + game.Do("wait 9");
	}

	static string Header(Harness game) => Regex.Match(game.Do("show " + Screen + "/HeaderBrush/Text"), "\"(.*)\"").Groups[1].Value;

	/// <summary>
	/// The whole line for the bee character in the print, so the tests can compare its state before
	/// and after.
	/// </summary>
	static string Character(Harness game) => game.Do("show " + ShapeView + "/Dots").Split('\n').First(l => l.Contains("BeeSpineAnimation"));

	[Fact]
	public void EachLineTracedClearsItsDotsAndTheFinishedShapeLeadsToARewardThenTheNextShape()
	{
		Harness game = OpenTraceMode();
		string dots = game.Do("show " + ShapeView + "/Dots");
		Assert.Equal("SQUARE", Header(game));
		Assert.Contains("d_0_2 [", dots);
		Assert.Contains("targetend [", dots);

		string printed = TraceLine(game, 0);
		Assert.Contains("trace_last", printed);
		// A fully traced line has no green dots left, and the next line's dots appear.
		Assert.Empty(Greens(game, 0));
		Assert.Contains("d_1_2 [", game.Do("show " + ShapeView + "/Dots"));
		printed = TraceLine(game, 1) + TraceLine(game, 2) + TraceLine(game, 3) + game.Do("wait 9");
		Assert.Contains("♪ Mode1-TraceMode: ToneTaskComplete", printed);
		Assert.Contains("NextButton [1640,165,", game.Do("show " + Screen + "/GamePlayClose"));

		Assert.Contains("\"Good job!\"", game.Do(Next, "wait 6", "show " + Screen));
		game.Do(Next, "wait 6");
		Assert.Equal("CIRCLE", Header(game));
		// Each line's guiding hand restarts its own tween only: the rabbit's dance, kept for its restarts, is still there.
		Assert.Equal(1, DG.Tweening.DOTween.Kill("Dance"));
	}

	[Fact]
	public void TeachingModeRunsThroughTheTickedShapesOnly()
	{
		Harness game = SettingsTests.OpenSettings(Harness.Start());
		const string Pictures = "Canvas/TeachingMode/WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/";
		game.Do("send Canvas/SettingScreen OnBtnTeachModeSettings", "wait 2",
			"toggle " + Pictures + "Picture11", "toggle " + Pictures + "Picture7",
			"toggle Canvas/TeachingMode/WoodenBg/TeachImages_Panel/BottomPanel/Toggle_Teachingmode", "wait 1", "tap 1210 210", "wait 6");
		Assert.Equal("Heart/Star/", PlayerPrefs.GetString("SelectedShape"));

		// The first shape shown, then one header for each of the two moves on below.
		List<string> shapes = new List<string> { Header(game) };
		for (int i = 0; i < 2; i++)
		{
			// The two Next sends match the two Next taps of a finished shape: past the reward
			// screen, then on to the next shape.
			game.Do("send " + Screen + " OnBtnNext", "wait 6", "send " + Screen + " OnBtnNext", "wait 6");
			shapes.Add(Header(game));
		}
		// Only the ticked shapes are played, wrapping round. The saved order is Heart then Star,
		// whichever was ticked first.
		Assert.Equal(new[] { "HEART", "STAR", "HEART" }, shapes);
	}

	[Fact]
	public void TeachingModeWithNoShapeChosenPlaysTheShapesInOrder()
	{
		Harness game = OpenTraceMode(g =>
		{
			PlayerPrefs.SetInt("teachmode", 1);
			// A single-space selection counts as no shape chosen, so play starts from the first
			// shape.
			PlayerPrefs.SetString("SelectedShape", " ");
		});
		Assert.Equal("SQUARE", Header(game));
		Assert.Contains("d_0_2 [", game.Do("show " + ShapeView + "/Dots"));
	}

	[Fact]
	public void TheShapesFollowTheShapeDataOrderRoundToTheFirst()
	{
		Harness game = OpenTraceMode();
		List<string> shapes = new List<string>();
		// The 13 shapes are played in order, and the 14th round wraps back to the first.
		for (int i = 0; i < 14; i++)
		{
			shapes.Add(Header(game));
			Assert.Contains("ToneTaskComplete", TraceShapeOnScreen(game));
			game.Do("send " + Screen + " OnBtnNext", "wait 6", "send " + Screen + " OnBtnNext", "wait 6");
		}
		string[] order = { "SQUARE", "CIRCLE", "TRIANGLE", "RECTANGLE", "OVAL", "PENTAGON", "SEMICIRCLE", "CRESCENT", "RHOMBUS", "HEART", "HEXAGON", "STAR", "ARROW", "SQUARE" };
		Assert.Equal(order, shapes);
	}

	[Fact]
	public void ATouchOnTheLineAwayFromItsStartSaysNoAndOneOffTheLineDoesNothing()
	{
		Harness game = OpenTraceMode();
		// Dot 6 of the line's 12 lies well inside the line, away from its start.
		string middle = Greens(game, 0)[6];
		game.Do("tap " + middle, "wait 0.2");
		Assert.Contains("spine=Saying_No", Character(game));
		game.Do("wait 2", "tap 960 540", "wait 0.2");
		Assert.Contains("spine=Idle", Character(game));
		// Neither touch removes a dot: all 12 greens are still there.
		Assert.Equal(12, Greens(game, 0).Count);
	}

	[Theory]
	[InlineData(false, 12)]
	[InlineData(true, 4)]
	public void LiftingMidLineResetsTheLineOnlyWithStopInBetweenOff(bool stopInBetween, int greensLeft)
	{
		// Stop-in-between on is stored here as 0, and off as 1.
		Harness game = OpenTraceMode(g => PlayerPrefs.SetInt("isAllowStopBetween", stopInBetween ? 0 : 1));
		string start = Character(game);
		// Traces the first six dots and lifts. With stop-in-between off the line resets to all 12
		// dots, while on keeps progress and leaves 4.
		TraceLine(game, 0, 0, 6);
		Assert.Equal(greensLeft, Greens(game, 0).Count);
		Assert.Equal(stopInBetween, Character(game) != start);

		// When progress is kept, tracing the remaining dots from their start finishes the line.
		// Otherwise the line has reset, so a drag from dot 6 starts mid-line and no trace_last
		// follows.
		string printed = TraceLine(game, 0, stopInBetween ? 0 : 6);
		Assert.Equal(stopInBetween, printed.Contains("trace_last"));
	}
}
