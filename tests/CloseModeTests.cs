// Job 17 (close a mode) through match the shape's close bar: sliding the handle to its end leaves the mode for the main
// screen and its music; a short slide springs back.
using Xunit;

public class CloseModeTests
{
	const string Slider = MatchShapeTests.Screen + "/GamePlayClose/Slider";

	[Fact]
	public void SlidingTheHandleToItsEndBringsBackTheMainScreenAndItsMusic()
	{
		Harness game = MatchShapeTests.Open();
		string printed = game.Do("drag 100 990 250 990 360 990", "wait 2");
		Assert.Contains("♪ BgMusic: Bg1", printed);
		Assert.Null(Harness.Find(MatchShapeTests.Screen));
		Assert.True(Harness.Shown("Canvas/MainScreen"));
	}

	[Fact]
	public void AShortSlideSpringsBackAndTheModeStays()
	{
		Harness game = MatchShapeTests.Open();
		string printed = game.Do("drag 100 990 200 990", "wait 2");
		Assert.DoesNotContain("♪ BgMusic: Bg1", printed);
		Assert.Contains("Handle [45,935,", game.Do("show " + Slider));
		Assert.False(Harness.Find("Canvas/MainScreen").activeInHierarchy);
	}
}
