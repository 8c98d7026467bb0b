/*
 * Lists ranked players from the server for gameid, each with position, upper-cased name, a rank
 * title derived from experience, and score. Every enable clears the old rows and asks the scene's
 * PoolAPI for the top list. Only the second callback fills the grid; the first is left empty.
 * ShowItems builds the rows and then schedules DelaySort to lay them out.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class TienLenMienNamXHScrollView : MonoBehaviour
{
    UIGrid grid;
    public GameCardItemTop itemPrefab;
    public int gameid;
    #region UNITY CORE
    void Awake()
    {
        grid = transform.GetChild(0).GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        ClearGrid();
        ExecuteCardgameTop();
    }


    #endregion

    #region POCKER TOP
    void ExecuteCardgameTop()
    {
        PoolAPI poolAPI = GameObject.FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteCardGameTop(OnDoneCacheThuyCung, OnDoneThuyCung, gameid);
    }
    void OnDoneCacheThuyCung(ArrayList list)
    {
    }

    public void OnDoneThuyCung(ArrayList list)
    {
        ShowItems(list);
    }
    #endregion


    public void ShowItems(ArrayList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var jobject = JSONNode.Parse(list[i].ToString());
            string userId = jobject["userId"].Value;
            // Position comes from the row's 1-based index in the received order, not from any
            // field in the JSON.
            int no = i + 1;
            string newname = jobject["username"].Value;
            long xpcard = jobject["xp"].AsInt;
            string score = jobject["score"].Value;
            // Rows are added only when gameid is 0 or 1. Any other value leaves the grid empty,
            // though the delayed layout still runs.
            if (this.gameid == 0 || this.gameid == 1)
            {
                GameCardItemTop itemTop = Instantiate(itemPrefab) as GameCardItemTop;
                if (newname.Length == 0)
                {
                    // An empty username falls back to "Player " plus the userId; for example,
                    // userId 42 shows as PLAYER 42 after upper-casing.
                    newname = "Player " + userId;
                }
                newname = newname.ToUpper();
                itemTop.setItem(no, newname, getExp(xpcard), score);
                grid.AddChild(itemTop.transform);
                itemTop.transform.localScale = Vector3.one;
            }
        }
        Invoke("DelaySort", 0.2f);
    }

    /// <summary>
    /// Maps experience to a title using inclusive upper bounds of 5, 50, 250, 1000 and 5000. For
    /// example, 50 gives Tập Sự, 51 gives Cao Thủ, and anything above 5000 gives Vua Bài.
    /// </summary>
    string getExp(long xpcard)
    {
        string rank = string.Empty;
        if (xpcard <= 5)
        {
            rank = "Lính Mới";
        }
        else if (xpcard <= 50)
        {
            rank = "Tập Sự";
        }
        else if (xpcard <= 250)
        {
            rank = "Cao Thủ";
        }
        else if (xpcard <= 1000)
        {
            rank = "Siêu Cao Thủ";
        }
        else if (xpcard <= 5000)
        {
            rank = "Thánh Bài";
        }
        else
        {
            rank = "Vua Bài";
        }
        return rank;
    }

    void DelaySort()
    {
        grid.Reposition();
        GetComponent<UIScrollView>().ResetPosition();
    }

    void SortGold()
    {
        SortItems(0);
    }

    void SortDiamond()
    {
        SortItems(1);
    }

    void SortItems(int type)
    {

        List<Transform> list = grid.GetChildList();
        grid.Reposition();
        GetComponent<UIScrollView>().ResetPosition();
    }

    void ClearGrid()
    {
        if (grid.transform.childCount == 0)
        {
            return;
        }
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

}
