/*
 * Drives a four-tab football betting screen: open matches to bet on, match results, the player's
 * bet history and a leaderboard. On enable it sends four PoolAPI requests and shows the match tab.
 * Each callback stores its list in a cache field and builds rows only if its tab is on screen;
 * otherwise the cached list is built when that tab's button is pressed. Each build clears its
 * cache afterwards, so returning to a tab later sends a fresh request. Once the match list
 * arrives, a timer refreshes the recent-bets ticker every ten seconds until the component is
 * disabled.
 */
using UnityEngine;
using System.Collections;
using socketplugin;
using SimpleJSON;

public class BongDa : MonoBehaviour
{
    /// <summary>
    /// Row prefabs cloned once per entry. Each build writes to fixed child indices of its clone, so
    /// reordering a prefab's children breaks that row's setup.
    /// </summary>
    public GameObject tempLBItem;
    public ItemBongDa tempCSItem;
    public GameObject tempKQItem;
    public GameObject tempLSItem;
    public GameObject tempBXHItem;

    /// <summary>
    /// Match rows go into the first child of this view, which must carry a UITable; scrollViewLB
    /// plays the same role for the recent-bets ticker.
    /// </summary>
    public UIScrollView scrollView;
    public Transform groupPanel;
    public UIScrollView scrollViewLB;
    public PanelLoading panelLoading;

    private PoolAPI poolAPI;

    private GameObject panelCS;
    private GameObject panelKQ;
    private GameObject panelLS;
    private GameObject panelBXH;
    private Transform groupButton;

    /// <summary>
    /// Last list received for each tab. Non-null means a response arrived while its tab was hidden
    /// and has not been built yet.
    /// </summary>
    private ArrayList cacheChall;
    private ArrayList cacheBetLog;
    private ArrayList cacheBetTop;
    private ArrayList cacheResult;

    /// <summary>
    /// Tab currently on screen. Only ShowPanel sets it, and the result callbacks check it to decide
    /// whether to build now or just cache.
    /// </summary>
    private DatCuoc.PanelType panelType;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // groupPanel must have children named exactly ChonSo, KetQua, LichSu, BXH and GroupButton;
        // Find returns null otherwise and the .gameObject access throws.
        panelCS = groupPanel.Find("ChonSo").gameObject;
        panelKQ = groupPanel.Find("KetQua").gameObject;
        panelLS = groupPanel.Find("LichSu").gameObject;
        panelBXH = groupPanel.Find("BXH").gameObject;

        groupButton = groupPanel.Find("GroupButton");

        // Takes the first active PoolAPI in the scene; if there is none, the requests in OnEnable
        // fail.
        poolAPI = FindObjectOfType<PoolAPI>();
    }

    private void OnEnable()
    {
        // All four requests are sent on every enable, so the caches are refilled each time the
        // screen opens.
        poolAPI.ExecuteGetChallengeData(OnDoneGetChallengeData, 1);
        poolAPI.ExecuteGetChallengeResult(OnDoneGetChallengeResult, 1);
        poolAPI.ExecuteGetBetLogData(OnDoneGetBetLog, 1);
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 1, 0);

        // Every enable starts on the match tab, whatever tab was open when the screen was last
        // closed.
        panelType = DatCuoc.PanelType.ChonSo;
        ShowPanel(panelType);
        ShowButton(panelType);
    }

    private void OnDisable()
    {
        // Stops the ticker refresh; OnDoneGetChallengeData starts it again after the next enable.
        CancelInvoke("RepeatLastBetLogData");
    }

    private void OnDoneGetChallengeResult(ArrayList result)
    {
        cacheResult = result;
        if (panelType == DatCuoc.PanelType.KetQua)
            InitKQ(result);
    }

    private void InitKQ(ArrayList result)
    {
        // Result rows live in the first child of "Grid", which carries the UITable; that child's
        // parent holds the UIScrollView reset below.
        var panel = panelKQ.transform.Find("Grid").GetChild(0);

        // Destroy is deferred to the end of the frame, so childCount does not shrink during this
        // loop and every old row is visited.
        for (int i = 0; i < panel.childCount; i++)
            Destroy(panel.GetChild(i).gameObject);

        for (int i = 0; i < result.Count; i++)
        {
            var node = result[i] as JSONNode;
            var item = Instantiate(tempKQItem) as GameObject;
            // The server time is truncated to a whole number before conversion and shown on a
            // 12-hour clock with AM/PM.
            item.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)node["timestart"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
            item.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 216, 0, 255);
            item.transform.GetChild(1).GetComponent<UILabel>().text = node["name"].Value;
            item.transform.GetChild(2).GetComponent<UILabel>().text = node["resulttext"].Value;
            item.transform.GetChild(3).GetComponent<UILabel>().text = node["resultdetail"].Value;
            item.transform.GetChild(3).GetComponent<UILabel>().color = new Color32(255, 216, 0, 255);
            item.transform.GetChild(3).GetComponent<UILabel>().fontSize = 20;

            // SetParent keeps the world transform, which rescales the clone to match the parent's
            // scale; resetting localScale to one undoes that.
            item.transform.SetParent(panel);
            item.transform.GetChild(4).GetComponent<UI2DSprite>().color = new Color32(170, 133, 174, 255);
            item.transform.localScale = Vector3.one;
        }

        panel.GetComponent<UITable>().Reposition();
        panel.parent.GetComponent<UIScrollView>().ResetPosition();

        // Clearing the cache means the next visit to this tab requests fresh results instead of
        // reusing this list.
        cacheResult = null;
    }

    private void OnDoneGetBetTop(ArrayList result)
    {
        cacheBetTop = result;
        if (panelType == DatCuoc.PanelType.BXH)
            InitBXH(result);

        // Runs for every leaderboard response, including those from the three filter buttons,
        // which is what hides their loading overlay.
        panelLoading.StopLoad();
    }

    private void InitBXH(ArrayList result)
    {
        var panel = panelBXH.transform.Find("Grid").GetChild(0);

        for (int i = 0; i < panel.childCount; i++)
            Destroy(panel.GetChild(i).gameObject);

        for (int i = 0; i < result.Count; i++)
        {
            var node = result[i] as JSONNode;
            var item = Instantiate(tempBXHItem) as GameObject;

            // The first two rows show a gold or silver sprite and no rank number; from the third
            // row on a plain sprite is shown with the 1-based rank, so i = 2 shows "3".
            if (i < 2)
            {
                item.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                if (i == 0)
                    item.transform.GetChild(3).GetComponent<UISprite>().spriteName = "gold";
                else if (i == 1)
                    item.transform.GetChild(3).GetComponent<UISprite>().spriteName = "silver";
            }
            else
            {
                item.transform.GetChild(3).GetComponent<UISprite>().spriteName = "plastic";
                item.transform.GetChild(0).GetComponent<UILabel>().text = (i + 1) + string.Empty;
            }

            item.transform.GetChild(1).GetComponent<UILabel>().text = node["username"].Value;
            item.transform.GetChild(2).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["reward"].AsDouble);

            item.transform.SetParent(panel);
            item.transform.GetChild(4).GetComponent<UI2DSprite>().color = new Color32(170, 133, 174, 255);
            item.transform.localScale = Vector3.one;
        }

        panel.GetComponent<UITable>().Reposition();
        panel.parent.GetComponent<UIScrollView>().ResetPosition();

        cacheBetTop = null;
    }

    /// <summary>
    /// Ticker callback, called every ten seconds. It is not cached or tab-gated, so it rebuilds the
    /// ticker even while another tab is shown.
    /// </summary>
    private void OnDoneGetLastBetLog(ArrayList result)
    {
        var panel = scrollViewLB.transform.GetChild(0);
        for (int i = 0; i < panel.childCount; i++)
            Destroy(panel.GetChild(i).gameObject);

        for (int i = 0; i < result.Count; i++)
        {
            var node = result[i] as JSONNode;
            var item = Instantiate(tempLBItem) as GameObject;

            item.transform.GetChild(0).GetComponent<UILabel>().text = node["username"].Value;
            // Money and odds are wrapped in NGUI colour markup; the closing [-] restores the
            // label's default colour.
            item.transform.GetChild(1).GetComponent<UILabel>().text = "[f1481a]" + CommonFunction.FormatMoney((long)node["money"].AsDouble) + "[-]";
            item.transform.GetChild(2).GetComponent<UILabel>().text = "[1af1df](" + node["oddsdetail"].Value + ")[-]";
            item.transform.SetParent(panel);
            item.transform.localScale = Vector3.one;
        }

        panel.GetComponent<UITable>().Reposition();
        scrollViewLB.ResetPosition();
    }

    private void OnDoneGetBetLog(ArrayList result)
    {
        cacheBetLog = result;
        if (panelType == DatCuoc.PanelType.LichSu)
            InitBetLog(result);
    }

    private void InitBetLog(ArrayList result)
    {
        var panel = panelLS.transform.Find("Grid").GetChild(0);

        for (int i = 0; i < panel.childCount; i++)
            Destroy(panel.GetChild(i).gameObject);

        for (int i = 0; i < result.Count; i++)
        {
            var node = result[i] as JSONNode;
            var item = Instantiate(tempLSItem) as GameObject;

            item.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)node["timesent"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
            item.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 216, 0, 255);
            item.transform.GetChild(1).GetComponent<UILabel>().text = node["note"].Value;
            item.transform.GetChild(2).GetComponent<UILabel>().text = node["oddsdetail"].Value;
            item.transform.GetChild(3).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["money"].AsDouble);
            item.transform.GetChild(4).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["reward"].AsDouble);
            item.transform.GetChild(5).GetComponent<UI2DSprite>().color = new Color32(170, 133, 174, 255);
            item.transform.SetParent(panel);
            item.transform.localScale = Vector3.one;
        }

        panel.GetComponent<UITable>().Reposition();
        panel.parent.GetComponent<UIScrollView>().ResetPosition();

        cacheBetLog = null;
    }

    /// <summary>
    /// Unlike the other callbacks, the match list is built at once whatever tab is shown, so the
    /// match panel is already filled when ChonSoButton reveals it.
    /// </summary>
    private void OnDoneGetChallengeData(ArrayList result)
    {
        cacheChall = result;

        var panel = scrollView.transform.GetChild(0);
        for (int i = 0; i < panel.childCount; i++)
            Destroy(panel.GetChild(i).gameObject);

        for (int i = 0; i < result.Count; i++)
        {
            var node = result[i] as JSONNode;
            var item = Instantiate(tempCSItem) as ItemBongDa;
            item.InitItem(node);
            item.transform.parent = scrollView.transform.GetChild(0);
            item.transform.localScale = Vector3.one;
            // A fixed starting position for each new row; the delayed table reposition below moves
            // the rows to their final places.
            item.transform.localPosition = new Vector3(-347.45f, 600f);
        }

        // The reposition is delayed briefly so the rows destroyed above are really gone and do not
        // take up slots in the table.
        Invoke("ResetTableChallege", .1f);

        // The guard keeps repeated match-list responses from stacking several timers; the zero
        // delay fetches the ticker at once, then every ten seconds.
        if (!IsInvoking("RepeatLastBetLogData"))
            InvokeRepeating("RepeatLastBetLogData", 0, 10f);
    }

    private void ResetTableChallege()
    {
        scrollView.transform.GetChild(0).GetComponent<UITable>().Reposition();
        scrollView.ResetPosition();
    }

    private void RepeatLastBetLogData()
    {
        poolAPI.ExecuteGetLastBetLogData(OnDoneGetLastBetLog, 1);
    }

    /// <summary>
    /// Hiển thị panel chọn sỏ
    /// </summary>
	public void ChonSoButton()
    {
        // Returns early if the match tab is already shown. No data is reloaded here, because the
        // match list is built only when its data arrives.
        if (panelType == 0)
            return;

        ShowPanel(DatCuoc.PanelType.ChonSo);
        ShowButton(DatCuoc.PanelType.ChonSo);
    }

    /// <summary>
    /// Hiển thị panel kết quả
    /// </summary>
    public void KetQuaButton()
    {
        if (panelType == DatCuoc.PanelType.KetQua)
            return;

        ShowPanel(DatCuoc.PanelType.KetQua);
        ShowButton(DatCuoc.PanelType.KetQua);
        // Reuses a response that came while the tab was hidden; otherwise it requests one, and the
        // callback builds it because panelType is now KetQua.
        if (cacheResult != null)
            InitKQ(cacheResult);
        else
            poolAPI.ExecuteGetChallengeResult(OnDoneGetChallengeResult, 1);
    }

    /// <summary>
    /// Hiển thị panel lịch sử
    /// </summary>
	public void LichSuButton()
    {
        if (panelType == DatCuoc.PanelType.LichSu)
            return;

        ShowPanel(DatCuoc.PanelType.LichSu);
        ShowButton(DatCuoc.PanelType.LichSu);
        if (cacheBetLog != null)
            InitBetLog(cacheBetLog);
        else
            poolAPI.ExecuteGetBetLogData(OnDoneGetBetLog, 1);
    }

    /// <summary>
    /// Hiển thị panel bảng xếp hạng
    /// </summary>
	public void BXHButton()
    {
        if (panelType == DatCuoc.PanelType.BXH)
            return;

        ShowPanel(DatCuoc.PanelType.BXH);
        ShowButton(DatCuoc.PanelType.BXH);

        // Same cache-or-fetch rule as the results tab; a fetch here also runs StopLoad in the
        // callback, which is harmless when no overlay is showing.
        if (cacheBetTop != null)
            InitBXH(cacheBetTop);
        else
            poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 1, 0);
    }

    /// <summary>
    /// Reloads the leaderboard with third argument 0, the same one OnEnable and BXHButton use. The
    /// overlay stays up until OnDoneGetBetTop, which rebuilds rows only if the leaderboard tab is
    /// shown.
    /// </summary>
    public void CaKiemButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 1, 0);
    }

    /// <summary>
    /// Same as CaKiemButton but with third argument 1.
    /// </summary>
    public void ThanhDeButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 1, 1);
    }

    /// <summary>
    /// Same as CaKiemButton but with third argument 2.
    /// </summary>
    public void ThanhLoButton()
    {
        panelLoading.StartLoading();
        poolAPI.ExecuteGetBetTopData(OnDoneGetBetTop, 1, 2);
    }

    #region Show panel

    /// <summary>
    /// Sets panelType for every value it gets, then leaves exactly one of the four panels active
    /// for the four known tabs; any other value changes panelType but no panel.
    /// </summary>
    private void ShowPanel(DatCuoc.PanelType type)
    {
        this.panelType = type;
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

    /// <summary>
    /// Each tab button's child at index 1 acts as its selected marker; the pressed tab's marker is
    /// turned on and the other three off.
    /// </summary>
    private void ShowButton(DatCuoc.PanelType type)
    {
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

    #endregion
}
