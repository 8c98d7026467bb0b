/*
 * Shows one list at a time, either a ranking or a history, for one of several games. Every public
 * Show method runs the same steps: CreateTitle clones that game's row object into titleList as a
 * column header, ChangeTitleBoard picks the title sprite, leaderBoardList.InitGrid fills the list
 * for an ItemType, and ShowHideButton toggles the two buttons. Those buttons are reached by fixed
 * indices 3 and 4 under the panel's first child, so reordering that hierarchy breaks ListGold,
 * ListDiamond and ShowHideButton together. ListGold and ListDiamond re-sort the existing list and
 * swap which button carries the "6-i" sprite.
 */
using System.Collections;
using UnityEngine;

public class PanelLeaderBoardJackPot : MonoBehaviour
{

    public LeaderBoardList leaderBoardList;
    public UISprite sprTitle;
    public Transform titleList;
    //---------BxhPoker-----------
    public PokerItemTop pokerTop;
    public PokerItemLog pokerLog;
    public SevenItemTop sevenTop;
    public SevenItemLog sevenLog;
    public TaiXiuItemTop taixiuTop;
    public TaiXiuItemLog taixiuLog;
    public TranhTaiCaoThapTop tranhTaiCaoThapTop;
    public TranhTaiCaoThapLog tranhTaiCaoThapLog;
    public CaoThapBidaLog caothapBidaLog;
    public CaoThapBidaTop caothapBidaTop;
    public BauCuaTomCaTop bauCuaTomCaTop;
    public BauCuaTomCaLog bauCuaTomCaLog;
    public NoHuThanTaiItemTop noHuThanTaiTop;
    public NoHuThanTaiItemLog noHuThanTaiLog;
    public ZigZagItemTop zigZagItemTop;
    public ZigZagItemLog zigZagItemLog;
    /// <summary>
    /// Only deactivates the panel; the list items stay until ClearItem is called.
    /// </summary>
    private void Close()
    {
        gameObject.SetActive(false);
    }
    private void ListGold()
    {
        // Sort index 0 goes with child 3 getting "6-i" and child 4 getting "3"; ListDiamond below
        // is the exact mirror with index 1.
        leaderBoardList.SortScrollView(0);
        transform.GetChild(0).GetChild(3).GetComponent<UISprite>().spriteName = "6-i";
        transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = "3";
    }
    private void ListDiamond()
    {
        leaderBoardList.SortScrollView(1);
        transform.GetChild(0).GetChild(3).GetComponent<UISprite>().spriteName = "3";
        transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = "6-i";
    }

    private void ChangeTitleBoard(int id)
    {
        // Id 0 selects the ranking title and 1 the history title; any other id leaves the previous
        // sprite in place.
        switch (id)
        {
            case 0:
                sprTitle.spriteName = "XEP HANG";
                break;
            case 1:
                sprTitle.spriteName = "LICH SU";
                break;
        }
        // Resizes the sprite to its source size, since the two title images need not share
        // dimensions.
        sprTitle.MakePixelPerfect();
    }

    private void CreateTitle(Transform item)
    {
        // Only the first child is removed, so titleList is expected to hold at most one header at
        // a time.
        if (titleList.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so a second call in the same frame
            // finds the same old child at index 0.
            Destroy(titleList.GetChild(0).gameObject);
        }
        Transform titleOut = Instantiate(item);
        // Assigning parent keeps the world transform, which is why local position and scale are
        // reset next so the header sits at titleList's origin at unit size.
        titleOut.parent = titleList;
        titleOut.transform.localPosition = Vector3.zero;
        titleOut.transform.localScale = Vector3.one;
        // Clears the cloned row's background sprite so only its labels show as the header.
        titleOut.GetComponent<UISprite>().spriteName = string.Empty;
        for (int i = 0; i < titleOut.childCount; i++)
        {
            // Every child of the row is assumed to carry a UILabel; a child without one makes
            // GetComponent return null and the depth assignment throw. Depth 60 draws the labels
            // over lower-depth widgets in the same NGUI panel.
            titleOut.GetChild(i).GetComponent<UILabel>().depth = 60;
        }
    }

    //--------ClearItem
    public void ClearItem()
    {
        leaderBoardList.ClearItems();
    }
    public void ShowTopPoker(ArrayList lst)
    {
        CreateTitle(pokerTop.transform);
        ChangeTitleBoard(0);
        // The ItemType tells the list which row layout to build from the entries in lst.
        leaderBoardList.InitGrid(lst,ItemType.PockerTop);
        // Only the Poker and TaiXiu lists show the two buttons; every other game passes false and
        // hides them.
        ShowHideButton(true);
        
    }

    public void ShowLogPoker(ArrayList lst)
    {
        CreateTitle(pokerLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.PockerLog);
        ShowHideButton(true);
    }

    //-------------------7Bach
    public void ShowTopSeven(ArrayList lst)
    {
        CreateTitle(sevenTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.Top777);
        ShowHideButton(false);
    }
    public void ShowLogSeven(ArrayList lst)
    {
        CreateTitle(sevenLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.Log777);
        ShowHideButton(false);
    }
    //---------------TaiXiu
    public void ShowTopTaiXiu(ArrayList lst)
    {
        CreateTitle(taixiuTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.TaiXiuTop);
        ShowHideButton(true);
    }
    public void ShowLogTaiXiu(ArrayList lst)
    {
        CreateTitle(taixiuLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.TaiXiuLog);
        ShowHideButton(true);
    }

    private void ShowHideButton(bool is777)
    {
        // True shows both children 3 and 4, false hides both; they are never toggled separately.
        transform.GetChild(0).GetChild(3).gameObject.SetActive(is777);
        transform.GetChild(0).GetChild(4).gameObject.SetActive(is777);
    }
    // ----------------Log Thần tài
    public void ShowLogNoHuThanTai(ArrayList lst)
    {
        CreateTitle(noHuThanTaiLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.NoHuThanTaiLog);
        ShowHideButton(false);
    }
    // ----------------Top nổ hũ thần tài
    public void ShowTopNoHuThanTai(ArrayList lst)
    {
        CreateTitle(noHuThanTaiTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.NoHuThanTaiTop);
        ShowHideButton(false);
    }
    // Show log tranh tai cao thap
    public void ShowTopTranhTaiCaoThap(ArrayList lst)
    {
        CreateTitle(tranhTaiCaoThapTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.tranhTaiCaoThapTop);
        ShowHideButton(false);
    }
    public void ShowLogTranhTaiCaoThap(ArrayList lst)
    {
        CreateTitle(tranhTaiCaoThapLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.tranhTaiCaoThapLog);
        ShowHideButton(false);
    }

    //Show BauCuaTomCa
    public void ShowTopBauCuaTomCa(ArrayList lst)
    {
        CreateTitle(bauCuaTomCaTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.bauCuaTomCaTop);
        ShowHideButton(false);
    }
    public void ShowLogBauCuaTomCa(ArrayList lst)
    {
        CreateTitle(bauCuaTomCaLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.bauCuaTomCaLog);
        ShowHideButton(false);
    }

    //Show Zigzag
    public void ShowTopZigzag(ArrayList lst)
    {
        CreateTitle(zigZagItemTop.transform);
        ChangeTitleBoard(0);
        leaderBoardList.InitGrid(lst, ItemType.zigzagTop);
        ShowHideButton(false);
    }
    public void ShowLogZigzag(ArrayList lst)
    {
        CreateTitle(zigZagItemLog.transform);
        ChangeTitleBoard(1);
        leaderBoardList.InitGrid(lst, ItemType.zigzagLog);
        ShowHideButton(false);
    }

    //Show Cao thấp bida
    public void ShowTopCaoThapBida(ArrayList lst)
    {
        CreateTitle(caothapBidaTop.transform);
        ChangeTitleBoard(0);
        // Here the buttons are toggled before the grid is filled, the reverse of the other Show
        // methods.
        ShowHideButton(false);
        leaderBoardList.InitGrid(lst, ItemType.CaoThapBidaTop);
    }
    public void ShowLogCaoThapBida(ArrayList lst)
    {
        CreateTitle(caothapBidaLog.transform);
        ChangeTitleBoard(1);
        ShowHideButton(false);
        leaderBoardList.InitGrid(lst, ItemType.CaoThapBidaLog);
    }
    /// <summary>
    /// Each Show method passes the member that matches its game and whether it shows a ranking or a
    /// history.
    /// </summary>
    public enum ItemType
    {
        PockerTop,
        PockerLog,
        Top777,
        Log777,
        TaiXiuTop,
        TaiXiuLog,
        //Than tai
        NoHuThanTaiLog,
        NoHuThanTaiTop,
        CaoThapLog,
        CapThapTop,
        tranhTaiCaoThapLog,
        tranhTaiCaoThapTop,
        CaoThapBidaLog,
        CaoThapBidaTop,
        bauCuaTomCaLog,
        bauCuaTomCaTop,
        zigzagLog,
        zigzagTop

    }

}
