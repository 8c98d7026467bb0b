/*
 * Holds an id, a count and a maximum on a list item; its Start and Update do nothing.
 */
using UnityEngine;

public class ItemListControl : MonoBehaviour {

    public int id;
    public long num;
    public long max;
    // Use this for initialization
    void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
