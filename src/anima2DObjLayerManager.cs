/*
 * Pushes a shared sorting order onto a character's eye, brow, cornea and mouth sprite renderers.
 * ManageLayer is the only entry point. Every field must be assigned and carry a SpriteRenderer, or
 * the call throws partway through, leaving the sprites set before it already changed.
 */
using UnityEngine;

public class anima2DObjLayerManager : MonoBehaviour 
{
	[Header ("LeftEye-Obj :")]
	public GameObject EyeBrow_Sad_L;
	public GameObject EyeBrow_L;
	public GameObject EB_L;
	public GameObject Eye_L;
	public GameObject One_EB_L;

	[Header ("Cornea :")]
	public GameObject Cornea_R;
	public GameObject Cornea_L;

	[Header ("RightEye-Obj :")]
	public GameObject EyeBrow_Sad_R;
	public GameObject EyeBrow_R;
	public GameObject EB_R;
	public GameObject Eye_R;

	[Header ("Mouth-Obj :")]
	public GameObject M_Afraid;
	public GameObject M_Happy;
	public GameObject M_HappyEB;
	public GameObject M_Idle;
	public GameObject M_Sad;
	
	/// <summary>
	/// With the defaults, eyes, brows and mouths get order 5 and corneas 6, so corneas draw over
	/// every other face part. Callers should keep CorneaLayer above EyeLayer to preserve that
	/// stacking.
	/// </summary>
	public void ManageLayer (int EyeLayer = 5, int CorneaLayer = 6)
	{
		EyeBrow_Sad_L.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		EyeBrow_L.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		EB_L.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		Eye_L.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		One_EB_L.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;

		EyeBrow_Sad_R.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		EyeBrow_R.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		EB_R.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		Eye_R.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		
		Cornea_R.GetComponent <SpriteRenderer>().sortingOrder = CorneaLayer;
		Cornea_L.GetComponent <SpriteRenderer>().sortingOrder = CorneaLayer;

		// Mouths reuse EyeLayer rather than taking their own parameter, so they always share the
		// eyes' order.
		M_Afraid.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		M_Happy.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		M_HappyEB.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		M_Idle.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
		M_Sad.GetComponent <SpriteRenderer>().sortingOrder = EyeLayer;
	}
}
