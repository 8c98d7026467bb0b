/*
 * What a scroll-list row remembers about the data bound into it, for the screen's button handlers.
 */
using UnityEngine;

public class InfiniteItemBehavior : MonoBehaviour
{
    // Position of the row's data in the populator's list.
    public int itemDataIndex;
    public string itemID;
    public int itemType;
    public int itemNumber;
    public int totalPrice;
    public int userId;
    public string nick;
    public string avata;
    public int typeLogin;
    public int vip;
    public string idAdward;
}
