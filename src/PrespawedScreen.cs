/*
 * Serializable screen record whose name reads and writes the GameObject's name.
 */
using UnityEngine;
[System.Serializable]
public class PrespawedScreen
{

	public string screenName { get => screenObject.name; set => screenObject.name = value;}
	public GameObject screenObject;
	public bool isScreen = true;
}
