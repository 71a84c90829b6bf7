/*
 * Holds the spoken clips of the make-pairs mode: the "match the colour" prompt, the eight colour
 * names and the 33 objects, reachable through a static reference set during Awake.
 */
using UnityEngine;

public class CreatePairSounds : MonoBehaviour
{
	/// <summary>
	/// The first component to wake keeps the slot.
	/// </summary>
	public static CreatePairSounds instance;

	public AudioClip MatchColor;
	public AudioClip Yellow, Purple, Red, Orange, Brown, Blue, Green, Pink;
	public AudioClip Tourch, Dart, Flower, Stroller, IceCream, Bicycle, Key, Book, Pencil, Shirt, Socks
	, BathTub, TShirt, Shoes, Sharpner, Toothbrush, Pant, Lock, Vas, Boat, Brush, Bag, Car, Clock, Comb
	, Kite, Lamp, Pan, Pillow, Plane, Slippers, Swing, Kettle;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}
}
