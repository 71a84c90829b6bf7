/*
 * Runs a carousel of other games inside the more-apps screen. ScreenToVisible picks one of two
 * fixed name lists by ConstantData.IsMoreAppKids and shows the named child of MaskContainer, and
 * OnNextFun and OnPrevFun slide panels 1080 units sideways with wrap-around. CurrentActiveGame
 * tracks the centered panel, and DownloadNowButton opens its link from ConstantData after 0.5 s
 * when input is allowed and the internet check passes. Disabling the component restarts the
 * MoreApps animation.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class MoreAppsInstall : Singleton<MoreAppsInstall> {
	public GameObject MaskContainer;
	/// <summary>
	/// Entries must equal child names under MaskContainer, because every transition looks panels up
	/// with Find.
	/// </summary>
	List<string> ListOfGame = new List<string>();
	int IndexOfGame;
	string CurrentActiveGame = string.Empty;
	/// <summary>
	/// Always the list count minus one: 4 for the five kids games, 2 for the three others.
	/// </summary>
	int LastGameIndex;
	string NumberAndTracingURL = "https://play.google.com/store/apps/details?id=com.lannolin.numbers123.toddler.counting.tracing";
	string SpellKidsURL = "https://play.google.com/store/apps/details?id=com.lannolin.abc.spelling.toddler.spell.phonics";
	string AbcKidsURL = "https://play.google.com/store/apps/details?id=com.lannolin.abc_kids_toddler_tracing_phonics";
	string MathKidsURL = "https://play.google.com/store/apps/details?id=com.lannolin.math.kids.counting";
	string PuzzleKidsURL = "https://play.google.com/store/apps/details?id=com.lannolin.jigsaw.puzzles.kids";

	void OnDisable()
	{
		MoreApps.instance.animStart();

	}
	/// <summary>
	/// Must run before next or prev, which depend on the list and index set here; a name missing
	/// from the list makes IndexOf return -1.
	/// </summary>
	public void ScreenToVisible(string GameName)
	{
		if(ConstantData.IsMoreAppKids)
		{
			ListOfGame.Clear();
			ListOfGame.Add("AbcKids");
			ListOfGame.Add("123Numbers");
			ListOfGame.Add("PuzzleKids");
			ListOfGame.Add("AbcSpelling");
			ListOfGame.Add("MathKids");
			LastGameIndex = 4;
		}
		else if(!ConstantData.IsMoreAppKids)
		{
			ListOfGame.Clear();
			ListOfGame.Add("GummyParadise");
			ListOfGame.Add("BalloonParadise");
			ListOfGame.Add("IcecreamParadise");
			LastGameIndex = 2;
		}
		CurrentActiveGame = GameName;
		MaskContainer.transform.Find(GameName).gameObject.SetActive(true);
		// Centers the panel horizontally and keeps its current y.
		MaskContainer.transform.Find(GameName).GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0,MaskContainer.transform.Find(GameName).GetComponent<RectTransform>().anchoredPosition3D.y);
		IndexOfGame = ListOfGame.IndexOf(GameName);
	}
	


	public void OnNextFun()
	{
		if(InputController.canInput)
		{
			AudioManager.Instance.PlayButtonClickSound();
			InputController.Instance.DisableInputForDelay(0.65f);
			// Wraps past the end; for example, with five kids games, next from index 4 goes to 0.
			IndexOfGame ++;
			if(IndexOfGame > LastGameIndex)
			{
				IndexOfGame = 0;
			}
			
			CurrentActiveGame = ListOfGame[IndexOfGame];
			
			GameObject GameToDisplay =  MaskContainer.transform.Find(ListOfGame[IndexOfGame]).gameObject;
			// The incoming panel starts at x 1080 and slides to 0 over 0.5 s while the outgoing
			// one slides to -1080 and is then deactivated.
			GameToDisplay.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(1080,0);
			GameToDisplay.SetActive(true);
			GameToDisplay.transform.DOLocalMoveX(0,0.5f);
			
			// After wrapping to 0 the outgoing panel is the last entry, since there is no index
			// -1.
			if(IndexOfGame == 0 && MaskContainer.transform.Find(ListOfGame[LastGameIndex]).gameObject.activeSelf)
			{
				MaskContainer.transform.Find(ListOfGame[LastGameIndex]).DOLocalMoveX(-1080,0.5f).OnComplete(()=>
				{
					MaskContainer.transform.Find(ListOfGame[LastGameIndex]).gameObject.SetActive(false);
				});
			}
			else
			{
				MaskContainer.transform.Find(ListOfGame[IndexOfGame-1]).DOLocalMoveX(-1080,0.5f).OnComplete(()=>
				{
					MaskContainer.transform.Find(ListOfGame[IndexOfGame-1]).gameObject.SetActive(false);
				});
			}
		}
		
	}
	
	public void OnPrevFun()
	{
		if(InputController.canInput)
		{
			AudioManager.Instance.PlayButtonClickSound();
			InputController.Instance.DisableInputForDelay(0.65f);
			IndexOfGame --;
			if(IndexOfGame < 0)
			{
				IndexOfGame = LastGameIndex;
			}
			
			CurrentActiveGame = ListOfGame[IndexOfGame];

			GameObject GameToDisplay =  MaskContainer.transform.Find(ListOfGame[IndexOfGame]).gameObject;
			// Mirror of OnNextFun: the incoming panel enters from -1080 and the outgoing one
			// leaves to 1080.
			GameToDisplay.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(-1080,0);
			GameToDisplay.SetActive(true);
			GameToDisplay.transform.DOLocalMoveX(0,0.5f);
			// After wrapping to the last index the outgoing panel is entry 0.
			if(IndexOfGame == LastGameIndex && MaskContainer.transform.Find(ListOfGame[0]).gameObject.activeSelf)
			{
				MaskContainer.transform.Find(ListOfGame[0]).DOLocalMoveX(1080,0.5f).OnComplete(()=>
				{
					MaskContainer.transform.Find(ListOfGame[0]).gameObject.SetActive(false);
				});
			}
			else
			{
				MaskContainer.transform.Find(ListOfGame[IndexOfGame+1]).DOLocalMoveX(1080,0.5f).OnComplete(()=>
				{
					MaskContainer.transform.Find(ListOfGame[IndexOfGame+1]).gameObject.SetActive(false);
				});
			}
		}
	}
	
	public void DownloadNowButton()
	{
		// The click sound plays even when input is blocked or the internet check fails.
		AudioManager.Instance.PlayButtonClickSound();
		if(InputController.canInput && StackManager.Instance.isInternetAvailable())
		{
			InputController.Instance.DisableInputForDelay(0.7f);
			Invoke("InstallNow",0.5f);
		}
	}
	
	void InstallNow()
	{	
		
		// Each carousel name maps to one ConstantData link; a name that matches none opens
		// nothing.
		if(CurrentActiveGame == "123Numbers")
		{
			Application.OpenURL(ConstantData.KIDS123NumbersURL);
		}
		else if(CurrentActiveGame == "AbcSpelling")
		{
			Application.OpenURL(ConstantData.SPELLKIDSURL);
		}
		else if(CurrentActiveGame == "MathKids")
		{
			Application.OpenURL(ConstantData.MATHKIDSURL);
		}
		else if(CurrentActiveGame == "PuzzleKids")
		{
			Application.OpenURL(ConstantData.PUZZLEKIDSURL);
		}
		else if(CurrentActiveGame == "AbcKids")
		{
			Application.OpenURL(ConstantData.ABCKIDSURL);
		}
		
		else if(CurrentActiveGame == "GummyParadise")
		{
			Application.OpenURL(ConstantData.GUMMYPARADISEURL);
		}
		else if(CurrentActiveGame == "BalloonParadise")
		{
			Application.OpenURL(ConstantData.BALLOONPARADISEURL);
		}
		else if(CurrentActiveGame == "IcecreamParadise")
		{
			Application.OpenURL(ConstantData.ICECREANPARADISEURL);
		}
		
	}


	public void OnCloseButtonPressed()
	{
		if(InputController.canInput)
		{
			// Closing goes through the stack's back handling, which pops this screen.
			StackManager.Instance.OnBackButtonPressed(false);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
}
