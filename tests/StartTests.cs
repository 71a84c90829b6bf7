// Job 1: the start brings up the main screen with its sounds, parts and saved collections, as the settings allow.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks what a launch brings up and how the saved collections are kept or reset.
/// </summary>
public class StartTests
{
	[Fact]
	public void TheMainScreenComesUpWithItsSoundsPartsAndCollections()
	{
		Harness game = Harness.Start();
		// Output holds what the start printed. The 40-second wait lets the intro sounds and
		// animations play out before the tree is shown.
		string printed = game.Output + game.Do("wait 40", "show");
		Assert.Contains("♪ MainScreen: LogoSound", printed);
		Assert.Contains("♪ BgMusic: Bg1", printed);
		Assert.Contains("♪ MainScreenAnim: LionSayHiSound", printed);
		Assert.Contains("♪ MainScreenAnim: ToyPutSound", printed);
		foreach (string button in new[] { "TraceBtn", "MakeShapeBtn", "MatchShapeBtn", "FillColorBtn", "CreatePairBtn", "LearnColorBtn" })
		{
			// The six spaces of indentation match the buttons at their depth in the printed tree.
			Assert.Contains("      " + button + " [", printed);
		}
		for (int part = 1; part <= 5; part++)
		{
			Assert.Contains("HomePart" + part + " [", printed);
		}
		foreach (string file in new[] { "ToyCollection.xml", "StickerCollection.xml", "StampData.xml" })
		{
			// Starting writes the three collection files into the persistent folder.
			Assert.True(File.Exists(Path.Combine(game.Persistent, file)), file);
		}
	}

	[Theory]
	[InlineData(25, 0)]
	[InlineData(2, 1)]
	public void SavedCollectionsAreResetAfterADay(int hoursAgo, int toysLeft)
	{
		Harness game = Harness.Start(before: g =>
		{
			// Seeds a saved toy collection with one toy, and a last-opened time the given number
			// of hours ago.
			File.WriteAllText(Path.Combine(g.Persistent, "ToyCollection.xml"), "<ToyData><Toy>3</Toy></ToyData>");
			PlayerPrefs.SetString("LastOpenedDate", DateTime.Now.AddHours(-hoursAgo).ToString());
		});
		// At 25 hours the collection is reset to 0 toys. At 2 hours the one toy is kept.
		Assert.Equal(toysLeft, GameDataManager.Instance.xDocToys.Element("ToyData").Elements().Count());
	}
}
