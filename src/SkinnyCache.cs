/*
 * A component whose only member is a public, serialized Sprite array.
 */
using UnityEngine;

public class SkinnyCache : MonoBehaviour {

	public Sprite[] skinies;

}
