// Job 14 (make pairs) driven through the start's commands, and the pairing rules it rests on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test launches through Open, reads the two rows of circles with Row and draws lines between
/// circles with drags. It then checks the printed sound lines, the shown tree and how many
/// right_match marks are visible. A circle's item sprite is named "&lt;item&gt;_&lt;colour&gt;",
/// with both parts one-based, and the expected colour and item sounds are looked up from those
/// parts.
/// </summary>
public class MakePairsTests
{
	const string Screen = "Canvas/Mode5-CreatePairs";
	/// <summary>
	/// This is indexed by the colour part of a sprite name minus one, so a sprite "3_1" gives
	/// Yellow.
	/// </summary>
	static readonly string[] Colours = { "Yellow", "Purple", "Red", "Orange", "Brown", "Blue", "Green", "Pink" };
	/// <summary>
	/// This is indexed by the item part minus one, so "3_1" gives Flower.
	/// </summary>
	static readonly string[] Clips = ("Tourch Dart Flower Stroller IceCream Bicycle Key Book Pencil Shirt Socks BathTub TShirt Shoes Sharpner "
		+ "Toothbrush Pant Lock Vas Boat Brush Bag Car Clock Comb Kite Lamp Pan Pillow Plane Slippers Swing Kettle").Split(' ');

	// A fresh launch (or a restart) with the make-pairs button tapped, waited until the circles are in and input is free.
	static Harness Open(Harness restart = null)
	{
		Harness game = restart ?? Harness.Start();
		game.Do("wait 6", "tap 960 270", "wait 8");
		return game;
	}

	// The circles of a row ("Upper" or "Lower") in order: the item sprite's name and the circle's screen centre.
	static List<(string item, string at)> Row(string row) => Harness.Find(Screen + "/" + row + "Obj-Panel").transform.Cast<Transform>()
		.Select(c => c.Find("CircleImage")).Select(c => (c.Find("ChildElement").GetComponent<Image>().sprite.name, Harness.Centre(c))).ToList();

	// The "right_match" marks shown: one on each circle of a pair made.
	static int RightMatches() => Object.FindObjectsOfType<Image>().Count(i => i.name == "right_match" && i.isActiveAndEnabled);

	/// <summary>
	/// Returns the centre of the first lower circle that holds the same item sprite.
	/// </summary>
	static string Twin(string item) => Row("Lower").First(c => c.item == item).at;

	static string Line(Harness game, string from, string to) => game.Do("drag " + from + " " + to, "wait 4");

	[Fact]
	public void ALineToTheTwinPairsAndNamesTheItemAndThreePairsBringNextAndThenNewPairs()
	{
		Harness game = Open();
		string shown = game.Do("show " + Screen);
		List<(string item, string at)> upper = Row("Upper"), lower = Row("Lower");
		// There are three different items above, and the lower row holds the same items once both
		// rows are sorted, so each has a twin.
		Assert.Equal(3, upper.Select(c => c.item).Distinct().Count());
		Assert.Equal(upper.Select(c => c.item).OrderBy(i => i), lower.Select(c => c.item).OrderBy(i => i));
		Assert.All(upper, c => Assert.Contains("sprite=" + c.item, shown));

		string[] id = upper[0].item.Split('_');
		string colour = Colours[int.Parse(id[1]) - 1];
		string printed = game.Do("drag " + upper[0].at + " " + Twin(upper[0].item), "wait 1", "show " + Screen + "/ShowPopUp");
		Assert.Contains("♪ Mode5-CreatePairs: " + colour, printed);
		Assert.Contains("PopUpImage [", printed);
		Assert.Contains("sprite=" + upper[0].item, printed);
		Assert.Contains("\"" + colour + " ", printed);
		Assert.Contains("♪ Mode5-CreatePairs: " + Clips[int.Parse(id[0]) - 1], game.Do("wait 3"));
		// One pair marks both of its circles.
		Assert.Equal(2, RightMatches());

		Line(game, upper[1].at, Twin(upper[1].item));
		// After two pairs, the Next button is still off screen at y -180.
		Assert.Contains("NextButton [1610,-180,", game.Do("show " + Screen + "/GamePlayClose"));
		// The third line is drawn from the lower twin upward, so a line counts in either
		// direction.
		printed = Line(game, Twin(upper[2].item), upper[2].at) + game.Do("wait 6");
		Assert.Contains("♪ BgMusic: TaskCompleteBg234", printed);
		Assert.Equal(6, RightMatches());
		Assert.Contains("NextButton [1610,155,", game.Do("show " + Screen + "/GamePlayClose"));

		Assert.Contains("\"Good job!\"", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 8");
		// After two Nexts, the upper row holds other items and no marks are left.
		Assert.NotEqual(upper.Select(c => c.item), Row("Upper").Select(c => c.item));
		Assert.Equal(0, RightMatches());
	}

	[Theory]
	[InlineData("Lower", true)]
	[InlineData("Upper", true)]
	[InlineData(null, false)]
	public void ALineToAnotherCircleIsWrongAndTheLineGoesAway(string row, bool wrong)
	{
		Harness game = Open();
		(string item, string at) first = Row("Upper")[0];
		// With no row given, the drag ends at the screen centre on no circle, and that must not
		// play the wrong sound.
		string to = row == null ? "960 540" : Row(row).First(c => c.item != first.item).at;
		string printed = Line(game, first.at, to);
		Assert.Equal(wrong, printed.Contains("♪ Mode5-CreatePairs: WrongMatchSound"));
		Assert.DoesNotContain("PopUpIn", printed);
		Assert.DoesNotContain(Object.FindObjectsOfType<LineRenderer>(), l => l.name == "LineRenderer");
		Assert.Equal(0, RightMatches());
	}

	[Fact]
	public void TheFirstTimeAHelpLineLeadsToTheTwinUntilTheFirstPair()
	{
		Harness game = Open();
		Transform help = Harness.Find(Screen + "/UpperObj-Panel").transform.GetChild(0).Find("CircleImage/LineNew(Clone)");
		string item = Row("Upper")[0].item;
		Transform twin = Harness.Find(Screen + "/LowerObj-Panel").transform.Cast<Transform>()
			.First(c => c.Find("CircleImage/ChildElement").GetComponent<Image>().sprite.name == item).Find("CircleImage");
		// The help line's far end sits at the twin's x position.
		Assert.Equal(twin.position.x, help.GetComponent<LineRenderer>().GetPosition(1).x, 3);
		Assert.NotNull(Harness.Find(Screen + "/Hand_ClikObject"));

		Line(game, Row("Upper")[0].at, Twin(item));
		Assert.Null(Harness.Find(Screen + "/UpperObj-Panel/Obj-1/CircleImage/LineNew(Clone)"));
		Assert.Null(Harness.Find(Screen + "/Hand_ClikObject"));

		// The restart reuses the persistent folder, so after the pair already made, neither the
		// help line nor the hand comes back.
		Open(game.Restart());
		Assert.DoesNotContain(Object.FindObjectsOfType<LineRenderer>(), l => l.name == "LineNew(Clone)");
		Assert.Null(Harness.Find(Screen + "/Hand_ClikObject"));
	}
}
