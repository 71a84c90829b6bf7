// Job 12 (match the shape) driven through the start's commands, and the drop rules it rests on. The helpers are shared
// by the rewards and close tests, which play this mode too.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchShapeTests
{
	public const string Screen = "Canvas/Mode3-MatchTheShape";
	const string Panel = Screen + "/MainPanel";

	// A fresh launch with the match button tapped, waited
	// until the three shapes are in and input is free.
	public static Harness Open(int seed = 1)
	{
		Harness game = Harness.Start(seed: seed);
		game.Do("wait 6", "tap 1320 590", "wait 8");
		return game;
	}

	// The outlines on the board, by shape name, at their screen centres.
	public static Dictionary<string, string> Outlines() => Harness.Find(Panel + "/MainBoard/TopObj-Parent").transform.Cast<Transform>()
		.ToDictionary(t => t.name, t => Harness.Centre(t.GetChild(0)));

	// The coloured shapes still on the bottom board, by name, at their screen centres.
	public static Dictionary<string, string> Shapes() => Enumerable.Range(1, 3)
		.Select(i => Harness.Find(Panel + "/Bottom-Board/Img-BlackBg/Obj-" + i + "/ChildElement/Img-ObjParent"))
		.Where(g => g != null).ToDictionary(g => g.transform.GetChild(0).name, g => Harness.Centre(g.transform));

	public static string Drop(Harness game, string shape, string at) => game.Do("drag " + Shapes()[shape] + " " + at, "wait 2");

	public static string MatchAll(Harness game) => string.Concat(Shapes().Keys.ToList().Select(s => Drop(game, s, Outlines()[s]))) + game.Do("wait 8");

	[Fact]
	public void ShapesDroppedOnTheirOutlinesStayAndThreeMatchesBringNextAndThenNewShapes()
	{
		Harness game = Open();
		string shown = game.Do("show " + Panel);
		Dictionary<string, string> outlines = Outlines(), shapes = Shapes();
		Assert.Equal(3, outlines.Count);
		Assert.Equal(outlines.Keys.OrderBy(n => n), shapes.Keys.OrderBy(n => n));
		Assert.All(shapes.Keys, s => Assert.Contains(s + " [", shown));

		string first = shapes.Keys.First();
		string printed = Drop(game, first, outlines[first]);
		Assert.Contains("♪ ShapeNameSound: " + first, printed);
		Assert.Contains("♪ Mode3-MatchTheShape: RightMatchSound", printed);
		Assert.Contains("ChildElement [", game.Do("show " + Panel + "/MainBoard/TopObj-Parent/" + first));
		Assert.Contains("NextButton [1610,-180,", game.Do("show " + Screen + "/GamePlayClose"));

		printed = MatchAll(game);
		Assert.Contains("♪ Mode3-MatchTheShape: BoardParticleSound", printed);
		Assert.Contains("NextButton [1610,155,", game.Do("show " + Screen + "/GamePlayClose"));
		Assert.Contains("\"Good job!\"", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 8");
		Assert.Equal(3, Shapes().Count);
		Assert.NotEqual(outlines.Keys.OrderBy(n => n), Outlines().Keys.OrderBy(n => n));
	}

	[Theory]
	[InlineData(true, "♪ GamePlay-Lion: NoSound")]
	[InlineData(false, "♪ Mode3-MatchTheShape: WrongMatchSound")]
	public void AShapeDroppedOnAnotherOutlineOrNowhereGoesBack(bool onAnotherOutline, string heard)
	{
		Harness game = Open();
		Dictionary<string, string> shapes = Shapes();
		string shape = shapes.Keys.First();
		string at = onAnotherOutline ? Outlines().First(o => o.Key != shape).Value : "960 500";
		string printed = Drop(game, shape, at);
		Assert.Contains(heard, printed);
		Assert.DoesNotContain("RightMatchSound", printed);
		Assert.Equal(shapes, Shapes());
	}
}
