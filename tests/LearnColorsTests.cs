// Job 15 (learn colours) driven through the start's commands: window 1 asks to touch the three items of one colour,
// window 2 to drag them into the basket; then the rules of both windows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class LearnColorsTests
{
	const string Screen = "Canvas/Mode6-SelectColorObj";
	const string Board = Screen + "/MainPanel/MainBoard";
	const string Title = Board + "/Top-Board/BackGround/Img-Page/Img-Title/Text-Title";

	// A fresh launch with the learn-colours button tapped, waited until window 1's items are in and input is free.
	static Harness Open()
	{
		Harness game = Harness.Start();
		game.Do("wait 6", "tap 1320 270", "wait 6");
		return game;
	}

	// The items still on a board ("FirstBoard" or "SecondBoard"): screen centre and colour code (the sprite is
	// "<object>_<colour>_U").
	static List<(string at, string colour)> Items(string board) => Enumerable.Range(1, 4)
		.Select(i => Board + "/" + board + "/Obj-" + i + "/Img-Obj")
		.Where(Harness.Shown)
		.Select(p => (Harness.Centre(Harness.Find(p).transform), Harness.Find(p).GetComponent<Image>().sprite.name.Split('_')[1])).ToList();

	static string Asked(string board) => Items(board).GroupBy(i => i.colour).OrderByDescending(g => g.Count()).First().Key;

	// A tap, then a pause: after a right one the rabbit may bring its board in, which holds input for a moment.
	static string Touch(Harness game, string at) => game.Do("tap " + at, "wait 2");

	// A drag from the item into the basket, lifted at once.
	static string Collect(Harness game, string from)
	{
		string basket = Harness.Centre(Harness.Find(Board + "/Basket").transform);
		return game.Do("drag " + from + " " + basket, "wait 2");
	}

	static string PlayWindow1(Harness game)
	{
		string colour = Asked("FirstBoard");
		return string.Concat(Items("FirstBoard").Where(i => i.colour == colour).Select(i => Touch(game, i.at))) + game.Do("wait 8");
	}

	[Fact]
	public void TouchingTheColourThenCollectingItEndsBothWindowsAndNextGoesOn()
	{
		Harness game = Open();
		string colour = Asked("FirstBoard");
		string name = ConstantData.Instance.ColorIs(int.Parse(colour)).ToUpper();
		Assert.Equal("TOUCH " + name + " COLOR", Harness.Find(Title).GetComponent<Text>().text);
		Assert.Equal(4, Items("FirstBoard").Count);
		Assert.Equal(3, Items("FirstBoard").Count(i => i.colour == colour));

		string printed = PlayWindow1(game);
		Assert.Equal(3, printed.Split("♪ Mode6-SelectColorObj: RightMatchSound").Length - 1);
		Assert.Equal(3, game.Do("show " + Board + "/FirstBoard").Split("toy_select [").Length - 1);
		Assert.Contains("♪ Mode6-SelectColorObj: BoardParticleSound", printed);
		Assert.Contains("NextButton [1610,155,", game.Do("show " + Screen + "/GamePlayClose"));

		Assert.Contains("\"Good job!\"", game.Do(Harness.Next, "wait 6", "show " + Screen));
		game.Do(Harness.Next, "wait 7");
		Assert.Equal("COLLECT " + name + " ITEMS", Harness.Find(Title).GetComponent<Text>().text);
		Assert.Equal(3, Items("SecondBoard").Count(i => i.colour == colour));
		printed = string.Concat(Items("SecondBoard").Where(i => i.colour == colour).ToList().Select(i => Collect(game, i.at)));
		Assert.Contains("♪ Mode6-SelectColorObj: Basket3", printed);
		Assert.Equal(3, Harness.Find(Board + "/Basket/ColorObjParent").transform.childCount);

		printed = game.Do("wait 12", Harness.Next, "wait 6", "show " + Screen);
		Assert.Contains("♪ LearnColorSounds: ColorSound", printed);
		Assert.Contains("CollectSticker [", printed);
		game.Do("wait 4", Harness.Next, "wait 8");
		Assert.StartsWith("TOUCH ", Harness.Find(Title).GetComponent<Text>().text);
		Assert.Equal(4, Items("FirstBoard").Count);
	}

	[Fact]
	public void TheOddItemIsWrongAndOnlyTheThirdRightTouchEndsWindowOne()
	{
		Harness game = Open();
		string colour = Asked("FirstBoard");
		var right = Items("FirstBoard").Where(i => i.colour == colour).ToList();
		string printed = Touch(game, Items("FirstBoard").Single(i => i.colour != colour).at);
		Assert.Contains("♪ GamePlay-Lion: NoSound", printed);
		Assert.Contains("trigger=WrongMatch", game.Do("show " + Board + "/FirstBoard"));

		printed = Touch(game, right[0].at) + Touch(game, right[1].at) + game.Do("wait 6");
		Assert.DoesNotContain("BoardParticleSound", printed);
		Assert.Contains("NextButton [1610,-180,", game.Do("show " + Screen + "/GamePlayClose"));
		Assert.Contains("BoardParticleSound", Touch(game, right[2].at) + game.Do("wait 6"));
	}

	[Theory]
	[InlineData(true, "♪ GamePlay-Lion: NoSound")]
	[InlineData(false, "♪ Mode6-SelectColorObj: WrongMatchSound")]
	public void InWindowTwoTheOddItemInTheBasketOrARightOneDroppedElsewhereGoesBack(bool oddIntoBasket, string heard)
	{
		Harness game = Open();
		PlayWindow1(game);
		game.Do(Harness.Next, "wait 6", Harness.Next, "wait 7");
		string colour = Asked("SecondBoard");
		var items = Items("SecondBoard");
		var item = items.First(i => (i.colour != colour) == oddIntoBasket);
		string printed = oddIntoBasket ? Collect(game, item.at) : game.Do("drag " + item.at + " 400 410", "wait 2");
		Assert.Contains(heard, printed);
		Assert.DoesNotContain("Basket1", printed);
		Assert.Equal(0, Harness.Find(Board + "/Basket/ColorObjParent").transform.childCount);
		Assert.Equal(items, Items("SecondBoard"));
	}
}
