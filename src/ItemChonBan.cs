/*
 * Fills one row of up to three table slots in a table-picker list. Each slot's button passes that
 * slot's table id to the controller's choiNgay.
 */
using UnityEngine;
using System.Collections.Generic;
using socketplugin;


public class ItemChonBan : MonoBehaviour
{
    public int IDTable1;
    public int IDTable2;
    public int IDTable3;
    public UILabel[] listLabel;

    private List<TableCard> currListItem;

    /// <summary>
    /// Slot ids default to -1, so the button for a slot with no table passes -1. listLabel needs at
    /// least listItem.Count entries, and each label's parent holds the ListUser, tStatus and tLock
    /// children.
    /// </summary>
    public void InitItem(List<TableCard> listItem)
    {
        this.currListItem = listItem;
        IDTable1 = IDTable2 = IDTable3 = -1;
        // Only the first three items get an id, but every item writes to its listLabel entry.
        for (int i = 0; i < listItem.Count; i++)
        {
            if (i == 0)
            {
                IDTable1 = listItem[i].Tableid;
            }
            else if (i == 1)
            {
                IDTable2 = listItem[i].Tableid;
            }
            else if (i == 2)
            {
                IDTable3 = listItem[i].Tableid;
            }
            // Table ids are shown one-based, so Tableid 0 prints "Bàn: 1"; the bet is shortened by
            // CommonFunction.
            listLabel[i].text = "Bàn: " + (listItem[i].Tableid + 1) + " Cược: "+CommonFunction.ToShortString(listItem[i].Muccuoc);

            Transform optable = listLabel[i].transform.parent;

            // Seat icons: with 2 of 4 players, the ListUser children read 2a, 2a, 2b, 2b. A sprite
            // is written only when it differs from the current name.
            for (int k = 0; k < listItem[i].Songuoichoimax;k++){
                if(k < listItem[i].Songuoichoi){
                    if (optable.Find("ListUser").transform.GetChild(k).GetComponent<UISprite>().spriteName != "2a"){
                        optable.Find("ListUser").transform.GetChild(k).GetComponent<UISprite>().spriteName = "2a";
                    }
                }else{
                    if (optable.Find("ListUser").transform.GetChild(k).GetComponent<UISprite>().spriteName != "2b" )
                    {
                        optable.Find("ListUser").transform.GetChild(k).GetComponent<UISprite>().spriteName = "2b";
                    }
                }
            }

            // tStatus marks a table whose status is CLOSE_IN_GAME, and tLock marks one with
            // Locktable above zero.
            if (listItem[i].Tablestatus == TableCard.CLOSE_IN_GAME)
            {
                optable.Find("tStatus").gameObject.SetActive(true);
            }
            else
            {
                optable.Find("tStatus").gameObject.SetActive(false);
            }
            if (listItem[i].Locktable > 0)
            {
                optable.Find("tLock").gameObject.SetActive(true);
            }
            else
            {
                optable.Find("tLock").gameObject.SetActive(false);
            }
            // The slot becomes visible only after all its parts are set.
            listLabel[i].transform.parent.gameObject.SetActive(true);
        }
    }

    public void Button1Pick()
    {
        TienLenMienNamController.instant.choiNgay(IDTable1);
    }
    public void Button2Pick()
    {
        TienLenMienNamController.instant.choiNgay(IDTable2);
    }
    public void Button3Pick()
    {
        TienLenMienNamController.instant.choiNgay(IDTable3);
    }
}
