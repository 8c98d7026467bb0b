/*
 * Drives five setting dropdowns: card count, penalty, bet, ten-hole bet and room. Start asks
 * PoolAPI for the invite list, and the callback caches the room JSON and collects the room names.
 * reloadAllListData then fills the setting lists from the chosen room, and reloadLabelData writes
 * the selected values to the labels and public fields. Opening a dropdown hands its list to an
 * InfiniteListPopulator. Clicking an item stores its id, closes every panel, empties the setting
 * lists with resetList and rebuilds them, which is needed because the rebuild only appends.
 */
using UnityEngine;
using System.Collections;

public class DropdownControl : MonoBehaviour {

    public enum InviteFrom {Friend, Room};

    /// <summary>
    /// Used in the order card count, penalty, bet, ten-hole bet, room; on each, child 0 carries the
    /// UISprite and BoxCollider, child 1 is the panel shown when open, child 2 is the UILabel with
    /// the current value.
    /// </summary>
    public Transform[] dropdowns;
    public GameObject labelMucCuocLo10;
    public UIToggle duongdan, cuoclo10;
    /// <summary>
    /// After SwitchDropDown at most one of these is true, and MessageButtonItem uses it to decide
    /// which id the clicked item updates.
    /// </summary>
    public bool isOpenSoLabai, isOpenSoSeo, isOpenCuocLa, isOpencuocLo10, isOpenChooseRoom;
    public InviteFrom scene;
    public NotiMessage noti;
    /// <summary>
    /// chosenRoomID indexes the cached room list; the other four index the setting lists and
    /// reloadLabelData resets them to 0 when out of range.
    /// </summary>
    public int chosenRoomID, muccuoclaID, mucuocloID, solabaiID, soseoID;
    /// <summary>
    /// Filled by reloadLabelData from the current lists; cuoclo keeps the ten-hole number even when
    /// the checkbox is off.
    /// </summary>
    public long cuocla;
    public int cuoclo, solabai, soseo;
    /// <summary>
    /// Indexed 0 to 4 like dropdowns; entry 4 is filled as a room list, the rest as setting lists.
    /// </summary>
    public UIScrollView[] scrView;

    /// <summary>
    /// The setting lists hold JSON nodes from the chosen room's first setting entry; listRoomName
    /// holds name strings and is built only when the invite list loads.
    /// </summary>
    ArrayList listRoomName, listMucCuoc, listCuocLo10, listSoLa, listSoSeo, listDD;
    PoolAPI poolAPI;
    /// <summary>
    /// Room nodes from the last invite-list response, reused on every later selection.
    /// </summary>
    ArrayList tempListBetRoom;

    /// <summary>
    /// Set by loadOpenedTarget so DoneLoadData resets the right scroll view; -1 until a dropdown
    /// opens.
    /// </summary>
    int targetScrollView = -1;

    // Use this for initialization
    void Start() {
        poolAPI = FindObjectOfType<PoolAPI>();
        // Creates the setting lists before any reload appends to them.
        resetList();
        // The room dropdown's button is shown for the friend scene and hidden for the room scene.
        switch (scene) { 
            case InviteFrom.Friend:
                dropdowns[4].
                    GetChild(0).
                    gameObject.
                    SetActive(true);
                break;
            case InviteFrom.Room:
                dropdowns[4].
                    GetChild(0).
                    gameObject.
                    SetActive(false);
                break;
        }
        loadDataBetRoom();
    }

    void loadDataBetRoom() {
        // OnDoneBetRoom is passed as both callbacks, so either one is parsed the same way,
        // expecting result[0] to be a JSON array of rooms.
        poolAPI.ExecutelistInvite(OnDoneBetRoom, OnDoneBetRoom);
    }

    void OnDoneBetRoom(ArrayList result) {
        ArrayList temp = new ArrayList();
        SimpleJSON.JSONNode item = result[0] as SimpleJSON.JSONNode;
        for (int i = 0; i < item.Count; i++)
        {
            temp.Add(item[i]);
        }
        tempListBetRoom = new ArrayList();
        tempListBetRoom = temp;
        loadListRoom(tempListBetRoom);
    }

    void loadListRoom(ArrayList listInvite) {
        listRoomName = new ArrayList();
        // Names keep the response order, so a name's position matches the room index used for
        // chosenRoomID.
        for (int i = 0; i < listInvite.Count; i++)
        {
            SimpleJSON.JSONNode row = listInvite[i] as SimpleJSON.JSONNode;
            string roomTitle = row["name"].Value;
            listRoomName.Add(roomTitle);
        }
        reloadAllListData(listInvite, chosenRoomID);
    }

    void reloadAllListData(ArrayList listInvite, int id) {
        // chosenRoomID is not range-checked here and must be a valid index into listInvite; only
        // the first element of the room's setting array is read.
        SimpleJSON.JSONNode sJson = listInvite[id] as SimpleJSON.JSONNode;
        SimpleJSON.JSONNode json = sJson["setting"];
        json = json[0];
        SimpleJSON.JSONNode list = json["money"];
        // Each section appends to its list, so resetList must have emptied them first, or every
        // entry would appear twice.
        for (int i = 0; i < list.Count; i++)
        {
            SimpleJSON.JSONNode row = list[i];
            listMucCuoc.Add(row);
        }        
        list = json["money10hole"];
        for (int i = 0; i < list.Count; i++)
        {
            SimpleJSON.JSONNode row = list[i];
            listCuocLo10.Add(row);
        }
        list = json["guideline"];
        for (int i = 0; i < list.Count; i++)
        {
            SimpleJSON.JSONNode row = list[i];
            listDD.Add(row);
        }
        list = json["card"];
        for (int i = 0; i < list.Count; i++)
        {
            SimpleJSON.JSONNode row = list[i];
            listSoLa.Add(row);
        }
        list = json["penalty"];
        for (int i = 0; i < list.Count; i++)
        {
            SimpleJSON.JSONNode row = list[i];
            listSoSeo.Add(row);
        }
        reloadLabelData(id);
    }

    /// <summary>
    /// A stored id falls back to 0 when the room offers fewer entries, e.g. solabaiID 4 with three
    /// card entries becomes 0. Each list needs at least one entry, since index 0 is then read.
    /// index only picks the room name.
    /// </summary>
    void reloadLabelData(int index) { 
        if (solabaiID >= listSoLa.Count) {
            solabaiID = 0;
        }
        SimpleJSON.JSONNode sJson;
        sJson = listSoLa[solabaiID] as SimpleJSON.JSONNode;
        dropdowns[0].GetChild(2).GetComponent<UILabel>().text = "" + sJson["num"].AsInt;
        solabai = sJson["num"].AsInt;
        if (soseoID >= listSoSeo.Count) {
            soseoID = 0;
        }
        sJson = listSoSeo[soseoID] as SimpleJSON.JSONNode;
        dropdowns[1].GetChild(2).GetComponent<UILabel>().text = "" + sJson["num"].AsInt;
        soseo = sJson["num"].AsInt;
        if (muccuoclaID >= listMucCuoc.Count) {
            muccuoclaID = 0;
        }
        sJson = listMucCuoc[muccuoclaID] as SimpleJSON.JSONNode;
        // The bet is read as a double and cast to long, dropping any fraction: 1500.9 becomes
        // 1500.
        dropdowns[2].GetChild(2).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)sJson["num"].AsDouble);
        cuocla = (long)sJson["num"].AsDouble;
        if (mucuocloID >= listCuocLo10.Count) {
            mucuocloID = 0;
        }
        sJson = listCuocLo10[mucuocloID] as SimpleJSON.JSONNode;
        // When checked, the label shows num times the bet, e.g. 10 × 2000 = 20000 before
        // FormatMoney; when unchecked it shows 0.
        if (cuoclo10.value) {
            dropdowns[3].GetChild(2).GetComponent<UILabel>().text = CommonFunction.FormatMoney(sJson["num"].AsInt*cuocla);
        }
        else {
            dropdowns[3].GetChild(2).GetComponent<UILabel>().text = "0";
        }
        cuoclo = sJson["num"].AsInt;
		dropdowns[4].GetChild(2).GetComponent<UILabel>().text = "" + listRoomName[index];
    }

    /// <summary>
    /// Closing hides only this panel; opening goes through SwitchDropDown, which also closes the
    /// others. The next four buttons follow the same pattern with indexes 2 to 5.
    /// </summary>
    public void ButtonSoLaBai() {
        SoundManager.instance.PlayEfxClicked();
        if (isOpenSoLabai)
        {
            isOpenSoLabai = false;
            dropdowns[0].GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            isOpenSoLabai = true;
            SwitchDropDown(1);
        }
    }
    public void ButtonSoSeo() {
        SoundManager.instance.PlayEfxClicked();
        if (isOpenSoSeo)
        {
            isOpenSoSeo = false;
            dropdowns[1].GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            isOpenSoSeo = true;
            SwitchDropDown(2);
        }
    }
    public void ButtonCuocLa() {
        SoundManager.instance.PlayEfxClicked();
        if (isOpenCuocLa)
        {
            isOpenCuocLa = false;
            dropdowns[2].GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            isOpenCuocLa = true;
            SwitchDropDown(3);
        }
    }
    public void ButtonCuocLo10() {
        SoundManager.instance.PlayEfxClicked();
        if (isOpencuocLo10)
        {
            isOpencuocLo10 = false;
            dropdowns[3].GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            isOpencuocLo10 = true;
            SwitchDropDown(4);
        }
    }
    public void ButtonChonPhong() { 
        SoundManager.instance.PlayEfxClicked();
        if (isOpenChooseRoom)
        {
            isOpenChooseRoom = false;
            dropdowns[4].GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            isOpenChooseRoom = true;
            SwitchDropDown(5);
        }
    }

    /// <summary>
    /// When checked, the ten-hole button is ungreyed and clickable; when unchecked it is greyed and
    /// disabled. The count check lets this run before room settings load, and mucuocloID relies on
    /// reloadLabelData having already clamped it.
    /// </summary>
    public void CheckboxLo10() {
        labelMucCuocLo10.SetActive(cuoclo10.value);
        if (cuoclo10.value)
        {
            dropdowns[3].GetChild(0).GetComponent<UISprite>().spriteName = "Bang_Cuoc (42)_ nut list";
            dropdowns[3].GetChild(0).GetComponent<BoxCollider>().enabled = true;
            if (listCuocLo10.Count > 0) { 
                SimpleJSON.JSONNode sJson = listCuocLo10[mucuocloID] as SimpleJSON.JSONNode;
                dropdowns[3].GetChild(2).GetComponent<UILabel>().text = 
                     CommonFunction.FormatMoney(sJson["num"].AsInt * cuocla);
            }
        }
        else {
            dropdowns[3].GetChild(0).GetComponent<UISprite>().spriteName = "Bang_Cuoc (42)_ nut list_xam";
            dropdowns[3].GetChild(0).GetComponent<BoxCollider>().enabled = false;
            dropdowns[3].GetChild(2).GetComponent<UILabel>().text = "0";
        }
    }

    /// <summary>
    /// index runs 1 to 5 and maps to dropdowns[index - 1] and scrView[index - 1]. The opened button
    /// sprite gets depth 33 and the others 26, so it draws above them. Clearing the other flags
    /// leaves only the caller's flag true; values outside 1 to 5 do nothing.
    /// </summary>
    void SwitchDropDown(int index) {
        switch (index)
        {
            case 1:
                dropdowns[0].GetChild(1).gameObject.SetActive(true);
                dropdowns[1].GetChild(1).gameObject.SetActive(false);
                dropdowns[2].GetChild(1).gameObject.SetActive(false);
                dropdowns[3].GetChild(1).gameObject.SetActive(false);
                dropdowns[4].GetChild(1).gameObject.SetActive(false);
                dropdowns[0].GetChild(0).GetComponent<UISprite>().depth = 33;
                dropdowns[1].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[2].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[3].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[4].GetChild(0).GetComponent<UISprite>().depth = 26;
                isOpenSoSeo = false;
                isOpenCuocLa = false;
                isOpencuocLo10 = false;
                isOpenChooseRoom = false;
                loadOpenedTarget(listSoLa, index - 1);
                break;
            case 2:
                dropdowns[0].GetChild(1).gameObject.SetActive(false);
                dropdowns[1].GetChild(1).gameObject.SetActive(true);
                dropdowns[2].GetChild(1).gameObject.SetActive(false);
                dropdowns[3].GetChild(1).gameObject.SetActive(false);
                dropdowns[4].GetChild(1).gameObject.SetActive(false);
                dropdowns[0].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[1].GetChild(0).GetComponent<UISprite>().depth = 33;
                dropdowns[2].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[3].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[4].GetChild(0).GetComponent<UISprite>().depth = 26;
                isOpenSoLabai = false;
                isOpenCuocLa = false;
                isOpencuocLo10 = false;
                isOpenChooseRoom = false;
                loadOpenedTarget(listSoSeo, index - 1);
                break;
            case 3:
                dropdowns[0].GetChild(1).gameObject.SetActive(false);
                dropdowns[1].GetChild(1).gameObject.SetActive(false);
                dropdowns[2].GetChild(1).gameObject.SetActive(true);
                dropdowns[3].GetChild(1).gameObject.SetActive(false);
                dropdowns[4].GetChild(1).gameObject.SetActive(false);
                dropdowns[0].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[1].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[2].GetChild(0).GetComponent<UISprite>().depth = 33;
                dropdowns[3].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[4].GetChild(0).GetComponent<UISprite>().depth = 26;
                isOpenSoLabai = false;
                isOpenSoSeo = false;
                isOpencuocLo10 = false;
                isOpenChooseRoom = false;
                loadOpenedTarget(listMucCuoc, index - 1);
                break;
            case 4:
                dropdowns[0].GetChild(1).gameObject.SetActive(false);
                dropdowns[1].GetChild(1).gameObject.SetActive(false);
                dropdowns[2].GetChild(1).gameObject.SetActive(false);
                dropdowns[3].GetChild(1).gameObject.SetActive(true);
                dropdowns[4].GetChild(1).gameObject.SetActive(false);
                dropdowns[0].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[1].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[2].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[3].GetChild(0).GetComponent<UISprite>().depth = 33;
                dropdowns[4].GetChild(0).GetComponent<UISprite>().depth = 26;
                isOpenSoLabai = false;
                isOpenSoSeo = false;
                isOpenCuocLa = false;
                isOpenChooseRoom = false;
                loadOpenedTarget(listCuocLo10, index - 1);
                break;
            case 5:
                dropdowns[0].GetChild(1).gameObject.SetActive(false);
                dropdowns[1].GetChild(1).gameObject.SetActive(false);
                dropdowns[2].GetChild(1).gameObject.SetActive(false);
                dropdowns[3].GetChild(1).gameObject.SetActive(false);
                dropdowns[4].GetChild(1).gameObject.SetActive(true);
                dropdowns[0].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[1].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[2].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[3].GetChild(0).GetComponent<UISprite>().depth = 26;
                dropdowns[4].GetChild(0).GetComponent<UISprite>().depth = 33;
                isOpenSoLabai = false;
                isOpenSoSeo = false;
                isOpenCuocLa = false;
                isOpencuocLo10 = false;
                loadOpenedTarget(listRoomName, index - 1);
                break;
        }
    }

    /// <summary>
    /// index here is 0 to 4, and 4 (the room dropdown) switches the populator to room rows. The
    /// populator also receives this object and DoneLoadData as its completion callback.
    /// </summary>
    void loadOpenedTarget(ArrayList listData, int index) { 
        InfiniteListPopulator scrollView = scrView[index].gameObject.GetComponent<InfiniteListPopulator>();
        targetScrollView = index;
        scrollView.listItemsScrollView = listData;
        scrollView.shopObj = this.gameObject;
        if(index == 4)
        {
            scrollView.scrollViewType = InfiniteListPopulator.ScrollViewType.RoomList;
        }
        else
            scrollView.scrollViewType = InfiniteListPopulator.ScrollViewType.SettingList;
        scrollView.onDoneLoadData = DoneLoadData;
        scrollView.StartDemo();
    }

    void DoneLoadData() { 
        // Resets the scroll position of the view filled by the last loadOpenedTarget call.
        scrView[targetScrollView].ResetPosition();
        print("done");
    }

    /// <summary>
    /// The id goes to whichever dropdown is open; if none is, no id changes, but panels still close
    /// and the lists still rebuild. listRoomName is not rebuilt, and a room change keeps the other
    /// ids, which reloadLabelData clamps if the new room has fewer entries.
    /// </summary>
    public void MessageButtonItem(GameObject obj) {
        SoundManager.instance.PlayEfxClicked();
        ItemListControl item = obj.GetComponent<ItemListControl>();
        if (isOpenChooseRoom)
        {
            chosenRoomID = item.id;
        }
        else if (isOpenCuocLa)
        {
            muccuoclaID = item.id;
        }
        else if (isOpencuocLo10)
        {
            mucuocloID = item.id;
        }
        else if (isOpenSoLabai)
        {
            solabaiID = item.id;
        }
        else if (isOpenSoSeo)
        {
            soseoID = item.id;
        }
        dropdowns[0].GetChild(1).gameObject.SetActive(false);
        dropdowns[1].GetChild(1).gameObject.SetActive(false);
        dropdowns[2].GetChild(1).gameObject.SetActive(false);
        dropdowns[3].GetChild(1).gameObject.SetActive(false);
        dropdowns[4].GetChild(1).gameObject.SetActive(false);
        isOpenSoLabai = false;
        isOpenSoSeo = false;
        isOpenCuocLa = false;
        isOpencuocLo10 = false;
        isOpenChooseRoom = false;
        resetList();
        reloadAllListData(tempListBetRoom, chosenRoomID);
    }

    /// <summary>
    /// Empties the five setting lists and leaves the room names and cached room list as they are.
    /// </summary>
    void resetList() {
        listMucCuoc = new ArrayList();
        listCuocLo10 = new ArrayList();
        listSoLa = new ArrayList();
        listSoSeo = new ArrayList();
		listDD = new ArrayList();
    }

    /// <summary>
    /// Closes every panel and clears every open flag without changing any selection.
    /// </summary>
    public void hideAll() { 
        isOpenSoLabai = false;
		isOpenSoSeo = false;
		isOpenCuocLa = false;
		isOpencuocLo10 = false;
        isOpenChooseRoom = false;
        dropdowns[0].GetChild(1).gameObject.SetActive(false);
        dropdowns[1].GetChild(1).gameObject.SetActive(false);
        dropdowns[2].GetChild(1).gameObject.SetActive(false);
        dropdowns[3].GetChild(1).gameObject.SetActive(false);
        dropdowns[4].GetChild(1).gameObject.SetActive(false);
    }
}
