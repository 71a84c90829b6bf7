/*
 * The helping hand of a hint. On the HelpClick effect, StartHint shows its "hand_click" child a
 * moment later and plays the hint that hintNumber names on the hand's Animator (1: tap here,
 * otherwise: drag into the basket). On a hand given StartPoint and EndPoint, the hand keeps moving
 * from one to the other, showing where to drag.
 */
using System.Collections;
using UnityEngine;

public class HandClick_Anim : MonoBehaviour
{
	public int hintNumber;
	public Transform StartPoint;
	public Transform EndPoint;
	float progress;

	public void StartHint()
	{
		StartCoroutine(ShowHint());
	}

	IEnumerator ShowHint()
	{
		yield return new WaitForSeconds(1f);
		Transform hand = transform.Find("hand_click");
		hand.gameObject.SetActive(true);
		hand.GetComponent<Animator>().enabled = true;
		hand.GetComponent<Animator>().SetTrigger(hintNumber == 1 ? "ClickHint" : "ObjInBasket");
	}

	void Update()
	{
		if (StartPoint != null && EndPoint != null)
		{
			progress = (progress + Time.deltaTime / 1.5f) % 1f;
			Vector3 position = Vector3.Lerp(StartPoint.position, EndPoint.position, progress);
			position.z = transform.position.z;
			transform.position = position;
		}
	}
}
