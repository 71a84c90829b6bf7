/*
 * Game-wide UI flow: the leaves transition that every mode button starts, and the reward screens
 * between levels. Each finished level counts once in LevelCompleteCount and earns one reward
 * screen, in turn good job, stickers, gift and stamp; asking again for the same count gives -1,
 * meaning "go on to the next level". The main screen resets both counts when it is left.
 */
using UnityEngine;

public class GameUIController : Singleton<GameUIController>
{
	public enum GameModes
	{
		Tracing,
		BuildShape,
		MatchShape,
		Painting,
		ColorPair,
		CollectColorObj
	}

	public enum LevelCompleteScreens
	{
		good_job,
		stickers,
		gift,
		stamp
	}

	/// <summary>
	/// The leaves that cover the canvas while one screen changes to another (kept above the
	/// screens, e.g. on a canvas of its own); an Animator on it closes and opens them when shown.
	/// </summary>
	public GameObject Leaves;
	public int LevelCompleteCount;
	/// <summary>
	/// The LevelCompleteCount whose reward screen was last given.
	/// </summary>
	public int lastCompleteScreen;

	public void ShowLeaves()
	{
		if (Leaves == null)
		{
			return;
		}
		CancelInvoke("HideLeaves");
		Leaves.SetActive(true);
		Invoke("HideLeaves", 2f);
	}

	void HideLeaves()
	{
		Leaves.SetActive(false);
	}

	/// <summary>
	/// Returns a LevelCompleteScreens value for a level finished since the last reward, else -1.
	/// </summary>
	public int GetLevelCompleteScreen(GameModes mode)
	{
		if (LevelCompleteCount <= lastCompleteScreen)
		{
			return -1;
		}
		lastCompleteScreen = LevelCompleteCount;
		return (LevelCompleteCount - 1) % 4;
	}
}
