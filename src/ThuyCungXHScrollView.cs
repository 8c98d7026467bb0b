/*
 * Fills a scroll view with a top-results list for one of two mini games. Each time the object is
 * enabled, it clears the grid and asks PoolAPI for the list, using the pool chosen by miniGame. It
 * then builds one ThuyCungItemXH per JSON entry and lays out the grid after a short delay.
 * SortItems can later move the items of one type to the front.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThuyCungXHScrollView : MonoBehaviour
{
    UIGrid grid;
    public ThuyCungItemXH itemPrefab;
    public MiniGame miniGame;
    

    void Awake()
    { 
        grid = transform.GetChild(0).GetComponent<UIGrid>();
    }

    private void OnEnable()
    {
        ClearGrid();
        ExecuteSlotTop();
    }

    void ExecuteSlotTop()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        // The first callback receives a cached result and does nothing; only the second callback
        // fills the grid.
        poolAPI.ExecuteSlotTop((arlist) =>
        {
            OnDoneCacheThuyCung(arlist);
        },
        (arlist) =>
        {
            OnDoneThuyCung(arlist);
        },
        miniGame == MiniGame.ThuyCung ? PoolEnum.PoolThanThu : PoolEnum.PoolXucXac);
    }
    void OnDoneCacheThuyCung(ArrayList list)
    {

    }
    public void OnDoneThuyCung(ArrayList list)
    {
        ShowItems(list);
    }
    

    public void ShowItems(ArrayList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Each list entry is a JSON string. timeSent is converted by
            // CommonFunction.ConvertTimeServer and shown as day, month, year and time with a
            // fraction of a second.
            var node = JSONNode.Parse(list[i].ToString());
            string infoGame = node["bet"].Value;
            long infoReward = (long)node["reward"].AsDouble;
            string infoPlayer = node["username"].Value;
            string note = node["note"].Value;

            long timeSystem = (long)node["timeSent"].AsDouble;
            DateTime dayTime = CommonFunction.ConvertTimeServer(timeSystem);
            string infoTime = dayTime.ToString("dd/MM/yyyy HH:mm:ss.F");
            int type = 0;
            type = node["type"].AsInt;
            int posBet = 0;
            posBet = node["betType"].AsInt;
            if(miniGame == MiniGame.ThuyCung)
            {
                // For ThuyCung, betType is an index into ThuyCungMain.listMucDat and must lie
                // within that array. The other game shows the bet value itself.
                int[] mucDat = FindObjectOfType<ThuyCungMain>().listMucDat;
                ThuyCungItemXH item = Instantiate(itemPrefab);
                item.SetItem(infoTime, infoPlayer, mucDat[posBet], infoReward, note, (byte)type);
                grid.AddChild(item.transform);
                item.transform.localScale = Vector3.one;
            }
            else
            {
                ThuyCungItemXH item = Instantiate(itemPrefab);
                item.SetItem(infoTime, infoPlayer, node["bet"].AsDouble, infoReward, note, (byte)type);
                grid.AddChild(item.transform);
                item.transform.localScale = Vector3.one;
            }
            
        }

        // Grid layout and the scroll reset happen 0.2 seconds later in DelaySort rather than
        // straight away.
        Invoke("DelaySort", 0.2f);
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

    /// <summary>
    /// Moves every item whose type differs from the argument to the end, keeping both groups in
    /// their earlier order. Example: types 1, 0, 1, 0 with SortItems(0) become 0, 0, 1, 1 before
    /// Reposition.
    /// </summary>
    void SortItems(int type)
    {
        List<Transform> listSorted = grid.GetChildList();
        for (int i = 0; i < listSorted.Count; i++)
        {
            if(listSorted[i].GetComponent<ThuyCungItemXH>().type != type)
                listSorted[i].SetAsLastSibling();
        }
        grid.Reposition();
        GetComponent<UIScrollView>().ResetPosition();
    }

    void ClearGrid()
    {
        if (grid.transform.childCount == 0)
            return;

        // Destroy takes effect at the end of the frame, so the children still count until then.
        // Walking backwards visits each child exactly once.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

    public enum MiniGame
    {
        ThuyCung,
        XucXacL

    }
}
