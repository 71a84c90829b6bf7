/*
 * Drives a look-left or look-right expression on this object's Animator while
 * MatchTheShape.instance has a selected object and NearUpperObj is true, choosing by which side of
 * the target's x this object sits. Flags on this component and on the shared instance block repeat
 * triggers until Invoke clears them four seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class LookScript : MonoBehaviour {
	Animator ExpressionAnima;
	bool AnimLeft;
	bool AnimRight;

	void Start ()
	{
		ExpressionAnima = transform.GetComponent<Animator> ();
	}

	void Update ()
	{
		if(MatchTheShape.instance.SelectedAnimaObj != null && MatchTheShape.instance.NearUpperObj)
		{
			if (transform.position.x > MatchTheShape.instance.TargetObjectPosition.transform.position.x) {
				// Fires when either the shared or this object's flag is clear.
				if (!MatchTheShape.instance.AnimLeft || !AnimLeft) {
					MatchTheShape.instance.AnimLeft = true;
					AnimLeft = true;
					AnimRight = false;
					ExpressionAnima.SetTrigger ("SeeLeft");
                    Invoke("SetLeftFalse", 4);
				}
			}
			// When both x values are equal, neither branch runs.
			if (transform.position.x < MatchTheShape.instance.TargetObjectPosition.transform.position.x) {
				if (!MatchTheShape.instance.AnimRight || !AnimRight) {
					MatchTheShape.instance.AnimRight = true;
					AnimLeft = false;
					AnimRight = true;
					ExpressionAnima.SetTrigger ("SeeRight");
                    Invoke("SetRightFalse", 4);
				}
			}
		}
	}

    void SetRightFalse()
    {
        MatchTheShape.instance.AnimRight = false;
        AnimRight = false;
    }

    void SetLeftFalse()
    {
        MatchTheShape.instance.AnimLeft = false;
        AnimLeft = false;
    }

}
