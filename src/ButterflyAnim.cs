/*
 * A butterfly of the main screen (on Prefabs/GamePlayPrefab/butterfly_parent_main; its Animator
 * flaps the wings). mainMenuButterFly("left" or "right") brings it in from that edge of the screen
 * to flutter on that side; the setVal coroutine sends it away across and up off the screen and
 * then removes it.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class ButterflyAnim : MonoBehaviour
{
	public void mainMenuButterFly(string side)
	{
		float direction = side == "left" ? -1f : 1f;
		RectTransform rect = GetComponent<RectTransform>();
		rect.anchoredPosition3D = new Vector3(direction * 1100f, side == "left" ? 100f : 250f, 0f);
		rect.DOAnchorPos(new Vector2(direction * 550f, side == "left" ? 250f : 150f), 3f).SetEase(Ease.Linear);
	}

	public IEnumerator setVal()
	{
		RectTransform rect = GetComponent<RectTransform>();
		rect.DOAnchorPos(new Vector2(-rect.anchoredPosition.x * 2f, 700f), 3f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}
}
