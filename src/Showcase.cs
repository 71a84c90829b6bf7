/*
 * Shows the saved collections on the showcase screen: one image under Showcase_Content/Items for
 * each toy, sticker and stamp won, its sprite loaded by the saved name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Linq;

public class Showcase : MonoBehaviour
{
	Transform Items;

	void Start ()
	{
		Items = transform.Find ("Showcase_Content/Items");
		ShowItems (GameDataManager.Instance.xDocToys.Element ("ToyData"), "Toys");
		ShowItems (GameDataManager.Instance.xDocStickers.Element ("StickerData"), "Stickers");
		ShowItems (GameDataManager.Instance.xdocStamp.Element ("StampCollection"), "Stamps");
	}

	void ShowItems (XElement Collection, string Folder)
	{
		foreach (XElement Item in Collection.Elements ()) {
			Image ItemImg = new GameObject (Item.Name.LocalName).AddComponent<Image> ();
			ItemImg.transform.SetParent (Items, false);
			ItemImg.sprite = Resources.Load ("Textures/" + Folder + "/" + Item.Attribute ("name").Value, typeof(Sprite)) as Sprite;
		}
	}
}
