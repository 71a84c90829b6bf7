// Job 11 (make a shape) driven through the start's commands, and the rules of a drop: a piece snaps only onto its own slot
// and close enough, a wrong slot flashes, a finished shape turns into an object within the shape's count, the shape order.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MakeShapeTests
{
	const string Screen = "Canvas/Mode2-CreateShape";
	const string Shapes = Screen + "/MainBoard/ShapeObjParent";

	// A fresh launch with the make-a-shape button tapped, at shape number `shape` (the mode keeps it in a static across
	// launches), waited until the shape is in and input is free.
	static Harness Open(int shape = 1, int seed = 1)
	{
		Harness game = Harness.Start(seed: seed);
		typeof(CreateShapes).GetField("shapeNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, shape);
		game.Do("wait 6", "tap 960 590", "wait 8");
		return game;
	}

	static Transform Shape() => Harness.Find(Shapes).transform.GetChild(0);

	// The pieces still waiting beside the outline, and the open slots in it, by name, at their screen centres.
	static Dictionary<string, string> Pieces() => Shape().Cast<Transform>().Where(t => t.name.Contains("Part")).ToDictionary(t => t.name, t => Harness.Centre(t));
	static Dictionary<string, string> Slots(float dx = 0) => Shape().Find(Shape().name + "_Bg").Cast<Transform>()
		.Where(t => t.name != "Solved").ToDictionary(t => t.name, t => Harness.Centre(t, dx));

	static string Drop(Harness game, string piece, string at) => game.Do("drag " + Pieces()[piece] + " " + at, "wait 4");

	static string Build(Harness game) => string.Concat(Pieces().Keys.ToList().Select(p => Drop(game, p, Slots()[p]))) + game.Do("wait 12");

	[Fact]
	public void PiecesDroppedOnTheirSlotsMakeTheShapeTurnIntoASpokenObjectAndNextMovesOn()
	{
		Harness game = Open();
		string shown = game.Do("show " + Shapes);
		Assert.Equal(new[] { "SquarePart1", "SquarePart2", "SquarePart3", "SquarePart4" }, Pieces().Keys);
		Assert.Equal(Pieces().Keys, Slots().Keys);
		Assert.Contains("MaskImg [840,490,200,200]", shown);

		Assert.Contains("♪ Mode2-CreateShape: RightMatchSound", Drop(game, "SquarePart1", Slots()["SquarePart1"]));
		Assert.Contains("SquarePart1 [840,490,200,200]", game.Do("show " + Shapes + "/Square/Square_Bg/Solved"));

		string printed = Build(game);
		Assert.Contains("♪ Mode2-CreateShape: ItIs_A", printed);
		Assert.Contains("♪ ShapeNameSound: Square", printed);
		Assert.Contains("♪ ObjSound: ", printed);
		shown = game.Do("show " + Screen);
		Assert.Contains("HeaderText [720,835,640,110] \"SQUARE\"", shown);
		Assert.DoesNotContain("Square_Bg", shown);
		Assert.Contains("NextButton [1610,155,", shown);

		Assert.Contains("GoodJob [", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 8");
		Assert.Equal("CirclePart1", Pieces().Keys.First());
	}

	[Fact]
	public void APieceOnAnotherSlotFlashesItRedTheLionSaysNoAndThePieceGoesBack()
	{
		Harness game = Open();
		Dictionary<string, string> pieces = Pieces();
		string printed = game.Do("drag " + pieces["SquarePart1"] + " " + Slots()["SquarePart4"], "wait 0.2");
		Image mask = Harness.Find(Shapes + "/Square/Square_Bg/SquarePart4/MaskImg").GetComponent<Image>();
		Assert.True(mask.enabled);
		Assert.Equal(189f / 255f, mask.color.r, 3);
		Assert.Contains("♪ GamePlay-Lion: NoSound", printed + game.Do("wait 4"));
		Assert.False(mask.enabled);
		Assert.Equal(pieces, Pieces());
	}

	[Fact]
	public void APieceBetweenTwoOtherSlotsFlashesTheNearerOne()
	{
		Harness game = Open(3);
		// The piece rides 0.2 units over the finger and the outline grows under a held piece: there, the piece is 5 px
		// nearer TrianglePart1's slot than TrianglePart2's, both within reach.
		game.Do("drag " + Pieces()["TrianglePart3"] + " 977 431", "wait 0.2");
		Assert.True(Harness.Find(Shapes + "/Triangle/Triangle_Bg/TrianglePart1/MaskImg").GetComponent<Image>().enabled);
		Assert.False(Harness.Find(Shapes + "/Triangle/Triangle_Bg/TrianglePart2/MaskImg").GetComponent<Image>().enabled);
	}

	[Fact]
	public void ThePraiseForEverySecondPieceTakesTurnsNicePerfectSuperb()
	{
		Harness game = Open(11);
		string printed = Build(game) + game.Do(Harness.Next, "wait 6", Harness.Next, "wait 8") + Build(game);
		Assert.Equal(new[] { "NiceVoice", "PerfectVoice", "SuperbVoice", "NiceVoice" },
			printed.Split((char)10).Where(l => l.StartsWith("♪ Mode2-CreateShape: ") && l.EndsWith("Voice")).Select(l => l.Split(' ').Last()));
	}

	[Theory]
	[InlineData(-60, true)]
	[InlineData(-150, false)]
	public void APieceSnapsOnlyWhenDroppedCloseEnoughToItsOwnSlot(int dx, bool snaps)
	{
		Harness game = Open();
		Dictionary<string, string> pieces = Pieces();
		string printed = Drop(game, "SquarePart3", Slots(dx)["SquarePart3"]);
		Assert.Equal(snaps, printed.Contains("♪ Mode2-CreateShape: RightMatchSound"));
		Assert.Equal(!snaps, printed.Contains("♪ Mode2-CreateShape: WrongMatchSound"));
		Assert.DoesNotContain("NoSound", printed);
		Assert.Equal(snaps ? 3 : 4, Pieces().Count);
		if (!snaps)
			Assert.Equal(pieces, Pieces());
	}

	[Theory]
	[InlineData(13, 1, "SquarePart1", 7)]
	public void TheObjectIsOneOfTheShapesAndTheNextShapeFollowsInOrder(int shape, int objects, string nextPiece, int seed)
	{
		Harness game = Open(shape, seed);
		Assert.Contains("♪ ObjSound: ", Build(game));
		string sprite = Harness.Find(Shapes + "/" + Shape().name + "/Img-ShapeSample/Shape").GetComponent<Image>().sprite.name;
		Assert.InRange(int.Parse(sprite), 1, objects);
		game.Do(Harness.Next, "wait 6", Harness.Next, "wait 8");
		Assert.Equal(nextPiece, Pieces().Keys.First());
	}
}
