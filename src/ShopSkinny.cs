/*
 * Shows the stick shop list. Start takes sprites from SkinnyCache and requests data through
 * PoolAPI; cached rows fill skinnyData and build the list, and server rows later rebind it.
 * Ownership is parsed from ShareNetWork.player.liststick into currStore, currSpinnyUsed and
 * per-stick remaining time, which a once-per-second timer counts down, dropping expired sticks and
 * rebuilding. Buy and use clicks send socket requests with this object as listener, and the
 * callbacks set flags that Update applies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

using socketplugin;

public class ShopSkinny : MonoBehaviour, shopListener
{
    private PoolAPI poolAPI;
    public GameObject scrollViewBuySpinny;

    private PanelLoading panelLoading;

    /// <summary>
    /// Cached stick rows in their received order. RefreshSkinnyData sorts and filters a copy, so
    /// this list is never trimmed.
    /// </summary>
    private ArrayList skinnyData = new ArrayList();
    /// <summary>
    /// Ids the player owns but is not using; ChangeSkinnyUsed swaps the used id in and out.
    /// </summary>
    public List<int> currStore = new List<int>();
    public List<int> keyTimeLeft = new List<int>();
    /// <summary>
    /// Remaining time per id in ticks; keyTimeLeft holds the same ids and gives the timer its
    /// order.
    /// </summary>
    public Dictionary<int, long> timeLeftSkinny = new Dictionary<int, long>();

    public Sprite[] spinnis;

    private NotiMessage notiMessage;
    private int currIdBuySpinny = -1;
    private int idUsedSkinny;
    private int idBoughtSkinny;
    private GameObject objectUsedSkinnyClicked;
    /// <summary>
    /// Id of the stick in use; 4 until liststick or a callback changes it.
    /// </summary>
    public int currSpinnyUsed = 4;
    private bool isDoneUsedSkinny;
    private bool isErrorItemShop;
    private bool isErrorUsedSkinny;
    private bool isDoneBuySkinnyShop;
    private int indexKeepBuy = -1;

    private string messageErrorShop = string.Empty;


    void Start() {
        poolAPI = FindObjectOfType<PoolAPI>();
        SkinnyCache skinnyCache = FindObjectOfType<SkinnyCache>();
        // SkinnyCache must exist in the scene, otherwise this throws a null reference.
        spinnis = skinnyCache.skinies;
        InitItemBuySkinny();
    }

    void Update() {
        if (isDoneBuySkinnyShop) {
            isDoneBuySkinnyShop = false;
            print(DefineLanguage.NotifyBuySkinnySuccess[GlobalVariable.Instance.indexLanguage]);
            // A bought stick becomes the used one and is also added to currStore before the list
            // is rebuilt.
            currSpinnyUsed = idBoughtSkinny;
            currStore.Add(idBoughtSkinny);
            RefreshSkinnyData();
            EightBallClientGamePlay.isdoistick = true;
        }
        if (isDoneUsedSkinny) {
            isDoneUsedSkinny = false;
            // A destroyed GameObject compares as false in Unity, so a vanished row only prints a
            // notice, but the swap of used ids still happens.
            if (objectUsedSkinnyClicked) {
                ChangeButtonUsedSkinny(objectUsedSkinnyClicked);
            } else {
                print(DefineLanguage.NotifyErrorUseSkinny[GlobalVariable.Instance.indexLanguage]);
            }
            ChangeSkinnyUsed(idUsedSkinny);
            EightBallClientGamePlay.isdoistick = true;
        }
        // Both error kinds share messageErrorShop and one message box.
        if (isErrorItemShop || isErrorUsedSkinny) {
            isErrorItemShop = isErrorUsedSkinny = false;
            MessageGameplayControl.messagetext = messageErrorShop;
            MessageGameplayControl.iscallopenmessage = true;
        }
    }

    #region Handler Buy Spinny
    public void InitItemBuySkinny() {
        // Skips the request once data has loaded.
        if (skinnyData != null && skinnyData.Count > 0) return;
        poolAPI.ExecuteSkinny(OnDoneLoadDataCacheSkinny, OnDoneLoadDataSkinnySV);
    }
    
    private void OnDoneLoadDataCacheSkinny(ArrayList result) {
        print("Skinny Cache Data");
		// result[0] must be a JSON array; each element is appended, so a second call would
		// duplicate rows.
		JSONNode node = result[0] as JSONNode;
		for (int i = 0; i < node.Count; i++) {
        	skinnyData.Add(node[i]);
        }
        RefreshSkinnyData();
    }

    private void OnDoneLoadDataSkinnySV(ArrayList result) {
        print("Skinny Recall Data");
        InfiniteListPopulator infinityListScroll = scrollViewBuySpinny.GetComponent<InfiniteListPopulator>();
        // Server rows are rebound directly and not stored in skinnyData; the next
        // RefreshSkinnyData still rebuilds from the cached rows.
        infinityListScroll.ReBindData(ConvertSkinnyFromJSon(result));
    }
    #endregion

    #region Data Processing Skinny
    /// <summary>
    /// Same conversion as the cache path, followed by the same sort and regrouping.
    /// </summary>
    private ArrayList ConvertSkinnyFromJSon(ArrayList listData) {
        ArrayList dataSkinny = new ArrayList();
		JSONNode node = listData[0] as JSONNode;
		for (int i = 0; i < node.Count; i++) {
        	dataSkinny.Add(node[i]);
        }
        SortDataSkinny(dataSkinny);
        RefineDataSkinny(dataSkinny);
        return dataSkinny;
    }

    /// <summary>
    /// For example, switching from 4 to 7 removes 7 from currStore (a no-op if absent), adds 4 and
    /// sets the current id to 7.
    /// </summary>
    private void ChangeSkinnyUsed(int id) {
        currStore.Remove(id);  //<  Có thì xóa
        currStore.Add(currSpinnyUsed);
        currSpinnyUsed = id;
    }

    /// <summary>
    /// Rows are children of the scroll view's first child, and itemType 2 marks the in-use row. The
    /// first such row flips its child-4 buttons (1 on, 2 off) and becomes type 1, then the clicked
    /// row gets the reverse.
    /// </summary>
    private void ChangeButtonUsedSkinny(GameObject currSkinnyUsed) {
        for (int i = 0; i < scrollViewBuySpinny.transform.GetChild(0).childCount; i++) {
            if (scrollViewBuySpinny.transform.GetChild(0).GetChild(i).GetComponent<InfiniteItemBehavior>().itemType == 2) {
                scrollViewBuySpinny.transform.GetChild(0).GetChild(i).GetChild(4).GetChild(1).gameObject.SetActive(true);
                scrollViewBuySpinny.transform.GetChild(0).GetChild(i).GetChild(4).GetChild(2).gameObject.SetActive(false);
                scrollViewBuySpinny.transform.GetChild(0).GetChild(i).GetComponent<InfiniteItemBehavior>().itemType = 1;
                break;
            }
        }
        currSkinnyUsed.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
        currSkinnyUsed.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
        currSkinnyUsed.GetComponent<InfiniteItemBehavior>().itemType = 2;
    }

    private void RefreshSkinnyData() {
        // Ownership is reloaded first because RefineDataSkinny groups rows by currStore and
        // currSpinnyUsed.
        LoadStoreSkinny();
        InfiniteListPopulator infinityListScroll = scrollViewBuySpinny.GetComponent<InfiniteListPopulator>();
        infinityListScroll.shopObj = gameObject;
        infinityListScroll.onDoneLoadData = OnDoneLoadDataSkinny;
        ArrayList shownSkinny = new ArrayList(skinnyData);
        SortDataSkinny(shownSkinny);
        RefineDataSkinny(shownSkinny);
        infinityListScroll.listItemsScrollView = shownSkinny;
        infinityListScroll.scrollViewType = InfiniteListPopulator.ScrollViewType.SkinnyInGame;
        infinityListScroll.StartDemo();
    }

    private void FilterItemCanBuy() {
    }

    private void LoadStoreSkinny() {
        // Entries are separated by ':' and have the form "id&flag&time"; flag 0 is owned and flag
        // 1 is in use. For example, "3&0&60000:4&1&0" puts 3 in currStore and makes 4 current. An
        // entry with fewer than three parts throws.
        string[] str = ShareNetWork.player.liststick.Split(':');
        timeLeftSkinny.Clear();
        keyTimeLeft.Clear();
        for (int i = 0; i < str.Length; i++) {
            if (str[i] == null || str[i] == string.Empty) continue;
            if (str[i].Split('&')[1] == "0") {
                // currStore is never cleared here; an id already held is not added again.
                int ownedId = int.Parse(str[i].Split('&')[0]);
                if (!currStore.Contains(ownedId)) currStore.Add(ownedId);
            }
            if (str[i].Split('&')[1] == "1") {
                currSpinnyUsed = int.Parse(str[i].Split('&')[0]);
            }

            long timeLeft = long.Parse(str[i].Split('&')[2]);
            // Time is taken as milliseconds (×10000 ticks), so 60000 becomes 600,000,000 ticks,
            // and CommonFunction.TimeFromLogin() is then subtracted from that tick count.
            TimeSpan total = new TimeSpan(timeLeft * 10000);
            total = new TimeSpan(total.Ticks - CommonFunction.TimeFromLogin());
            timeLeft = total.Ticks;
            // Only positive remaining times are tracked, and never for id "1".
            if (timeLeft > 0 && str[i].Split('&')[0] != "1") {
                timeLeftSkinny.Add(int.Parse(str[i].Split('&')[0]), timeLeft);
                keyTimeLeft.Add(int.Parse(str[i].Split('&')[0]));
            }
        }

        // Cancelling first keeps repeated refreshes from stacking several one-second timers.
        CancelInvoke("CalculateTimeLeftSkinny");
        InvokeRepeating("CalculateTimeLeftSkinny", 0f, 1f);
    }
    #endregion

    #region Data Format Skinny
    void OnDoneLoadDataSkinny() {
    }

    /// <summary>
    /// Exchange sort, ascending by "level"; the order of rows with equal level is not guaranteed.
    /// For example, levels [3,1,2] become [1,2,3].
    /// </summary>
    private void SortDataSkinny(ArrayList dataSkinny) {
        for (int i = 0; i < dataSkinny.Count - 1; i++) {
            for (int j = i + 1; j < dataSkinny.Count; j++) {
                JSONNode first = dataSkinny[i] as JSONNode;
                JSONNode last = dataSkinny[j] as JSONNode;
                if (last["level"].AsInt < first["level"].AsInt) {
                    var temp = dataSkinny[j];
                    dataSkinny[j] = dataSkinny[i];
                    dataSkinny[i] = temp;
                }
            }
        }
    }

    private void RefineDataSkinny(ArrayList dataSkinny) {
        ArrayList skinnyStored = new ArrayList();
        ArrayList skinnyHot = new ArrayList();
        ArrayList skinnyVip = new ArrayList();
        ArrayList skinny = new ArrayList();
        ArrayList skinnySale = new ArrayList();
        // PlayerPrefs.GetInt returns 0 when the key is unset, so the tutorial branch also runs on
        // first launch.
        int isTutorial = PlayerPrefs.GetInt("TutorialStatus");
        // Needs at least two rows, otherwise indexing at 1 throws.
        JSONNode skinnyDefault = dataSkinny[1] as JSONNode;

        if (isTutorial == 0) {
            int index = 1;
            for (int i = 1; i < dataSkinny.Count; i++) {
                JSONNode stick = dataSkinny[i] as JSONNode;
                // Picks the cheapest stick with a jewel price above zero; if none is cheaper,
                // index stays 1 and the candidate there is removed.
                if (stick["jewel"].AsDouble < skinnyDefault["jewel"].AsDouble && stick["jewel"].AsDouble > 0) {
                    skinnyDefault = stick;
                    index = i;
                }
            }
            // Element 0 is never a candidate, since the search starts at 1.
            dataSkinny.RemoveAt(index);
        }

        // The first matching test wins, e.g. an owned VIP stick goes to the stored group.
        for (int i = 0; i < dataSkinny.Count; i++) {
            JSONNode node = dataSkinny[i] as JSONNode;
            if (currStore.Contains(node["id"].AsInt) || currSpinnyUsed == node["id"].AsInt) {
                skinnyStored.Add(dataSkinny[i]);
            } else if (node["vip"].AsInt != 0) {
                skinnyVip.Add(node);
            } else if (node["hot"].AsInt == 1) {
                skinnyHot.Add(node);
            } else if (node["onsale"].AsInt != 100) {
                skinnySale.Add(node);
            } else {
                skinny.Add(node);
            }
        }
        dataSkinny.Clear();

        // Only affordable rows from the non-stored groups are kept. Inserting back-to-front at 0
        // keeps each group's order and places later groups above, giving top-down: default,
        // stored, hot, sale, VIP, plain.
        for (int i = skinny.Count - 1; i >= 0; i--) {
            bool check = CheckEnoughMoneyOrDiamond(skinny[i] as JSONNode);
            if (check) {
                dataSkinny.Insert(0, skinny[i]);
            }
        }
        for (int i = skinnyVip.Count - 1; i >= 0; i--) {
            bool check = CheckEnoughMoneyOrDiamond(skinnyVip[i] as JSONNode);
            if (check) {
                dataSkinny.Insert(0, skinnyVip[i]);
            }
        }
        for (int i = skinnySale.Count - 1; i >= 0; i--) {
            bool check = CheckEnoughMoneyOrDiamond(skinnySale[i] as JSONNode);
            if (check) {
                dataSkinny.Insert(0, skinnySale[i]);
            }
        }
        for (int i = skinnyHot.Count - 1; i >= 0; i--) {
            bool check = CheckEnoughMoneyOrDiamond(skinnyHot[i] as JSONNode);
            if (check) {
                dataSkinny.Insert(0, skinnyHot[i]);
            }
        }
        for (int i = skinnyStored.Count - 1; i >= 0; i--) {
            dataSkinny.Insert(0, skinnyStored[i]);
        }
        //  Nếu là lần đầu chơi sẽ hiện sẵn giỏ cho người dùng lựa
        if (isTutorial == 0) {
            dataSkinny.Insert(0, skinnyDefault);
        }
    }

    /// <summary>
    /// Rejects a stick whose level is above the level derived from the player's xp, or whose
    /// non-zero money or jewel price exceeds the balance; a balance equal to the price passes.
    /// </summary>
    private bool CheckEnoughMoneyOrDiamond(JSONNode node) {
        if (node["level"].AsInt > CommonFunction.GetLevel(ShareNetWork.player.xp)) {
            return false;
        }
        if (node["money"].AsDouble != 0) {
            if (ShareNetWork.player.money < node["money"].AsDouble) {
                return false;
            }
        }
        if (node["jewel"].AsDouble != 0) {
            if (ShareNetWork.player.jewel < node["jewel"].AsDouble) {
                return false;
            }
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Runs every second and subtracts 10,000,000 ticks (one second). An expired id is removed from
    /// all three collections and the list is rebuilt.
    /// </summary>
    private void CalculateTimeLeftSkinny() {
        for (int i = 0; i < keyTimeLeft.Count; i++) {
            if (timeLeftSkinny[keyTimeLeft[i]] > 0) {
                timeLeftSkinny[keyTimeLeft[i]] -= 10000000;
            } else {
                currStore.Remove(keyTimeLeft[i]);
                timeLeftSkinny.Remove(keyTimeLeft[i]);
                keyTimeLeft.Remove(keyTimeLeft[i]);
               
                RefreshSkinnyData();
            }
        }
    }

    #region User Defined

    public void ReceiveMessageBuySpinny(GameObject obj) {
        // Names look like "x-gold-12": part 1 picks the currency and part 2 is the id. Price and
        // row index come from InfiniteItemBehavior two parents up.
        string[] nameSkinnyClicked = obj.name.Split(new char[] { '-' });
        idBoughtSkinny = int.Parse(nameSkinnyClicked[2]);
		indexKeepBuy = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().itemNumber;
        int priceNewSkinny = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().totalPrice;
        if (nameSkinnyClicked[1].Equals("gold")) {
            // Gold needs money strictly above the price, while jewels only need to be at least the
            // price. In tutorial mode a shortfall just prints a notice.
            if (ShareNetWork.player.money <= priceNewSkinny) {
                if (PlayerPrefs.GetInt("TutorialStatus") == 0) {
                    print(DefineLanguage.NotifyClickTutorial[GlobalVariable.Instance.indexLanguage]);
                } else {
                    ButtonBuyGold();
                    print(DefineLanguage.NotifyNotEnoughGold[GlobalVariable.Instance.indexLanguage]);
                }
                return;
            } else {
                socketplugin.ShareNetWork.centersenddata.callmuagay(this, idBoughtSkinny);
            }
        } else {
            if (ShareNetWork.player.jewel < priceNewSkinny) {
                print(DefineLanguage.NotifyNotEnoughDiamond[GlobalVariable.Instance.indexLanguage]);
                return;
            } else {
                socketplugin.ShareNetWork.centersenddata.callmuagay(this, idBoughtSkinny);
            }
        }
    }

    public void ReceiveMessageReadySpinny(GameObject obj) {
        string[] nameSkinnyClicked = obj.name.Split(new char[] { '-' });
        int currIdUsedSkinny = int.Parse(nameSkinnyClicked[2]);
        // Remembers the row so Update can restyle it when donesudunggay arrives.
        objectUsedSkinnyClicked = obj.transform.parent.parent.gameObject;

        socketplugin.ShareNetWork.centersenddata.callsudunggay(this, currIdUsedSkinny);
    }

    public void ReceiveMessageUsedSpinny(GameObject obj) {
        string[] nameSkinnyClicked = obj.name.Split(new char[] { '-' });
        print("Used Spinny " + nameSkinnyClicked[1]);
    }

    public void ButtonBuyGold() {
        print("Show dialog Buy Gold");
    }
    #endregion

    #region Action CallBack
    #region Save Skinny Action
    /// <summary>
    /// Socket callbacks only set flags and ids; Update does the list and UI work.
    /// </summary>
    public void donemuagay() {
        isDoneBuySkinnyShop = true;
    }

    public void exceptionmuagay(string message) {
        isErrorItemShop = true;
        messageErrorShop = message;
    }

    public void donesudunggay(int idstick) {
        isDoneUsedSkinny = true;
        idUsedSkinny = idstick;
    }

    public void exceptionsudunggay(string message) {
        isErrorUsedSkinny = true;
        messageErrorShop = message;
    }
    #endregion

    #region Buy Item Action
    /// <summary>
    /// Billing and card callbacks do nothing on this screen.
    /// </summary>
    public void donebuybilling(string message) {
    }

    public void exceptionbuybilling(string message) {
    }
    #endregion

    #region Buy Card Action
    public void donebuynapthecao(string message) {
    }

    public void exceptionbuynapthecao(string message) {
    }
    #endregion
    #endregion



	/// <summary>
	/// The gift-code callback does nothing on this screen.
	/// </summary>
	public void donenapgiftcode (string message, long money)
	{
	}
}
