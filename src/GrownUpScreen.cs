/*
 * Grown-ups gate that, each time it is enabled, clears the entry and shows four random digits
 * spelled as words for the user to key in order. Each key appends the digit to the display and its
 * word to PasswordToMatch, which is compared with the reference 0.4s later. On a match this screen
 * is popped and SettingScreen is spawned. Delete removes the last word using the lengths kept in
 * LastWordLength.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrownUpScreen : MonoBehaviour
{

	public Text RandomPassword;
	private string RandomTextReference;

	public Text DisplayPassword;
	private string PasswordToMatch; 
	int EnteredDigitCount;
	public Button btn_DeleteEnterDigit;
	string[] numbers = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
	int[] LastWordLength = new int[4];
	int CountWord; 
	public bool isPasswordMatch;
	void OnEnable()
	{
		btn_DeleteEnterDigit.gameObject.SetActive(false);
		EnteredDigitCount = 0;
		CountWord = 0;
		DisplayPassword.text = string.Empty;
		PasswordToMatch = string.Empty;
		GenerateRandomPassword();
	}
	// Generate random password
	void GenerateRandomPassword()
	{
		// Random.Range with ints excludes the upper bound, giving 0 to 9, which is always a valid
		// index into numbers.
		int digit1 = UnityEngine.Random.Range(0, 10);
		int digit2 = UnityEngine.Random.Range(0, 10);
		int digit3 = UnityEngine.Random.Range(0, 10);
		int digit4 = UnityEngine.Random.Range(0, 10);
		// For digits 3, 0, 7, 7 the reference is "ThreeZeroSevenSeven" and the label reads "Three,
		// Zero, Seven, Seven".
		RandomTextReference = numbers[digit1] + (numbers[digit2]) + numbers[digit3] + numbers[digit4];
        RandomPassword.text = (numbers[digit1] + ", " + (numbers[digit2]) + ", " + numbers[digit3] + ", " + numbers[digit4]);
	}
	public void OnBtnNumPadPress(int digit)
	{
		if (InputController.canInput)
		{
			// EnteredDigitCount is raised only in ConcatString, so this must run first for the same
			// key. With three digits entered, both calls still see 3 and accept the fourth.
			if (EnteredDigitCount < 4)
			{
				AudioManager.Instance.PlayButtonClickSound();
				DisplayPassword.text = DisplayPassword.text + digit;
			}						
		}
	}

	void OnDisable()
	{
	}


	public void ConcatString(string StringToConcat)
	{
		if (InputController.canInput)
		{
			if (EnteredDigitCount < 4)
			{
				EnteredDigitCount++;
				if (EnteredDigitCount == 1)
				{
					btn_DeleteEnterDigit.gameObject.SetActive(true);
				}
				// Keeps each word's length so delete can cut exactly that word. For example,
				// "ThreeZero" loses 4 characters and becomes "Three".
				LastWordLength[CountWord++] = StringToConcat.Length;
				PasswordToMatch = PasswordToMatch + StringToConcat;										
			}
			// Scheduled on every press, even when four digits are already in. A mismatch does
			// nothing, so a wrong digit must be deleted before retrying.
			Invoke("OnCheckPasswordMatch", 0.4f);
		}
	}
	void OnCheckPasswordMatch()
	{
		if (RandomTextReference == PasswordToMatch)
		{
			isPasswordMatch = true;			
			StackManager.Instance.OnBackButtonPressed(true);
			StackManager.Instance.SpawnUIScreen("SettingScreen", false, true);
		}
	}
	public void OnbtnDeleteEnterDigit()
	{
		if (InputController.canInput)
		{
			AudioManager.Instance.PlayButtonClickSound();
			if (EnteredDigitCount > 0)
			{
				PasswordToMatch = PasswordToMatch.Substring(0, PasswordToMatch.Length - LastWordLength[--CountWord]);
				DisplayPassword.text = DisplayPassword.text.Substring(0, DisplayPassword.text.Length - 1);
				EnteredDigitCount--;
				if (EnteredDigitCount == 0)
				{
					btn_DeleteEnterDigit.gameObject.SetActive(false);
				}
			}
			else
			{
				// With nothing entered, delete only resets both counters.
				CountWord = 0;
				EnteredDigitCount = 0;
			}
		}
	}
	public void OnCloseButtonPressed()
	{
		if (InputController.canInput)
		{
			AudioManager.Instance.PlayButtonClickSound();
            StackManager.Instance.OnBackButtonPressed(false);
		}
	}
	void Update()
	{
		// The else-if chain handles at most one key per frame, and top-row and keypad digits
		// behave alike.
		if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
		{
			OnBtnNumPadPress(0);
			ConcatString("Zero");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
		{
			OnBtnNumPadPress(1);
			ConcatString("One");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
		{
			OnBtnNumPadPress(2);
			ConcatString("Two");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
		{
			OnBtnNumPadPress(3);
			ConcatString("Three");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
		{
			OnBtnNumPadPress(4);
			ConcatString("Four");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
		{
			OnBtnNumPadPress(5);
			ConcatString("Five");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
		{
			OnBtnNumPadPress(6);
			ConcatString("Six");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
		{
			OnBtnNumPadPress(7);
			ConcatString("Seven");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
		{
			OnBtnNumPadPress(8);
			ConcatString("Eight");
		}
		else
			if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
		{
			OnBtnNumPadPress(9);
			ConcatString("Nine");
		}
		else
			if (Input.GetKeyDown(KeyCode.Backspace))
		{
			OnbtnDeleteEnterDigit();
		}
	}
}
