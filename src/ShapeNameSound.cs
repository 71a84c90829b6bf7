/*
 * Plays a spoken clip for a shape name through this object's AudioSource, reached through the
 * static instance. ShapeNameIs maps the name to one assigned clip and starts PlayClip, which does
 * nothing while AudioManager.Instance.isSoundEnabled is false.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class ShapeNameSound : MonoBehaviour
{
	public static ShapeNameSound instance;

	public AudioClip Square;
	public AudioClip Circle;
	public AudioClip Triangle;
	public AudioClip Rectangle;
	public AudioClip Oval;
	public AudioClip Pentagon;
	public AudioClip Semicircle;
	public AudioClip Crescent;
	public AudioClip Rhombus;
	public AudioClip Heart;
	public AudioClip Hexagon;
	public AudioClip Star;
	public AudioClip Arrow;

	void Awake ()
	{
		// The first component to wake keeps the instance; later ones do not replace it.
		if (instance == null) {
			instance = this;
		}
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so a name such as "square" plays nothing.
	/// </summary>
	public void ShapeNameIs (string ShapeName)
	{
		if (ShapeName == "Square") {
			StartCoroutine (PlayClip (Square));
		} else if (ShapeName == "Circle") {
			StartCoroutine (PlayClip (Circle));
		} else if (ShapeName == "Triangle") {
			StartCoroutine (PlayClip (Triangle));
		} else if (ShapeName == "Rectangle") {
			StartCoroutine (PlayClip (Rectangle));
		} else if (ShapeName == "Oval") {
			StartCoroutine (PlayClip (Oval));
		} else if (ShapeName == "Pentagon") {
			StartCoroutine (PlayClip (Pentagon));
		} else if (ShapeName == "Semicircle") {
			StartCoroutine (PlayClip (Semicircle));
		} else if (ShapeName == "Crescent") {
			StartCoroutine (PlayClip (Crescent));
		} else if (ShapeName == "Rhombus") {
			StartCoroutine (PlayClip (Rhombus));
		} else if (ShapeName == "Heart") {
			StartCoroutine (PlayClip (Heart));
		} else if (ShapeName == "Hexagon") {
			StartCoroutine (PlayClip (Hexagon));
		} else if (ShapeName == "Star") {
			StartCoroutine (PlayClip (Star));
		} else if (ShapeName == "Arrow") {
			StartCoroutine (PlayClip (Arrow));
		}
	}

    /// <summary>
    /// ShapeNameIs passes no delay, so the immediate branch runs and clips can overlap; with a
    /// delay, the clip is skipped if the source is still playing when the wait ends.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().PlayOneShot(CurrentClip);
                }
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
}
