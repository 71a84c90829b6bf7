/*
 * Relays a VideoPlayer's end-of-playback signal to a static event that any listener can subscribe
 * to.
 */
using UnityEngine;
using UnityEngine.Video;

[RequireComponent(typeof(VideoPlayer))]
public class VideoPlayController : MonoBehaviour
{
	public VideoPlayer player;

	/// <summary>
	/// Static, so every controller raises this one event, and the argument tells listeners which
	/// player finished.
	/// </summary>
	public static event System.Action<VideoPlayer> OnVideoPlayCompleted;
	private void Awake()
	{
		if (player == null)
		{
			player = GetComponent<VideoPlayer>();
		}
	}
	private void Start()
	{
		player.loopPointReached += Player_loopPointReached;
	}

    private void Player_loopPointReached(VideoPlayer source)
    {
        OnVideoPlayCompleted?.Invoke(source);
    }

}
