/*
 * Sets a row of result markers, one cached UISprite per child in child order, from a byte array
 * where 1 means selected and any other value means idle.
 */
using UnityEngine;

public class GroupResult : MonoBehaviour {

    //idle: 15, selected: 16

    UISprite[] groupNode;

    void Awake()
    {
        int length = transform.childCount;
        groupNode = new UISprite[length];
        for (int i = 0; i < length; i++)
        {
            groupNode[i] = transform.GetChild(i).GetComponent<UISprite>();
        }
    }

    public void ShowAllNode(byte[] arrState)
    {
        // On a length mismatch the method only logs and leaves every marker unchanged.
        if (arrState.Length != groupNode.Length)
        {
            Debug.Log("not enough node");
            return;
        }

        for (int i = 0; i < groupNode.Length; i++)
        {
            ShowNode(i, arrState[i]);
        }
    }

    void ShowNode(int id, byte state)
    {
        if (id >= groupNode.Length)
        {
            return;
        }

        groupNode[id].spriteName = state == 1 ? "16-taixiu" : "15-taixiu";
    }
}
