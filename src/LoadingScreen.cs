/*
 * Begins loading the scene at build index 1 in the background as soon as this loading screen
 * starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		StartCoroutine("LoadMainScene");
	}

	IEnumerator LoadMainScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(1);
		yield return async;
	}
}
