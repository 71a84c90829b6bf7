/*
 * Gives each component type T one shared instance. Instance returns the cached one, else finds one
 * in the scene, else creates an empty GameObject carrying a new T, and Awake destroys the whole
 * GameObject of any later duplicate.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				
			}
			if (instance == null)
			{
				GameObject obj = new GameObject();
				instance = obj.AddComponent<T>();
			}
			return instance;
		}
	}
	void Awake()
	{
		if (instance == null)
		{
			//If I am the first instance, make me the Singleton
			instance = this as T;
				} 
		else 
		{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			Destroy (gameObject);
		}
	}

}
