/*
 * Sets the Background child's sprite to "1" when login is 0 and to "2" otherwise. OnListJackpot
 * adds one item per jackpot entry whose betmoney is exactly "100", filling in its slot id, name
 * and jackpot text.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;
using socketplugin;

public class Init : MonoBehaviour {

    public GameObject scrollview;
    public GameObject item;

    public int login;

	// Use this for initialization
	void Start () {
        int i = 6;
        int j = 97;
        if (login == 0)
        {

            gameObject.transform.Find("Background").GetComponent<UISprite>().spriteName = "1";
        }
        else
        {
            gameObject.transform.Find("Background").GetComponent<UISprite>().spriteName = "2";
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    /// <summary>
    /// Items are placed from (6, 97) downward in steps of 108, counting only matching entries, so
    /// the first three land at y 97, -11 and -119. Item names use the result index, so their
    /// numbers can skip.
    /// </summary>
    void OnListJackpot(ArrayList result)
    {
        int i = 6;
        int j = 97;
        Debug.Log("Jackpot data: " + result.Count);
        if (result.Count > 0)
        {
            for (int k = 0; k < result.Count; k++)
            {
                JSONNode node = result[k] as JSONNode;

                if (node["betmoney"].Value.Equals("100"))
                {
                    Debug.Log("Data[" + k + "] = " + result[k]);
                    GameObject myObj = NGUITools.AddChild(scrollview, item);
                    myObj.transform.name = "Item" + k;
                    myObj.transform.GetComponent<Item>().gameID = node["slotid"].AsInt;
                    myObj.transform.GetComponent<Item>().gamename.text = node["slotname"].Value;
                    myObj.transform.GetComponent<Item>().gamejackpot.text = node["jackpot"].Value;
                    myObj.transform.localPosition = new Vector3(i, j, 0);
                    j -= 108;
                }
            }
        }
    }
}
