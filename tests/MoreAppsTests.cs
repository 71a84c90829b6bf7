// Jobs 7 and 8: the more-apps catalogue with its badges and app pages, why it's free, and sharing, played from the start.
using UnityEngine;
using Xunit;

public class MoreAppsTests
{
	/// <summary>
	/// A 1-second hold on this button does not open the catalogue (the first test checks that),
	/// while OpenCatalogue's 3.2-second hold does.
	/// </summary>
	const string MoreAppBtn = "Canvas/MainScreen/MoreAppsHolder/MoreAppBtn";
	/// <summary>
	/// Ends in a slash so OnlyPage can show the page container and read the one page under it.
	/// </summary>
	const string Pages = "Canvas/MoreAppsInstall/MaskContainer/";
	/// <summary>
	/// The game's own store link, expected at the end of every share text below.
	/// </summary>
	const string Link = "https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler";
	/// <summary>
	/// The text the Other button and the any-app fallback share, ending in a space that the link
	/// follows directly.
	/// </summary>
	const string GeneralText = "Free game for kids that teaches colors and shapes through fun learning games! Download now ";

	// Holds the more-apps button until the catalogue opens.
	internal static Harness OpenCatalogue(Harness game)
	{
		// Lets the start finish before the hold, or the button may not be there to press yet.
		game.Do("wait 4");
		game.Tap(MoreAppBtn, 3.2f);
		return game;
	}

	[Fact]
	public void HoldingTheMoreAppsButtonOpensTheCatalogueOnTheKidsTab()
	{
		Harness game = Harness.Start();
		game.Do("wait 4");
		game.Tap(MoreAppBtn, 1f);
		game.Do("wait 3");
		// A further 3-second wait still shows no catalogue, so the short hold did not just open it
		// late.
		Assert.False(Harness.Shown("Canvas/MoreApps"));

		OpenCatalogue(game);
		// The kids' tab is the one shown when the catalogue opens.
		Assert.True(Harness.Shown("Canvas/MoreApps/KidsGames"));
		Assert.False(Harness.Shown("Canvas/MoreApps/ParentGames"));
		game.Tap("Canvas/MoreApps/Btn-Close");
		Assert.False(Harness.Shown("Canvas/MoreApps"));
	}

	[Fact]
	public void TheKidsBadgeIsSeenOnceAndStaysSeenAfterARestart()
	{
		Harness game = OpenCatalogue(Harness.Start());
		// On a fresh launch the kids' tab still carries its unseen badge.
		Assert.True(Harness.Shown("Canvas/MoreApps/Tab-Kids/CountImg"));

		// After a restart the kids' badge is gone, so having seen it was saved. The main screen's
		// alert now reads 1, the one tab still unseen.
		game = OpenCatalogue(game.Restart());
		Assert.Contains("\"1\"", game.Do("show " + MoreAppBtn + "/AlertMoreApps"));
		Assert.False(Harness.Shown("Canvas/MoreApps/Tab-Kids/CountImg"));
		Assert.True(Harness.Shown("Canvas/MoreApps/Tab-Parent/CountImg"));
	}

	[Fact]
	public void TheParentTabClearsTheMainScreensAndSettingsAlertsForGood()
	{
		Harness game = SettingsTests.OpenSettings(Harness.Start());
		game.Tap(SettingsTests.Options + "btn_MoreApps");
		// The settings' more-apps badge is up until the parent tab is opened.
		Assert.True(Harness.Shown(SettingsTests.Options + "btn_MoreApps/CountImg"));
		game.Tap("Canvas/MoreApps/Tab-Parent");
		Assert.True(Harness.Shown("Canvas/MoreApps/ParentGames"));
		// Opening the parent tab clears both badges at once, in settings and on the main screen.
		Assert.False(Harness.Shown(SettingsTests.Options + "btn_MoreApps/CountImg"));
		Assert.False(Harness.Shown(MoreAppBtn + "/AlertMoreApps"));

		// After a restart the catalogue opens on the kids' tab again, and no badge or alert comes
		// back.
		game = OpenCatalogue(game.Restart());
		Assert.True(Harness.Shown("Canvas/MoreApps/KidsGames"));
		Assert.False(Harness.Shown(MoreAppBtn + "/AlertMoreApps"));
		Assert.False(Harness.Shown("Canvas/MoreApps/Tab-Parent/CountImg"));
	}

	[Theory]
	[InlineData(null, "AbcKids", "com.lannolin.abc_kids_toddler_tracing_phonics")]
	[InlineData("Tab-Parent", "GummyParadise", "com.lannolin.gummy.paradise.drag.match")]
	public void AnAppsPageDownloadsThatAppsStoreLink(string tab, string app, string package)
	{
		Harness game = OpenCatalogue(Harness.Start());
		OpenApp(game, tab, app);
		Assert.Equal(app, OnlyPage(game));
		// The trailing newline ends the printed line, so a package id that only starts with the
		// expected one would not pass.
		Assert.Contains("open https://play.google.com/store/apps/details?id=" + package + "\n", game.Tap("Canvas/MoreAppsInstall/Btn-Download"));
	}

	[Theory]
	[InlineData(null, "AbcKids,123Numbers,PuzzleKids,AbcSpelling,MathKids")]
	[InlineData("Tab-Parent", "GummyParadise,BalloonParadise,IcecreamParadise")]
	public void NextAndPreviousWalkTheListAndWrapRound(string tab, string list)
	{
		// The app names in the order the pages step through them.
		string[] apps = list.Split(',');
		Harness game = OpenCatalogue(Harness.Start());
		// The walk starts on the first app's page, so the loop below begins at the second.
		OpenApp(game, tab, apps[0]);
		foreach (string app in apps[1..])
		{
			game.Tap("Canvas/MoreAppsInstall/Btn-Next");
			Assert.Equal(app, OnlyPage(game));
		}
		// A Next from the last page wraps to the first. With five apps, four taps reach the last
		// page and the fifth returns to the first.
		game.Tap("Canvas/MoreAppsInstall/Btn-Next");
		Assert.Equal(apps[0], OnlyPage(game));
		// A Prev from the first page wraps to the last, which is apps[^1].
		game.Tap("Canvas/MoreAppsInstall/Btn-Prev");
		Assert.Equal(apps[^1], OnlyPage(game));
	}

	// Taps the tab if one is given (the kids' tab is open at first), then the app in that tab's list.
	static void OpenApp(Harness game, string tab, string app)
	{
		if (tab != null)
		{
			game.Tap("Canvas/MoreApps/" + tab);
		}
		// A null tab means the kids' list, which needs no tab tap because it is open at first.
		game.Tap("Canvas/MoreApps/" + (tab == null ? "KidsGames/" : "ParentGames/") + app);
	}

	/// <summary>
	/// Returns the name of the app page now shown, failing unless the container's print has exactly
	/// three non-empty lines.
	/// </summary>
	static string OnlyPage(Harness game)
	{
		string[] shown = game.Do("show " + Pages).Split('\n');
		Assert.Equal(3, System.Array.FindAll(shown, l => l.Length > 0).Length);
		// The second line of the print, without its indentation, starts with the page's name.
		return shown[1].Trim().Split(' ')[0];
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DownloadAndTheFeaturedInstallOpenTheStoreOnlyOnline(bool internet)
	{
		Harness game = OpenCatalogue(Harness.Start(internet: internet));
		game.Tap("Canvas/MoreApps/KidsGames/AbcKids");
		string opened = game.Tap("Canvas/MoreAppsInstall/Btn-Download");
		game.Tap("Canvas/MoreAppsInstall/Btn-Close");
		game.Tap("Canvas/MoreApps/Tab-Parent");
		// Both buttons' output is joined, so the offline case checks that neither one opened
		// anything.
		opened += game.Tap("Canvas/MoreApps/ParentGames/FruitBlast/BottomParent/InstallNow-Panel/Btn-InstallNow");
		if (internet)
		{
			Assert.Contains("open https://play.google.com/store/apps/details?id=com.lannolin.abc_kids_toddler_tracing_phonics\n", opened);
			Assert.Contains("open https://play.google.com/store/apps/details?id=com.lannolin.tap.blast.match3.puzzle\n", opened);
		}
		else
		{
			// Offline, neither button printed an `open ` line.
			Assert.DoesNotContain("open ", opened);
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WhyItsFreeOpensOverTheScreenAndClosingRestartsItsAnimation(bool overSettings)
	{
		// The why-it's-free screen is reached from two places, and each has its own button.
		Harness game = overSettings ? SettingsTests.OpenSettings(Harness.Start()) : OpenCatalogue(Harness.Start());
		string button = overSettings ? SettingsTests.Options + "btn_WhyItsFree" : "Canvas/MoreApps/btn_WhyItsFree";
		game.Tap(button);
		Assert.True(Harness.Shown("Canvas/WhyItsFree"));
		// The button stays in its Pressed trigger while the screen is over it.
		Assert.Contains("trigger=Pressed", game.Do("show " + button));
		game.Tap("Canvas/WhyItsFree/WhyFree-Contain/Btn-Close");
		Assert.False(Harness.Shown("Canvas/WhyItsFree"));
		// Closing the screen puts the button back to Normal, which restarts its animation.
		Assert.Contains("trigger=Normal", game.Do("show " + button));
	}

	[Fact]
	public void EachShareButtonSharesItsNetworksTextAndTheGamesLinkWithItsApp()
	{
		// With every network's package installed, each share targets that app instead of falling
		// back to any app.
		Harness game = SettingsTests.OpenSettings(Harness.Start(installed: new[] { "com.facebook.katana", "com.whatsapp", "com.twitter.android", "com.google.android.gm" }));
		string share = SettingsTests.Options + "btn_Share/Btn-";
		// The doubled backslash makes the expected text hold a literal backslash-n, as the share
		// prints it. Only the final "\n" is a real line end.
		Assert.Contains("package=com.facebook.katana extras: android.intent.extra.TEXT=Free game for kids that teaches colors and shapes through fun learning games! Download now. \\n" + Link + "\n", game.Tap(share + "Facebook"));
		Assert.Contains("package=com.whatsapp extras: android.intent.extra.TEXT=Help your child learn to match colors and shapes in this amazing educational game. A fun and free challenge for preschoolers and kindergarteners! " + Link + "\n", game.Tap(share + "Whatsapp"));
		Assert.Contains("package=com.twitter.android extras: android.intent.extra.TEXT=Free game for kids that teaches #colors and #shapes through fun learning games! Download now.\\n " + Link + "\n", game.Tap(share + "Twitter"));
		// The mail share also carries a subject. Only the start of its text is checked.
		Assert.Contains("package=com.google.android.gm extras: android.intent.extra.SUBJECT=Free educational game for kids - thought you would like it!; android.intent.extra.TEXT=Free game for kids", game.Tap(share + "Gmail"));
		// Other always sends to any app (package=*) with the general text.
		Assert.Contains("android: android.intent.action.SEND type=text/plain package=* extras: android.intent.extra.TEXT=" + GeneralText + Link + "\n", game.Tap(share + "Other"));
	}

	/// <summary>
	/// Rows 1-4: online with the app missing, the share goes to any app. Rows 5-9: offline, nothing
	/// is shared. The last row: offline, only an installed Whatsapp still shares, and it uses its
	/// own text.
	/// </summary>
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
		// A null package installs nothing.
		Harness game = OpenCatalogue(Harness.Start(internet: internet, installed: installed == null ? new string[0] : new[] { installed }));
		// Here the share buttons are reached through the catalogue's why-it's-free screen, not
		// through settings.
		game.Tap("Canvas/MoreApps/btn_WhyItsFree");
		string shared = game.Tap("Canvas/WhyItsFree/WhyFree-Contain/Share/Btn-" + network);
		if (package == null)
		{
			// A null package means no send intent was printed at all.
			Assert.DoesNotContain("android:", shared);
		}
		else
		{
			Assert.Contains("android: android.intent.action.SEND type=text/plain package=" + package + " extras: android.intent.extra.TEXT="
				+ (package == "*" ? GeneralText : "Help your child") , shared);
		}
	}
}
