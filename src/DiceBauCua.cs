/*
 * Orients one die of a three-dice result so the rolled face shows. Each die object named X1, X2 or
 * X3 reads its value from GameControlBauCua.dice at index 0, 1 or 2 and rotates its first child by
 * a fixed amount for that value. Under a parent named 3DiceNoEffect this happens by itself in
 * Start; elsewhere DisplayResult must be called once the dice values are set.
 */
using System;
using UnityEngine;

/// <summary>
/// Determine the results of the dice ..
/// </summary>
public class DiceBauCua : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Determine the results of the dice with no effect
		if ( transform.parent.gameObject.name.Equals("3DiceNoEffect") )
		{
			// Dice under any other parent are left unrotated until DisplayResult is called from
			// outside.
			DisplayResult();
		}
	}

	/// <summary>
	/// Transform.Rotate adds to the child's current rotation, so calling this twice applies the
	/// turn twice instead of setting the face again.
	/// </summary>
	public void DisplayResult()
	{
		Debug.Log("Late->XS1: "+GameControlBauCua.dice[0]+" XS2: "+GameControlBauCua.dice[1]+" XS3: "+GameControlBauCua.dice[2]);
		if ( gameObject.name.Equals("X1") )
		{
			switch (GameControlBauCua.dice[0])
			{
			// Value 0, for example, turns the child 180 degrees about Y and -90 about Z. A value
			// outside 0 to 5 matches no case, so the child is neither rotated nor rescaled.
			case 0:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 180 , -90);
				transform.localScale = Vector3.one;
				break;
			case 1:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 180 , 0);
				transform.localScale = Vector3.one;
				break;
			case 2:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 0 , 0);
				transform.localScale = Vector3.one;
				break;
			case 3:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 0 , 180);
				transform.localScale = Vector3.one;
				break;
			case 4:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 90 , 0);
				transform.localScale = Vector3.one;
				break;
			case 5:
				transform.GetChild(0).gameObject.transform.Rotate(0 , -90 , 0);
				transform.localScale = Vector3.one;
				break;
			}

		}
		else if ( gameObject.name.Equals("X2") )
		{
			switch (GameControlBauCua.dice[1])
			{
			case 0:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 180 , -90);
				transform.localScale = Vector3.one;
				break;
			case 1:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 180 , 0);
				transform.localScale = Vector3.one;
				break;
			case 2:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 0 , 0);
				transform.localScale = Vector3.one;
				break;
			case 3:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 0 , 180);
				transform.localScale = Vector3.one;
				break;
			case 4:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 90 , 0);
				transform.localScale = Vector3.one;
				break;
			case 5:
				transform.GetChild(0).gameObject.transform.Rotate(0 , -90 , 0);
				transform.localScale = Vector3.one;
				break;
			}
		}
		else if ( gameObject.name.Equals("X3") )
		{
			switch (GameControlBauCua.dice[2])
			{
			case 0:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 180 , -90);
				transform.localScale = Vector3.one;
				break;
			case 1:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 180 , 0);
				transform.localScale = Vector3.one;
				break;
			case 2:
				transform.GetChild(0).gameObject.transform.Rotate(90 , 0 , 0);
				transform.localScale = Vector3.one;
				break;
			case 3:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 0 , 180);
				transform.localScale = Vector3.one;
				break;
			case 4:
				transform.GetChild(0).gameObject.transform.Rotate(0 , 90 , 0);
				transform.localScale = Vector3.one;
				break;
			case 5:
				transform.GetChild(0).gameObject.transform.Rotate(0 , -90 , 0);
				transform.localScale = Vector3.one;
				break;
			}
		}
		// Runs for every object name, including names other than X1 to X3, so the parent is always
		// restored to full size.
		transform.parent.localScale = Vector3.one;

	}
}
