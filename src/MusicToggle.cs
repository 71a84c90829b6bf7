/*
 * Keeps a music toggle in step with AudioManager. Start copies the current music state, and user
 * changes are forwarded with a 0.5s input lock. The status event and the toggle's listener are
 * added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MusicToggle : MonoBehaviour
{
	public Toggle toggleMusic;
	void OnEnable()
	{
		AudioManager.Instance.OnMusicStatusChangedEvent += OnMusicStatusChanged;
		toggleMusic.onValueChanged.AddListener(delegate (bool state) {
			if (InputController.canInput)
			{
				InputController.Instance.DisableInputForDelay(0.5f);
				AudioManager.Instance.ToggleMusicStatus(state);
			}
		});
	}
	void Start()
	{
		initMusicStatus();
	}

	void OnDisable()
	{
		AudioManager.Instance.OnMusicStatusChangedEvent -= OnMusicStatusChanged;
		toggleMusic.onValueChanged.RemoveAllListeners();
	}
	void initMusicStatus()
	{
		toggleMusic.isOn = (AudioManager.Instance.isMusicEnabled);
	}
	void OnMusicStatusChanged(bool isMusicEnabled)
	{
		
	}
}
