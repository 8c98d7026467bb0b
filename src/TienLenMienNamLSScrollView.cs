/*
 * Fills an NGUI grid with one row per past table the server returns for gameid, showing table
 * number, stake, note and time. Enabling the object fetches through the scene's PoolAPI, whose
 * callback hands an ArrayList of JSON strings to ShowItems. Disabling destroys every row, so the
 * next enable starts from an empty grid.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class TienLenMienNamLSScrollView : MonoBehaviour
{
    public int gameid = 0;
    UIGrid grid;
    public GameCardItemLog itemPrefab;

    #region UNITY CORE
    void Awake()
    {
        grid = transform.GetChild(0).GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        ExecuteCardGameLog();
    }

    void OnDisable()
    {
        ClearGrid();
    }

    #endregion

    #region POCKER TOP
    void ExecuteCardGameLog()
    {
        PoolAPI poolAPI = GameObject.FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteCardGameLog(list => { }, OnDoneCardGame, gameid);
    }

    public void OnDoneCardGame(ArrayList list)
    {
        ShowItems(list);
    }
    #endregion


    public void ShowItems(ArrayList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var jobject = JSONNode.Parse(list[i].ToString());
            var tableId = jobject["tableid"].AsInt;
            // The stake is read as a double and then cast, so any fraction is dropped; for
            // example, 1500.9 becomes 1500.
            var cuocgold = (long)jobject["cuocla"].AsDouble;
            var note = jobject["note"].Value;
            long logtime = (long)(jobject["timesent"].AsDouble);
            // The server timestamp is converted by CommonFunction before formatting. The trailing
            // .F shows tenths of a second and is omitted when they are zero.
            DateTime date = CommonFunction.ConvertTimeServer(logtime);
            string logdate = date.ToString("dd/MM/yyyy HH:mm:ss.F");
            string strTable = "" + tableId;
            string strCuoc = "" + cuocgold;
            GameCardItemLog itemLog = Instantiate(itemPrefab) as GameCardItemLog;
            itemLog.setItem(strTable, strCuoc, note, logdate);
            grid.AddChild(itemLog.transform);
            itemLog.transform.localScale = Vector3.one;
        }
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
        // Rows are destroyed from the last child to the first. Destroy is deferred to the end of
        // the frame, so childCount stays the same throughout the loop.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

}
