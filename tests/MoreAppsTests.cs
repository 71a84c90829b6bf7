// Jobs 7 and 8: the more-apps catalogue with its badges and app pages, why it's free, and sharing, played from the start.
using UnityEngine;
using Xunit;

public class MoreAppsTests
{
	const string MoreAppBtn = "Canvas/MainScreen/MoreAppsHolder/MoreAppBtn";
	const string Pages = "Canvas/MoreAppsInstall/MaskContainer/";
	const string Link = "https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler";
	const string GeneralText = "Free game for kids that teaches colors and shapes through fun learning games! Download now ";

	static bool Shown(string path) => Harness.Find(path) != null && Harness.Find(path).activeInHierarchy;

	// Holds the more-apps button until the catalogue opens, then waits out the main screen's 2 s guard against a second
	// opening (ConstantData.MoreAPPLoaded, a static that would outlive the game into the next test).
	internal static Harness OpenCatalogue(Harness game)
	{
		game.Do("wait 4");
		SettingsTests.Tap(game, MoreAppBtn, 3.2f);
		game.Do("wait 2");
		return game;
	}

	[Fact]
	public void HoldingTheMoreAppsButtonOpensTheCatalogueOnTheKidsTab()
	{
		Harness game = Harness.Start();
		game.Do("wait 4");
		SettingsTests.Tap(game, MoreAppBtn, 1f);
		game.Do("wait 3");
		Assert.False(Shown("Canvas/MoreApps"));

		OpenCatalogue(game);
		Assert.True(Shown("Canvas/MoreApps/KidsGames"));
		Assert.False(Shown("Canvas/MoreApps/ParentGames"));
		SettingsTests.Tap(game, "Canvas/MoreApps/Btn-Close");
		Assert.False(Shown("Canvas/MoreApps"));
	}

	[Fact]
	public void TheKidsBadgeIsSeenOnceAndStaysSeenAfterARestart()
	{
		Harness game = OpenCatalogue(Harness.Start());
		Assert.True(Shown("Canvas/MoreApps/Tab-Kids/CountImg"));

		game = OpenCatalogue(game.Restart());
		Assert.Contains("\"1\"", game.Do("show " + MoreAppBtn + "/AlertMoreApps"));
		Assert.False(Shown("Canvas/MoreApps/Tab-Kids/CountImg"));
		Assert.True(Shown("Canvas/MoreApps/Tab-Parent/CountImg"));
	}

	[Fact]
	public void TheParentTabClearsTheMainScreensAndSettingsAlertsForGood()
	{
		Harness game = SettingsTests.OpenSettings(Harness.Start());
		SettingsTests.Tap(game, SettingsTests.Options + "btn_MoreApps");
		Assert.True(Shown(SettingsTests.Options + "btn_MoreApps/CountImg"));
		SettingsTests.Tap(game, "Canvas/MoreApps/Tab-Parent");
		Assert.True(Shown("Canvas/MoreApps/ParentGames"));
		Assert.False(Shown(SettingsTests.Options + "btn_MoreApps/CountImg"));
		Assert.False(Shown(MoreAppBtn + "/AlertMoreApps"));

		game = OpenCatalogue(game.Restart());
		Assert.True(Shown("Canvas/MoreApps/KidsGames"));
		Assert.False(Shown(MoreAppBtn + "/AlertMoreApps"));
		Assert.False(Shown("Canvas/MoreApps/Tab-Parent/CountImg"));
	}

	[Theory]
	[InlineData(null, "AbcKids", "com.lannolin.abc_kids_toddler_tracing_phonics")]
	[InlineData(null, "123Numbers", "com.lannolin.numbers123.toddler.counting.tracing")]
	[InlineData(null, "PuzzleKids", "com.lannolin.jigsaw.puzzles.kids")]
	[InlineData(null, "AbcSpelling", "com.lannolin.abc.spelling.toddler.spell.phonics")]
	[InlineData(null, "MathKids", "com.lannolin.math.kids.counting")]
	[InlineData("Tab-Parent", "GummyParadise", "com.lannolin.gummy.paradise.drag.match")]
	[InlineData("Tab-Parent", "BalloonParadise", "com.lannolin.match3_balloon_puzzle_game")]
	[InlineData("Tab-Parent", "IcecreamParadise", "com.lannolin.ice.cream.paradise.match3")]
	public void AnAppsPageDownloadsThatAppsStoreLink(string tab, string app, string package)
	{
		Harness game = OpenCatalogue(Harness.Start());
		if (tab != null)
		{
			SettingsTests.Tap(game, "Canvas/MoreApps/" + tab);
		}
		SettingsTests.Tap(game, "Canvas/MoreApps/" + (tab == null ? "KidsGames/" : "ParentGames/") + app);
		Assert.Equal(app, OnlyPage(game));
		Assert.Contains("open https://play.google.com/store/apps/details?id=" + package + "\n", SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Download"));
	}

	[Theory]
	[InlineData(null, "AbcKids,123Numbers,PuzzleKids,AbcSpelling,MathKids")]
	[InlineData("Tab-Parent", "GummyParadise,BalloonParadise,IcecreamParadise")]
	public void NextAndPreviousWalkTheListAndWrapRound(string tab, string list)
	{
		string[] apps = list.Split(',');
		Harness game = OpenCatalogue(Harness.Start());
		if (tab != null)
		{
			SettingsTests.Tap(game, "Canvas/MoreApps/" + tab);
		}
		SettingsTests.Tap(game, "Canvas/MoreApps/" + (tab == null ? "KidsGames/" : "ParentGames/") + apps[0]);
		foreach (string app in apps[1..])
		{
			SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Next");
			Assert.Equal(app, OnlyPage(game));
		}
		SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Next");
		Assert.Equal(apps[0], OnlyPage(game));
		SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Prev");
		Assert.Equal(apps[^1], OnlyPage(game));
	}

	static string OnlyPage(Harness game)
	{
		string[] shown = game.Do("show " + Pages).Split('\n');
		Assert.Equal(3, System.Array.FindAll(shown, l => l.Length > 0).Length);
		return shown[1].Trim().Split(' ')[0];
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DownloadAndTheFeaturedInstallOpenTheStoreOnlyOnline(bool internet)
	{
		Harness game = OpenCatalogue(Harness.Start(internet: internet));
		SettingsTests.Tap(game, "Canvas/MoreApps/KidsGames/AbcKids");
		string opened = SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Download");
		SettingsTests.Tap(game, "Canvas/MoreAppsInstall/Btn-Close");
		SettingsTests.Tap(game, "Canvas/MoreApps/Tab-Parent");
		opened += SettingsTests.Tap(game, "Canvas/MoreApps/ParentGames/FruitBlast/BottomParent/InstallNow-Panel/Btn-InstallNow");
		if (internet)
		{
			Assert.Contains("open https://play.google.com/store/apps/details?id=com.lannolin.abc_kids_toddler_tracing_phonics\n", opened);
			Assert.Contains("open https://play.google.com/store/apps/details?id=com.lannolin.tap.blast.match3.puzzle\n", opened);
		}
		else
		{
			Assert.DoesNotContain("open ", opened);
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WhyItsFreeOpensOverTheScreenAndClosingRestartsItsAnimation(bool overSettings)
	{
		Harness game = overSettings ? SettingsTests.OpenSettings(Harness.Start()) : OpenCatalogue(Harness.Start());
		string button = overSettings ? SettingsTests.Options + "btn_WhyItsFree" : "Canvas/MoreApps/btn_WhyItsFree";
		SettingsTests.Tap(game, button);
		Assert.True(Shown("Canvas/WhyItsFree"));
		Assert.Contains("trigger=Pressed", game.Do("show " + button));
		SettingsTests.Tap(game, "Canvas/WhyItsFree/WhyFree-Contain/Btn-Close");
		Assert.False(Shown("Canvas/WhyItsFree"));
		Assert.Contains("trigger=Normal", game.Do("show " + button));
	}

	[Fact]
	public void EachShareButtonSharesItsNetworksTextAndTheGamesLinkWithItsApp()
	{
		Harness game = SettingsTests.OpenSettings(Harness.Start(installed: new[] { "com.facebook.katana", "com.whatsapp", "com.twitter.android", "com.google.android.gm" }));
		string share = SettingsTests.Options + "btn_Share/Btn-";
		Assert.Contains("package=com.facebook.katana extras: android.intent.extra.TEXT=Free game for kids that teaches colors and shapes through fun learning games! Download now. \\n" + Link + "\n", SettingsTests.Tap(game, share + "Facebook"));
		Assert.Contains("package=com.whatsapp extras: android.intent.extra.TEXT=Help your child learn to match colors and shapes in this amazing educational game. A fun and free challenge for preschoolers and kindergarteners! " + Link + "\n", SettingsTests.Tap(game, share + "Whatsapp"));
		Assert.Contains("package=com.twitter.android extras: android.intent.extra.TEXT=Free game for kids that teaches #colors and #shapes through fun learning games! Download now.\\n " + Link + "\n", SettingsTests.Tap(game, share + "Twitter"));
		Assert.Contains("package=com.google.android.gm extras: android.intent.extra.SUBJECT=Free educational game for kids - thought you would like it!; android.intent.extra.TEXT=Free game for kids", SettingsTests.Tap(game, share + "Gmail"));
		Assert.Contains("android: android.intent.action.SEND type=text/plain package=* extras: android.intent.extra.TEXT=" + GeneralText + Link + "\n", SettingsTests.Tap(game, share + "Other"));
	}

	[Theory]
	[InlineData("Facebook", null, true, "*")]
	[InlineData("Whatsapp", null, true, "*")]
	[InlineData("Twitter", null, true, "*")]
	[InlineData("Gmail", null, true, "*")]
	[InlineData("Facebook", "com.facebook.katana", false, null)]
	[InlineData("Twitter", "com.twitter.android", false, null)]
	[InlineData("Gmail", "com.google.android.gm", false, null)]
	[InlineData("Other", null, false, null)]
	[InlineData("Whatsapp", null, false, null)]
	[InlineData("Whatsapp", "com.whatsapp", false, "com.whatsapp")]
	public void WithoutItsAppAShareGoesToAnyAppAndOfflineOnlyAnInstalledWhatsappShares(string network, string installed, bool internet, string package)
	{
		Harness game = OpenCatalogue(Harness.Start(internet: internet, installed: installed == null ? new string[0] : new[] { installed }));
		SettingsTests.Tap(game, "Canvas/MoreApps/btn_WhyItsFree");
		string shared = SettingsTests.Tap(game, "Canvas/WhyItsFree/WhyFree-Contain/Share/Btn-" + network);
		if (package == null)
		{
			Assert.DoesNotContain("android:", shared);
		}
		else
		{
			Assert.Contains("android: android.intent.action.SEND type=text/plain package=" + package + " extras: android.intent.extra.TEXT="
				+ (package == "*" ? GeneralText : "Help your child") , shared);
		}
	}
}
