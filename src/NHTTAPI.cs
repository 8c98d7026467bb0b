/*
 * Runs a Unity panel that shows a ranked winners list, a reward settings list and the player's
 * money. On Start it asks PoolAPI for both lists, passing a cache callback and a completion
 * callback for each; both callbacks rebuild the same grid, clearing its old rows first. It
 * registers itself as the messenger's money listener in Awake and unregisters in OnDestroy. A
 * money update only sets a flag, and the next Update rewrites the label.
 */
using System.Collections;
using socketplugin;
using SimpleJSON;
using UnityEngine;

public class NHTTAPI : MonoBehaviour,updatemoneyslotmenuListener {
    private PoolAPI poolAPI;
    public NoHuThanTaiItemTop itemGridRank, itemGridReward;
    public UIGrid gridRank, gridReward;
    public UILabel moneyPlayer;
    /// <summary>
    /// Set by updatemoney and cleared by Update once the label has been refreshed.
    /// </summary>
    private bool iSlotMoney = false;
    void Awake() {
        ShareNetWork.session.itsMessenger.setUpdateMoneySlotMenu(this);
        poolAPI = FindObjectOfType<PoolAPI>();
    }

    void OnDestroy() {
        ShareNetWork.session.itsMessenger.setUpdateMoneySlotMenu(null);
    }

    void Start() {
        poolAPI.ExecuteSlotTop(this.OnDoneCacheNoHuThanTaiTop,OnDoneNoHuThanTaiTop,5);
        
        poolAPI.ExecuteAdwardVideoPocker(OnDoneCacheNoHuThanTaiSuget, OnDoneNoHuThanTaiSuget);
        moneyPlayer.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
    }

    void Update() {
        if (iSlotMoney) {
            iSlotMoney = false;
            moneyPlayer.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
        }
    }

    private void OnDoneNoHuThanTaiTop(ArrayList list) {
        InitGridRank(list);
    }
    private void OnDoneCacheNoHuThanTaiTop(ArrayList list) {
        InitGridRank(list);
    }
    private void InitGridRank(ArrayList list) {
        ClearItemsRank();
        for (int i = 0; i < list.Count; i++) {
            // Each entry is turned into text and parsed as JSON, and the rank shown is i+1, so the
            // first entry displays 1.
            var node = JSONNode.Parse(list[i].ToString());
            string name = node["username"].Value;
            string num = node["reward"].Value;
            NoHuThanTaiItemTop noHuThanTai = Instantiate(itemGridRank);
            noHuThanTai.setItem(i+1, name, num);
            gridRank.AddChild(noHuThanTai.transform);
            noHuThanTai.transform.localScale = Vector3.one;
            noHuThanTai.transform.localPosition = new Vector3(noHuThanTai.transform.localPosition.x,noHuThanTai.transform.localPosition.y ,0);
        }
        gridRank.Reposition();
        // A cached result and a fresh result can arrive close together, so any pending reset is
        // cancelled and only one runs, 0.2 seconds after the last rebuild.
        CancelInvoke("DelayRankReset");
        Invoke("DelayRankReset", 0.2f);
    }
    private void DelayRankReset() {
        gridRank.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    private void OnDoneNoHuThanTaiSuget(ArrayList lst) {
        InitGridReward(lst);
    }
    private void OnDoneCacheNoHuThanTaiSuget(ArrayList lst) {
        InitGridReward(lst);
    }
    private void InitGridReward(ArrayList lst) {
        ClearItemsReward();
        if (lst.Count == 0) {
            return;
        }
        // Only the first element is read, and the rows come from its path
        // data[0].setting[0].betGold, one row per name and value pair.
        var data = lst[0] as JSONNode;
        var obj = data[0]["setting"][0]["betGold"];
        for (int i = 0; i < obj.Count; i++) {
            NoHuThanTaiItemTop noHuThanTai = Instantiate(itemGridReward);
            noHuThanTai.setItem(obj[i]["name"].Value, obj[i]["value"].Value);
            gridReward.AddChild(noHuThanTai.transform);
            noHuThanTai.transform.localScale = Vector3.one;
            noHuThanTai.transform.localPosition = new Vector3(noHuThanTai.transform.localPosition.x, noHuThanTai.transform.localPosition.y, 0);
        }
    }
    public void ClearItemsRank() {
        int children = gridRank.transform.childCount;
        // Destroy takes effect later, so the children stay in place and index i still reaches each
        // original child.
        for (int i = 0; i < children; ++i)
            Destroy(gridRank.transform.GetChild(i).gameObject);
        gridRank.GetChildList().Clear();
    }
    public void ClearItemsReward() {
        int children = gridReward.transform.childCount;
        for (int i = 0; i < children; ++i)
            Destroy(gridReward.transform.GetChild(i).gameObject);
        gridReward.GetChildList().Clear();
    }

    public void updatemoney() {
        iSlotMoney = true;
    }
}
