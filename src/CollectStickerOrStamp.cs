/*
 * Runs the sticker and the stamp reward screens (IsStamp is set on the stamp's view). Start starts
 * the reward music and, for the sticker, the rabbit's sticker animation; it picks a random sticker
 * or stamp, shows it, adds it to its collection as CollectToy adds a toy and saves it, then slides
 * the next button in, as goodjob does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Xml.Linq;

public class CollectStickerOrStamp : MonoBehaviour
{
	public bool IsStamp;

	IEnumerator Start ()
	{
		string Kind = IsStamp ? "Stamp" : "Sticker";
		if (IsStamp) {
			StartCoroutine (BgmusicChange.instance.StampBgMusic ());
		} else {
			StartCoroutine (BgmusicChange.instance.ToyStickerBgMusic ());
			StartCoroutine (RabbitStickerAndGift.instance.StickerCollectRabit ());
		}
		Image Reward = transform.Find ("Img-" + Kind + "Board/Img-" + Kind).GetComponent<Image> ();
		Reward.sprite = Resources.Load ("Textures/" + Kind + "s/" + Random.Range (1, 26), typeof(Sprite)) as Sprite;

		XDocument Collection = IsStamp ? GameDataManager.Instance.xdocStamp : GameDataManager.Instance.xDocStickers;
		Collection.Element (IsStamp ? "StampCollection" : "StickerData").Add (new XElement (Kind, new XAttribute ("name", Reward.sprite.name)));
		if (IsStamp)
			GameDataManager.Instance.SaveStampData ();
		else
			GameDataManager.Instance.SaveStickerData ();

		yield return new WaitForSeconds (3f);
		transform.parent.Find ("GamePlayClose/NextButton").transform.DOLocalMoveY (-275, 0.2f, true).SetEase (Ease.Linear);
	}
}
