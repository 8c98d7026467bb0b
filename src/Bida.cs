/*
 * Runs a four-tab betting screen (challenge list, results, bet history, leaderboard) plus a list
 * of the latest bets. On enable it requests all four data sets from PoolAPI and opens the
 * challenge tab. Each callback stores its list in a cache field and builds rows only if its tab is
 * the current one. A tab button shows that panel and its highlight, then builds from the cache if
 * a list is waiting or requests it again. The challenge callback also starts a ten-second repeat
 * that reloads the latest bets until the component is disabled.
 */
using SimpleJSON;
using System.Collections;
using UnityEngine;

public class Bida : MonoBehaviour
{
   
    /// <summary>
    /// Row templates, cloned once per JSON record; tempCSItem is an ItemBida, so each clone fills
    /// itself through InitItem.
    /// </summary>
    public GameObject tempLBItem;
    public ItemBida tempCSItem;
    public GameObject tempKQItem;
    public GameObject tempLSItem;
    public GameObject tempBXHItem;

    /// <summary>
    /// Challenge rows go under the first child of this scroll view, which carries the UITable used
    /// for layout.
    /// </summary>
    public UIScrollView scrollView;
    public Transform groupPanel;

    /// <summary>
    /// Latest-bets list; its first child is the grid rebuilt by OnDoneGetLastBetLog on every
    /// repeat.
    /// </summary>
    public UIScrollView scrollViewLB;

    /// <summary>
    /// Started by the leaderboard filter buttons and stopped by OnDoneGetBetTop.
    /// </summary>
    public PanelLoading panelLoading;

    PoolAPI poolAPI;

    GameObject panelCS;
    GameObject panelKQ;
    GameObject panelLS;
    GameObject panelBXH;
    Transform groupButton;

    /// <summary>
    /// A cache holds a response that arrived while its tab was hidden; the matching Init method
    /// sets it back to null after drawing, so null means the next tab visit requests fresh data.
    /// cacheChall is never cleared.
    /// </summary>
    ArrayList cacheChall;
    ArrayList cacheBetLog;
    ArrayList cacheBetTop;
    ArrayList cacheResult;

    /// <summary>
    /// Written only by ShowPanel; callbacks read it to decide whether to draw now or just cache.
    /// </summary>
    DatCuoc.PanelType panelType;

    void Awake()
    {
        // Find returns null for a missing child name, and the .gameObject access then throws, so
        // these four panels and GroupButton must exist under groupPanel.
        panelCS = groupPanel.Find("ChonSo").gameObject;
        panelKQ = groupPanel.Find("KetQua").gameObject;
        panelLS = groupPanel.Find("LichSu").gameObject;
        panelBXH = groupPanel.Find("BXH").gameObject;
        groupButton = groupPanel.Find("GroupButton");
        poolAPI = FindObjectOfType<PoolAPI>();
    }

    void OnEnable()
    {
        // Results arriving for a tab other than the current one are only cached here; the
        // challenge list is drawn whatever the tab.
        poolAPI.ExecuteGetChallengeData(OnDoneGetChallengeData, 0);
        poolAPI.ExecuteGetChallengeResult(OnDoneGetChallengeResult, 0);
        poolAPI.ExecuteGetBetLogData(OnDoneGetBetLog, 0);
        // A last argument of 0 asks for the same leaderboard as CaKiemButton.
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 0, 0);
        panelType = DatCuoc.PanelType.ChonSo;
        ShowPanel(panelType);
        ShowButton(panelType);
    }

    void OnDisable()
    {
        // Stops the repeat started in OnDoneGetChallengeData; after a re-enable IsInvoking returns
        // false, so the next challenge response starts it again.
        CancelInvoke("RepeatLastBetLogData");
    }

    void OnDoneGetChallengeResult(ArrayList result)
    {
        cacheResult = result;
        // When another tab is open, KetQuaButton draws this cached list later.
        if (panelType == DatCuoc.PanelType.KetQua)
        {
            InitKQ(result);
        }
    }

    void InitKQ(ArrayList result)
    {
        // Rows live under the first child of the panel's "Grid" child; that grid's parent holds
        // the UIScrollView reset below.
        Transform itemKQGrid = panelKQ.transform.Find("Grid").GetChild(0);
        for (int i = 0; i < itemKQGrid.childCount; i++)
        {
            Destroy(itemKQGrid.GetChild(i).gameObject);
        }
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode item = result[i] as JSONNode;
            GameObject kq = Instantiate(tempKQItem);
            // timestart is read as a double, truncated to long, converted from server time to
            // local time and shown as day, month, four-digit year and 12-hour time with AM/PM.
            kq.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)item["timestart"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
            kq.transform.GetChild(0).GetComponent<UILabel>().color = new Color32((byte)255, (byte)216, (byte)0, (byte)255);
            kq.transform.GetChild(1).GetComponent<UILabel>().text = item["name"].Value;
            kq.transform.GetChild(2).GetComponent<UILabel>().text = item["resulttext"].Value;
            kq.transform.GetChild(3).GetComponent<UILabel>().text = item["resultdetail"].Value;
            kq.transform.GetChild(3).GetComponent<UILabel>().color = new Color32((byte)255, (byte)216, (byte)0, (byte)255);
            kq.transform.GetChild(3).GetComponent<UILabel>().fontSize = 20;
            // SetParent keeps world scale by default, so localScale is reset to one after
            // reparenting.
            kq.transform.SetParent(itemKQGrid);
            kq.transform.GetChild(4).GetComponent<UI2DSprite>().color = new Color32((byte)170, (byte)133, (byte)174, (byte)255);
            kq.transform.localScale = Vector3.one;
        }
        itemKQGrid.GetComponent<UITable>().Reposition();
        itemKQGrid.parent.GetComponent<UIScrollView>().ResetPosition();
        // Once drawn, the cache is dropped so a later visit to this tab requests the results
        // again.
        cacheResult = null;
    }

    void OnDoneGetBetTop(ArrayList result)
    {
        // This callback serves the OnEnable request, BXHButton and all three filter buttons.
        cacheBetTop = result;
        if (panelType == DatCuoc.PanelType.BXH)
        {
            InitBXH(result);
        }
        // Runs even when the leaderboard tab is hidden, so a spinner started by a filter button
        // always ends on the response.
        panelLoading.StopLoad();
    }

    void InitBXH(ArrayList result)
    {
        Transform bxhGrid = panelBXH.transform.Find("Grid").GetChild(0);
        for (int i = 0; i < bxhGrid.childCount; i++)
        {
            Destroy(bxhGrid.GetChild(i).gameObject);
        }
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode item = result[i] as JSONNode;
            GameObject bxh = Instantiate(tempBXHItem);
            // The first two rows get a gold or silver sprite and an empty rank label; from the
            // third row on, the sprite is "plastic" and the label shows i + 1, so i = 2 shows "3".
            if (i < 2)
            {
                bxh.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                if (i == 0)
                {
                    bxh.transform.GetChild(3).GetComponent<UISprite>().spriteName = "gold";
                }
                else if (i == 1)
                {
                    bxh.transform.GetChild(3).GetComponent<UISprite>().spriteName = "silver";
                }
            }
            else
            {
                bxh.transform.GetChild(3).GetComponent<UISprite>().spriteName = "plastic";
                bxh.transform.GetChild(0).GetComponent<UILabel>().text = (i + 1) + string.Empty;
            }
            bxh.transform.GetChild(1).GetComponent<UILabel>().text = item["username"].Value;
            // reward is truncated from double to long before formatting.
            bxh.transform.GetChild(2).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)item["reward"].AsDouble);
            bxh.transform.SetParent(bxhGrid);
            bxh.transform.GetChild(4).GetComponent<UI2DSprite>().color = new Color32((byte)170, (byte)133, (byte)174, (byte)255);
            bxh.transform.localScale = Vector3.one;
        }

        bxhGrid.GetComponent<UITable>().Reposition();
        bxhGrid.parent.GetComponent<UIScrollView>().ResetPosition();
        cacheBetTop = null;
    }

    /// <summary>
    /// Not gated by panelType: each repeat clears and refills the latest-bets grid.
    /// </summary>
    void OnDoneGetLastBetLog(ArrayList result)
    {
        Transform lbGrid = scrollViewLB.transform.GetChild(0);
        for (int i = 0; i < lbGrid.childCount; i++)
        {
            Destroy(lbGrid.GetChild(i).gameObject);
        }
        // Destroy waits for the frame's end, so the old rows are taken out of the grid now and
        // Reposition lays out the new rows alone.
        lbGrid.DetachChildren();
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode item = result[i] as JSONNode;
            GameObject lb = Instantiate(tempLBItem);
            lb.transform.GetChild(0).GetComponent<UILabel>().text = item["username"].Value;
            // The NGUI colour tags "[rrggbb]…[-]" tint the money orange and the odds text, wrapped
            // in parentheses, cyan.
            lb.transform.GetChild(1).GetComponent<UILabel>().text = "[f1481a]" + CommonFunction.FormatMoney((long)item["money"].AsDouble) + "[-]";
            lb.transform.GetChild(2).GetComponent<UILabel>().text = "[1af1df](" + item["oddsdetail"].Value + ")[-]";
            lb.transform.SetParent(lbGrid);
            lb.transform.localScale = Vector3.one;
        }
        lbGrid.GetComponent<UITable>().Reposition();
        scrollViewLB.ResetPosition();
    }

    void OnDoneGetBetLog(ArrayList result)
    {
        cacheBetLog = result;
        if (panelType == DatCuoc.PanelType.LichSu)
        {
            InitBetLog(result);
        }
    }

    void InitBetLog(ArrayList result)
    {
        Transform lsGrid = panelLS.transform.Find("Grid").GetChild(0);
        for (int i = 0; i < lsGrid.childCount; i++)
        {
            Destroy(lsGrid.GetChild(i).gameObject);
        }
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode item = result[i] as JSONNode;
            GameObject ls = Instantiate(tempLSItem);
            ls.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)item["timesent"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
            ls.transform.GetChild(0).GetComponent<UILabel>().color = new Color32((byte)255, (byte)216, (byte)0, (byte)255);
            ls.transform.GetChild(1).GetComponent<UILabel>().text = item["note"].Value;
            ls.transform.GetChild(2).GetComponent<UILabel>().text = item["oddsdetail"].Value;
            ls.transform.GetChild(3).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)item["money"].AsDouble);
            ls.transform.GetChild(4).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)item["reward"].AsDouble);
            ls.transform.GetChild(5).GetComponent<UI2DSprite>().color = new Color32((byte)170, (byte)133, (byte)174, (byte)255);
            ls.transform.SetParent(lsGrid);
            ls.transform.localScale = Vector3.one;
        }
        lsGrid.GetComponent<UITable>().Reposition();
        lsGrid.parent.GetComponent<UIScrollView>().ResetPosition();
        cacheBetLog = null;
    }

    /// <summary>
    /// The challenge list is drawn whatever tab is open, and cacheChall keeps it for
    /// GetBetNameById.
    /// </summary>
    void OnDoneGetChallengeData(ArrayList result)
    {
        cacheChall = result;
        Transform csGrid = scrollView.transform.GetChild(0);
        for (int i = 0; i < csGrid.childCount; i++)
        {
            Destroy(csGrid.GetChild(i).gameObject);
        }
        scrollView.transform.GetChild(0).GetComponent<UITable>().Reposition();
        scrollView.ResetPosition();

        for (int i = 0; i < result.Count; i++)
        {
            JSONNode item = result[i] as JSONNode;
            ItemBida cs = Instantiate(tempCSItem);
            cs.InitItem(item);
            // Rows start at a fixed local position; their final place comes from the delayed
            // Reposition in ResetTableChallenge.
            cs.transform.parent = scrollView.transform.GetChild(0);
            cs.transform.localScale = Vector3.one;
            cs.transform.localPosition = new Vector3(-347.45f, 600);
        }

        // The delay lets the rows destroyed above leave the hierarchy at frame end, so the second
        // Reposition lays out only the new rows.
        Invoke("ResetTableChallenge", 0.1f);
        // The guard keeps a second repeat from stacking on each challenge response; the first run
        // is immediate, then every 10 seconds.
        if (!IsInvoking("RepeatLastBetLogData"))
        {
            InvokeRepeating("RepeatLastBetLogData", 0f, 10f);
        }
    }

    private void ResetTableChallenge()
    {
        scrollView.transform.GetChild(0).GetComponent<UITable>().Reposition();
        scrollView.ResetPosition();
    }

    void RepeatLastBetLogData()
    {
        poolAPI.ExecuteGetLastBetLogData(OnDoneGetLastBetLog, 0);
    }

    /// <summary>
    /// Searches the first element of cacheChall, taken as a JSONArray, for a matching "id" and
    /// returns its "name", or an empty string when none matches; cacheChall must already be set.
    /// </summary>
    string GetBetNameById(int id)
    {
        JSONArray lists = cacheChall[0] as JSONArray;
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i]["id"].AsInt == id)
            {
                return lists[i]["name"].Value;
            }
        }
        return string.Empty;
    }

    public void ChonSoButton()
    {
        // Clicking the tab already open returns at once, so its rows are not rebuilt.
        if (panelType == DatCuoc.PanelType.ChonSo) return;
        ShowPanel(DatCuoc.PanelType.ChonSo);
        ShowButton(DatCuoc.PanelType.ChonSo);
    }

    public void KetQuaButton()
    {
        if (panelType == DatCuoc.PanelType.KetQua) return;
        ShowPanel(DatCuoc.PanelType.KetQua);
        ShowButton(DatCuoc.PanelType.KetQua);

        // A cache is non-null only when data arrived while this tab was hidden and has not been
        // drawn yet.
        if (cacheResult != null)
        {
            InitKQ(cacheResult);
        }
        else
        {
            poolAPI.ExecuteGetChallengeResult(OnDoneGetChallengeResult, 0);
        }

    }

    public void LichSuButton()
    {
        if (panelType == DatCuoc.PanelType.LichSu) return;
        ShowPanel(DatCuoc.PanelType.LichSu);
        ShowButton(DatCuoc.PanelType.LichSu);
        if (null != cacheBetLog)
        {
            InitBetLog(cacheBetLog);
        }
        else
        {
            poolAPI.ExecuteGetBetLogData(OnDoneGetBetLog, 0);
        }
    }

    public void BXHButton()
    {
        if (panelType == DatCuoc.PanelType.BXH) return;
        ShowPanel(DatCuoc.PanelType.BXH);
        ShowButton(DatCuoc.PanelType.BXH);
        if (cacheBetTop != null)
        {
            InitBXH(cacheBetTop);
        }
        else
        {
            poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 0, 0);
        }
    }

    /// <summary>
    /// The three filter buttons reload the leaderboard with filter 0, 1 or 2; the rows are drawn
    /// only if the leaderboard tab is open, otherwise the response is cached.
    /// </summary>
    public void CaKiemButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 0, 0);
    }

    public void ThanhDeButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 0, 1);
    }

    public void ThanhLoButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 0, 2);
    }

    private void ShowPanel(DatCuoc.PanelType type)
    {
        // This is the only write to panelType, which the callbacks check; an enum value outside
        // the four cases sets the field but leaves every panel as it was.
        panelType = type;
        switch (type)
        {
            case DatCuoc.PanelType.ChonSo:
                panelCS.SetActive(true);
                panelKQ.SetActive(false);
                panelLS.SetActive(false);
                panelBXH.SetActive(false);

                break;
            case DatCuoc.PanelType.KetQua:
                panelCS.SetActive(false);
                panelKQ.SetActive(true);
                panelLS.SetActive(false);
                panelBXH.SetActive(false);

                break;
            case DatCuoc.PanelType.LichSu:
                panelCS.SetActive(false);
                panelKQ.SetActive(false);
                panelLS.SetActive(true);
                panelBXH.SetActive(false);

                break;
            case DatCuoc.PanelType.BXH:
                panelCS.SetActive(false);
                panelKQ.SetActive(false);
                panelLS.SetActive(false);
                panelBXH.SetActive(true);

                break;
        }
    }

    private void ShowButton(DatCuoc.PanelType type)
    {
        // Child 1 of each tab button is its highlight, turned on only for the current tab.
        switch (type)
        {
            case DatCuoc.PanelType.ChonSo:
                groupButton.Find("ChonSoButton").GetChild(1).gameObject.SetActive(true);
                groupButton.Find("KetQuaButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("LichSuButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("BXHButton").GetChild(1).gameObject.SetActive(false);


                break;
            case DatCuoc.PanelType.KetQua:
                groupButton.Find("ChonSoButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("KetQuaButton").GetChild(1).gameObject.SetActive(true);
                groupButton.Find("LichSuButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("BXHButton").GetChild(1).gameObject.SetActive(false);
                break;
            case DatCuoc.PanelType.LichSu:
                groupButton.Find("ChonSoButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("KetQuaButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("LichSuButton").GetChild(1).gameObject.SetActive(true);
                groupButton.Find("BXHButton").GetChild(1).gameObject.SetActive(false);
                break;
            case DatCuoc.PanelType.BXH:
                groupButton.Find("ChonSoButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("KetQuaButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("LichSuButton").GetChild(1).gameObject.SetActive(false);
                groupButton.Find("BXHButton").GetChild(1).gameObject.SetActive(true);
                break;
        }
    }
}
