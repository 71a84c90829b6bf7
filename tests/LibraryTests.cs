// Jobs 19 and 20: the screen's shape scales the main screen, and the library calls (DataEncryptor, VideoPlayController).
using System;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// The scale test sets the screen size at launch and then changes Host.ScreenWidth mid-run. The
/// other two tests call DataEncryptor directly and end a VideoPlayController's player by hand.
/// </summary>
public class LibraryTests
{
	static Vector3 MainScreenScale() => Harness.Find("Canvas/MainScreen/MainScreenAnim").transform.localScale;

	[Fact]
	public void ATallScreenScalesByItsAspectAndAResizeRescales()
	{
		Harness game = Harness.Start(width: 2400, height: 1080);
		game.Do("wait 12");
		Transform smoke = Harness.Find("Canvas/MainScreen/MainScreenAnim/House/HomePart1/house_smoke").transform;
		// A 2400x1080 screen has an aspect of 2.222, and 2.222 / 1.6 gives a scale of about 1.389,
		// both on the main screen and on the smoke's child.
		Assert.Equal(2400f / 1080f / 1.6f, MainScreenScale().x, 3);
		Assert.Equal(2400f / 1080f / 1.6f, smoke.GetChild(0).localScale.x, 3);
		Host.ScreenWidth = 1440;
		game.Do("wait 0.1");
		// At 1440x1080 (an aspect of 1.333), both scales are back to one after a single short
		// wait.
		Assert.Equal(Vector3.one, MainScreenScale());
		Assert.Equal(Vector3.one, smoke.GetChild(0).localScale);
	}

	[Fact]
	public void BothEncryptionsRoundTripAndPlainTextDecryptsToItself()
	{
		string text = "<ToyData><Toy>7</Toy></ToyData>";
		Assert.NotEqual(text, DataEncryptor.Encrypt(text));
		Assert.Equal(text, DataEncryptor.Decrypt(DataEncryptor.Encrypt(text)));
		Assert.Equal(text, DataEncryptor.DecryptBase64(DataEncryptor.EncryptBase64(text)));
		Assert.Equal(text, DataEncryptor.Decrypt(text));
	}

	[Fact]
	public void AFinishedVideoIsReported()
	{
		Harness.Start();
		VideoPlayer player = new GameObject("Video").AddComponent<VideoPlayController>().GetComponent<VideoPlayer>();
		VideoPlayer finished = null;
		Action<VideoPlayer> listener = p => finished = p;
		VideoPlayController.OnVideoPlayCompleted += listener;
		Host.Step();
		player.FinishForHost();
		// The event is static, so the listener is taken off before the assert to keep it out of
		// later tests.
		VideoPlayController.OnVideoPlayCompleted -= listener;
		Assert.Same(player, finished);
	}
}
