/*
 * Holds one shared set of spoken audio clips, reachable from other code through a static reference
 * set during Awake.
 */
using UnityEngine;

public class FillColorSounds : MonoBehaviour {

	/// <summary>
	/// Null until an Awake runs.
	/// </summary>
	public static FillColorSounds instance;

	public AudioClip LearnColor,FillRed,FillGreen,FillYellow,FillBlue,FillOrange,FillPurple,FillPink,FillBrown,FillWhite,FillBlack,FillGray,Red,Green,Yellow,Blue,Orange
	,Purple,Pink,Brown,White,Black,Gray,Apple,Cap,Car,Diamond,Strawberry,Ball,Frog,Grapes,Leaf,Watermelon,Duck,Banana,Crown,Star,Sun,Balloon,Blueberry,Bird,Kite,Wheal,Basketball
	,Carrot,Fish,Toy,Butterfly,Flower,Mug,Tshirt,Bow,Icecream,Lotus,PigiBank,Rose,Chocolate,Deer,Doughnut,Teddy,Wooden,Cloud,Egg,MilkBottle,Shuttlecock,Snowman,Bat,Board,Cat,Hat,Insects
	,Dustbin,Elephant,Iglu,Key,Rat;

	void Awake(){
		// The first component to wake keeps the slot; later copies never replace it.
		if (FillColorSounds.instance == null) {
			FillColorSounds.instance = this;		
		} 
	}
}
