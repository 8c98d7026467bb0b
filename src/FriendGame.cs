/*
 * Runs the friends screen. It switches between the friend list, the player search and the win/loss
 * history panels, fills their NGUI scroll views through InfiniteListPopulator, and sends add,
 * remove and invite requests over the socket client. The server's replies arrive through the
 * listener methods, which only store the message and raise a flag. Update checks those flags each
 * frame, refreshes the lists and notices, and then clears them. listFriend, listFindFriend and
 * ShareNetWork.player.lifriend are the state these paths share. An invite is sent only after
 * CheckRequimentRoom passes for the room picked in the dropdown.
 */
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using Facebook.Unity;
using socketplugin;
using UnityEngine;
using System;

/// <summary>
/// Script tren scene friend de quan ly su kien khi chon ban be hoac tim kiem 1 ban be.
/// </summary>

public class FriendGame : MonoBehaviour, banbeListener, moibanListener, xinchoiListener
{
    /// <summary>
    /// Which panel is showing; ChangePanelByState is the only place that sets it.
    /// </summary>
    public enum FriendState
    {
        Friend,
        HistoryWL,
        FindFriend,
    }

    public Texture2D defaultAvata;

    #region CAU HINH PANEL
    public GameObject scrollViewListFriend;
	public GameObject scrollViewFindFriend;
	public GameObject scrollViewHistoryWL;
	public GameObject panelFriendDetail;
	public GameObject panelTransferGold;
	public GameObject panelFindFriend;
	public GameObject panelFriend;
    public NotiMessage notiMessage;
    public PanelLoading panelLoading;
	public GameObject panelHistoryWL;
	#endregion

	public FriendState currState;
    public InfoAcc infoAcc;
    public DropdownControl dropScript;
    #region CONTROLER
    public UILabel labelSuget;
    public UILabel labelNoti;
    public UIInput inputFindFriend;
    /// <summary>
    /// Reads the screen id on top of the NavgatorScreen stack and opens the matching panel, and
    /// resets the static remove mode on every entry to the scene.
    /// </summary>
    void Start()
    {
        poolAPI = GameObject.FindObjectOfType<PoolAPI>();
		int id = NavgatorScreen.PeekScreen ();
        SwitchScreenById(id);
        isRemoveFriend = false;
        FB.API("/me/friends", HttpMethod.GET, HandleResult);
    }
    private void HandleResult(IGraphResult result)
    {
    }

    PoolAPI poolAPI;
    /// <summary>
    /// User id of the last add-friend request, kept so Update can find the row once the reply
    /// arrives; it is -1 until the first request.
    /// </summary>
    int cacheAddFriend = -1;
    /// <summary>
    /// The clicked add button, kept so Update can swap the icons of that row through its parent's
    /// children.
    /// </summary>
    GameObject cacheObjAddFriend;
    /// <summary>
    /// The socket callbacks raise these flags and Update clears each one after acting on it, so
    /// every reply is handled exactly once.
    /// </summary>
    bool isDoneAddFriend = false;
    bool isDoneRemoveFriend = false;
    bool isErrorAddFriend = false;
    bool isDoneInvite = false;
    bool isErrorInvite = false;
    void Update()
    {
        // Escape works like the back button but first stops any spinner. If the id on top of the
        // stack still belongs to this scene, the panel changes in place; otherwise ButtonBack
        // leaves the scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            panelLoading.StopLoad();
            SoundManager.instance.PlayEfxChangeScene();
            int id = NavgatorScreen.PeekScreen();
            if (NavgatorScreen.CheckIdAndSwitchScene(id) == NavgatorScreen.Scence.Friend)
            {
                SwitchScreenById(id);
            }
            else ButtonBack();
        }
        // Unfriend reply: the "FriendLoad" entry is emptied before PoolAPI reloads the list, and
        // listFriend is trimmed to match lifriend and redrawn at once.
        if (isDoneRemoveFriend)
        {
            PlayerPrefs.SetString("FriendLoad", string.Empty);
            // Passing null as the first callback means only OnDoneLoadReCallDataFriend runs when
            // the reload ends, so the rows are rebound rather than rebuilt.
            poolAPI.ExecuteFriend(null, OnDoneLoadReCallDataFriend);   //Gọi hàm load lại danh sách bạn
            isDoneRemoveFriend = false;
            notiMessage.ShowNotification(messageFriend);
            // Removes at most one row per reply: the first row whose userId is missing from
            // lifriend. For example, rows 5, 9 and 12 against lifriend 5 and 12 drop 9 and stop.
            for (int i = 0; i < listFriend.Count; i++)
            {
                JSONNode obj = listFriend[i] as JSONNode;
                bool _tem = true;
                foreach (var m in ShareNetWork.player.lifriend)
                {
                    if (m.userid == obj["userId"].AsInt)
                    {
                        _tem = false;
                        break;
                    }
                }
                if (_tem)
                {
                    listFriend.Remove(listFriend[i]);
                    break;
                }
            }
            OnDoneLoadDataFriend(listFriend);
            panelLoading.StopLoad();
        }
        // Add-friend reply: the row swaps child 0 to the friend sprite and shows it, and hides
        // child 2. The matching search entry, found by cacheAddFriend, is then copied into
        // listFriend.
        if (isDoneAddFriend)
        {
            PlayerPrefs.SetString("FriendLoad", string.Empty);
            poolAPI.ExecuteFriend(null, OnDoneLoadReCallDataFriend);   //Gọi hàm load lại danh sách bạn
            isDoneAddFriend = false;
            cacheObjAddFriend.transform.parent.GetChild(0).GetComponent<UISprite>().spriteName = "BanBe (5)";
            cacheObjAddFriend.transform.parent.GetChild(0).gameObject.SetActive(true);
            cacheObjAddFriend.transform.parent.GetChild(2).gameObject.SetActive(false);
            for (int i = 0; i < listFindFriend.Count; i++)
            {
                JSONNode obj = listFindFriend[i] as JSONNode;
                if (obj["userId"].AsInt == cacheAddFriend)
                {
                    listFriend.Add(listFindFriend[i]);
                    break;
                }
            }
            notiMessage.ShowNotification(messageFriend);
            panelLoading.StopLoad();
        }
        if (isErrorAddFriend)
        {
            isErrorAddFriend = false;
            notiMessage.ShowNotification(messageFriend);
            panelLoading.StopLoad();
        }

        // The server accepted the invite, so the dialog closes and the Gameplay scene loads
        // through AutoFade.
        if (isDoneInvite)
        {
            isDoneInvite = false;
            panelDialogInvite.SetActive(false);
            AutoFade.LoadLevel("Gameplay", 0.5f, 0.2f, Color.clear);
        }
        if (isErrorInvite)
        {
            isErrorInvite = false;
            notiMessage.ShowNotification(messageFriend);
            panelLoading.StopLoad();
            panelDialogInvite.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a stack id to a panel: 7 is the friend list, 8 the history and 4 the search. Only the
    /// list and the history load data here; the search panel waits for input. Ids that match no
    /// case change nothing but still reach BackScreen.
    /// </summary>
    void SwitchScreenById(int idScreen)
    {
        switch (idScreen)
        {
            case 7:
                ChangePanelByState(FriendState.Friend);
                InitDataFriend();
                break;
            case 8:
                ChangePanelByState(FriendState.HistoryWL);
                InitDataHistoryWL();
                break;
            case 4:
                ChangePanelByState(FriendState.FindFriend);
                break;
        }
		NavgatorScreen.BackScreen ();
    }
    /// <summary>
    /// Xử lý tùy vào FriendState để hiển thị giao diện tương ứng
    /// </summary>
    void ChangePanelByState(FriendState state)
    {
        // Any spinner is stopped on every switch of panel.
        currState = state;
        panelLoading.StopLoad();
        switch (currState)
        {
            case FriendState.Friend:
                panelFriend.SetActive(true);
                panelFindFriend.SetActive(false);
                panelHistoryWL.SetActive(false);
                break;
            case FriendState.HistoryWL:
                panelFindFriend.SetActive(false);
                panelHistoryWL.SetActive(true);
                panelFriend.SetActive(false);
                // The history panel shows the NotifyWaitFunction notice every time it opens.
                notiMessage.ShowNotification(DefineLanguage.NotifyWaitFunction[GlobalVariable.Instance.indexLanguage]);
                break;
            case FriendState.FindFriend:
                panelFindFriend.SetActive(true);
                panelFriend.SetActive(false);
                panelHistoryWL.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Remembers the row's userId for ButtonSendInviteFriend and tells the dropdown the invite
    /// comes from this screen. The request itself is sent only from the dialog.
    /// </summary>
    public void MessageButtonInvite(GameObject obj)
    {
        SoundManager.instance.PlayEfxClicked();
        // Row data sits on the InfiniteItemBehavior two parents above the clicked button; the
        // remove and add handlers rely on the same layout.
        userIdInvite = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().userId;
        dropScript.scene = DropdownControl.InviteFrom.Friend;
        panelDialogInvite.SetActive(true);
    }
    public void MessageButtonRemove(GameObject obj)
    {
        SoundManager.instance.PlayEfxClicked();
        panelLoading.StartLoading();
        // The spinner stays on until a reply raises a flag that Update handles and stops it.
        ShareNetWork.centersenddata.callhuyketban(this, obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().userId);
    }
    public void MessageButtonAddFriend(GameObject obj)
    {
        SoundManager.instance.PlayEfxClicked();
        panelLoading.StartLoading();
        // Both the object and the id are cached because the reply carries only a message.
        cacheObjAddFriend = obj;
        cacheAddFriend = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().userId;
        ShareNetWork.centersenddata.callketban(this, obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().userId);
    }
    public void MessageButtonTransferGold(GameObject obj)
    {
        print("Transfer : " +
                        ((obj.transform.parent.GetComponent<InfiniteItemBehavior>().typeLogin == 1) ? obj.transform.parent.GetComponent<InfiniteItemBehavior>().nick : (obj.transform.parent.GetComponent<InfiniteItemBehavior>().userId).ToString()));
        panelTransferGold.SetActive(true);
    }
    public void MessageButtonViewDetail(GameObject obj)
    {
        SoundManager.instance.PlayEfxClicked();
        // The detail panel opens only when infoAcc calls doneLoadData, which points at
        // OnDoneLoadDataInfo.
        infoAcc.LoadingDataInfo(obj.GetComponent<InfiniteItemBehavior>().userId);

        //Cau hinh trung gian 
        infoAcc.doneLoadData = this.OnDoneLoadDataInfo;
    }
    void OnDoneLoadDataInfo()
    {
        panelFriendDetail.SetActive(true);
    }

    public void FindFriend()
    {
        SoundManager.instance.PlayEfxChangeScene();
        // Adds id 7, the friend-list id in SwitchScreenById, so a later Back or Escape can return
        // to the list.
        NavgatorScreen.AddScreen(7);
        ChangePanelByState(FriendState.FindFriend);
    }

    public void ButtonBack()
    {
        SoundManager.instance.PlayEfxChangeScene();
        int id = NavgatorScreen.PeekScreen();
        // Only the Friend case stays in this scene. Menu, SelectRoom and InfoAcc load other
        // scenes, and only SelectRoom also calls BackScreen here.
        switch (NavgatorScreen.CheckIdAndSwitchScene(id))
        {
            case NavgatorScreen.Scence.Menu:
				AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
                break;
            case NavgatorScreen.Scence.Friend:
				SwitchScreenById (id);
				break;
			case NavgatorScreen.Scence.SelectRoom:
				AutoFade.LoadLevel ("ChonPhong", 0.5f, 0.2f, Color.clear);
				NavgatorScreen.BackScreen ();
				break;
            case NavgatorScreen.Scence.InfoAcc:
                AutoFade.LoadLevel("InfoAcc", 0.5f, 0.2f, Color.clear);
                break;
        }
        // Any way out through this method ends remove mode.
        isRemoveFriend = false;
    }
    /// <summary>
    /// Static, so the value outlives this component; Start and ButtonBack reset it.
    /// </summary>
    public static bool isRemoveFriend = false;
    public UISprite buttonRemoveFriend;
    /// <summary>
    /// Toggles remove mode and uses the dark button sprite while it is on. It then redraws
    /// listFriend so the rows are rebuilt under the new mode.
    /// </summary>
    public void ButtonRemoveFriend()
    {
        SoundManager.instance.PlayEfxClicked();
        if (isRemoveFriend)
        {
            buttonRemoveFriend.spriteName = "DANGNHAP_0004_Rounded-Rectangle-1-copy-10";
            buttonRemoveFriend.gameObject.GetComponent<UIButton>().normalSprite = "DANGNHAP_0004_Rounded-Rectangle-1-copy-10";
            isRemoveFriend = false;
        }
        else
        {
            buttonRemoveFriend.spriteName = "DANGNHAP_0004_Rounded-Rectangle-1-copy-10_dark";
            buttonRemoveFriend.gameObject.GetComponent<UIButton>().normalSprite = "DANGNHAP_0004_Rounded-Rectangle-1-copy-10_dark";
            isRemoveFriend = true;
        }
        OnDoneLoadDataFriend(listFriend);
    }


    /// <summary>
    /// The last friend list received. InitDataFriend reuses it and skips the request whenever it is
    /// not empty.
    /// </summary>
    ArrayList listFriend = new ArrayList();

    /// <summary>
    /// Xử lý logic bên trong scrollview
    /// </summary>
    void InitDataFriend()
    {
        // A non-empty cache is drawn at once. Otherwise a spinner runs while PoolAPI loads, with
        // OnDoneLoadDataFriend as the first callback and OnDoneLoadReCallDataFriend as the second.
        if (listFriend != null && listFriend.Count > 0)
        {
            OnDoneLoadDataFriend(listFriend);
        }
        else
        {
            panelLoading.StartLoading();
            poolAPI = GameObject.FindObjectOfType<PoolAPI>();
            poolAPI.ExecuteFriend(OnDoneLoadDataFriend, OnDoneLoadReCallDataFriend);   //Gọi hàm load lại danh sách bạn
            
        }
    }


    void OnDoneLoadDataFriend(ArrayList result)
    {
        panelLoading.StopLoad();
        // lifriend is built from the JSON only when it is null or empty, so a list
        // ShareNetWork.player already holds is kept. The unfriend branch of Update compares
        // against this list.
        if (ShareNetWork.player.lifriend == null || ShareNetWork.player.lifriend.Count == 0)
        {
            //Convert nếu list friend là null
            if (ShareNetWork.player.lifriend != null)
                ShareNetWork.player.lifriend.Clear();
            List<friends> _temp = ConvertToFriendList(result);
            ShareNetWork.player.lifriend = _temp;
        }
        listFriend = result;
        // A null or empty result shows the empty-friends notice instead of building the scroll
        // view.
        if (result == null || result.Count == 0)
        {
            labelNoti.gameObject.SetActive(true);
            labelNoti.text = DefineLanguage.NotifyEmptyFriend[GlobalVariable.Instance.indexLanguage];
        }
        else
        {
            labelNoti.gameObject.SetActive(false);
            // StartDemo builds the rows from listItemsScrollView, and DoneLoadDataFriend resets
            // the scroll positions when it reports back.
            InfiniteListPopulator populater = scrollViewListFriend.GetComponent<InfiniteListPopulator>();
            populater.listItemsScrollView = result;
            populater.scrollViewType = InfiniteListPopulator.ScrollViewType.Friend;
            populater.onDoneLoadData = DoneLoadDataFriend;
            populater.StartDemo();
        }
    }

    /// <summary>
    /// Second callback of ExecuteFriend: it stores the list and rebinds the existing rows through
    /// ReBindData instead of rebuilding them with StartDemo.
    /// </summary>
    void OnDoneLoadReCallDataFriend(ArrayList result)
    {
        // An empty list is cached as an empty string, which comes back as null; a friend added
        // later still goes into a list.
        listFriend = result ?? new ArrayList();
        panelLoading.StopLoad();
        if (result == null || result.Count == 0)
        {
            labelNoti.gameObject.SetActive(true);
            labelNoti.text = DefineLanguage.NotifyEmptyFriend[GlobalVariable.Instance.indexLanguage];
        }
        InfiniteListPopulator populater = scrollViewListFriend.GetComponent<InfiniteListPopulator>();
        populater.ReBindData(result);
        
    }

    /// <summary>
    /// Builds friends objects from the JSON rows. xp and achievement are read as doubles and cast
    /// to long, and a null list gives an empty result.
    /// </summary>
    List<friends> ConvertToFriendList(ArrayList result)
    {
        List<friends> lfriend = new List<friends>();
        if (result != null)
        {
            foreach (JSONNode obj in result)
            {
                lfriend.Add(new friends(obj["userId"].AsInt, obj["nick"].Value, obj["name"].Value, (long)obj["xp"].AsDouble, (long)obj["achievement"].AsDouble, obj["typelogin"].AsInt, obj["vip"].AsInt));
            }
        }
        return lfriend;
    }
    /// <summary>
    /// Copies the references, in order, into an ArrayList, the list type the screen's populators
    /// and caches use.
    /// </summary>
    ArrayList ConvertFriendToArrList(List<friends> listFriend)
    {
        ArrayList _temp = new ArrayList();
        foreach (friends f in listFriend)
        {
            _temp.Add(f);
        }
        return _temp;
    }

    /// <summary>
    /// The friend, search and history populators all share this callback, so it resets both list
    /// views whichever one finished.
    /// </summary>
    void DoneLoadDataFriend()
    {
        scrollViewListFriend.GetComponent<UIScrollView>().ResetPosition();
        scrollViewFindFriend.GetComponent<UIScrollView>().ResetPosition();
        panelLoading.StopLoad();
    }

    IEnumerator DelayReloadFriend()
    {
        yield return new WaitForSeconds(0.2f);
        scrollViewListFriend.GetComponent<UIScrollView>().ResetPosition();
    }
    public void ButtonCloseDetail()
    {
        SoundManager.instance.PlayEfxClicked();
        panelFriendDetail.SetActive(false);
    }
    void OnFailLoadDataDetailFriend()
    {
        notiMessage.ShowNotification(DefineLanguage.NotifyCantLoadData[GlobalVariable.Instance.indexLanguage]);
    }
    public void ButtonTransferGold()
    {
        if (ValidInput.ValidDigit(giftGold.value))
        {
        }
        else notiMessage.ShowNotification(DefineLanguage.NotifyDigitOnly[GlobalVariable.Instance.indexLanguage]);
    }
    public UIInput idFindFriend;
    public UIInput giftGold;
    public void ButtonCancelTransferGold()
    {
        panelTransferGold.SetActive(false);
        notiMessage.countTimeDeActiveNoti = -1;
    }
    /// <summary>
    /// The search runs only when ValidLengthText returns an empty string; any other return value is
    /// shown as a notice instead.
    /// </summary>
    public void ButtonFindFriend()
    {
        SoundManager.instance.PlayEfxClicked();
        labelSuget.gameObject.SetActive(false);
        string key = inputFindFriend.value;
        string _note = ValidInput.ValidLengthText(key, 1, DefineLanguage.NotifyEmptyFindFriend[GlobalVariable.Instance.indexLanguage]);
        if (_note == string.Empty)
        {
            panelLoading.StartLoading();
            poolAPI = GameObject.FindObjectOfType<PoolAPI>();
            poolAPI.ExecuteFindFriend(OnDoneLoadDataFindFriend, key);
        }
        else
        {
            notiMessage.ShowNotification(_note);
        }
    }


    void OnDoneLoadDataFindFriend(ArrayList result)
    {
        if (result == null || result.Count == 0)
        {
            panelLoading.StopLoad();
            labelSuget.gameObject.SetActive(true);
            int count = scrollViewFindFriend.transform.GetChild(0).childCount;
            labelSuget.text = DefineLanguage.NotifyNoItem[GlobalVariable.Instance.indexLanguage];
        }
        // listFindFriend is what the add-friend branch of Update searches by userId to copy a new
        // friend into listFriend.
        listFindFriend = result;
            InfiniteListPopulator populater = scrollViewFindFriend.GetComponent<InfiniteListPopulator>();
            populater.listItemsScrollView = result;
            populater.scrollViewType = InfiniteListPopulator.ScrollViewType.FindFriend;
            populater.onDoneLoadData = this.DoneLoadDataFriend;
            populater.StartDemo();
    }

    void OnLoadFailDataFindFriend()
    {
		panelLoading.StopLoad ();
        notiMessage.ShowNotification(DefineLanguage.NotifyNoItem[GlobalVariable.Instance.indexLanguage]);
    }

    void InitDataHistoryWL()
    {
        NetworkAPI api = new NetworkAPI();
    }

    void OnDoneLoadDataHistoryWL(ArrayList result, System.Action<ArrayList> callBack = null)
    {
        InfiniteListPopulator populater = scrollViewHistoryWL.GetComponent<InfiniteListPopulator>();
        populater.listItemsScrollView = result;
        populater.scrollViewType = InfiniteListPopulator.ScrollViewType.HistoryWL;
        populater.onDoneLoadData = this.DoneLoadDataFriend;
        populater.StartDemo();
    }

    void OnLoadFailDataHistoryWL()
    {
    }


    ArrayList listFindFriend = new ArrayList();
    public GameObject panelDialogInvite;
    #endregion
    #region SOCKET LISTENER
    /// <summary>
    /// The last message from the server. The listener methods below only store it and raise flags,
    /// and Update shows it in the notice for whichever flag is set.
    /// </summary>
    string messageFriend = string.Empty;
    public void doneketban(string message)
    {
        this.messageFriend = message;
        isDoneAddFriend = true;
    }
    public void donehuyketban(string message)
    {
        isDoneRemoveFriend = true;
        this.messageFriend = message;
    }

    public void exceptionbanbe(string message)
    {
        isErrorAddFriend = true;
        this.messageFriend = message;
    }
    public void exceptionmoiban(string message)
    {
        isErrorAddFriend = true;
        this.messageFriend = message;
    }
    /// <summary>
    /// Success sets only the flag; no message is shown, because the scene changes instead.
    /// </summary>
    public void donexinchoi()
    {
        isDoneInvite = true;
    }

    public void exceptionxinchoi(string message)
    {
        isErrorInvite = true;
        this.messageFriend = message;
    }

    public void danhsachnguoichoi(int idtable, socketplugin.Player[] liplayer)
    {
    }

    #endregion
    /// <summary>
    /// Reads the room table stored under "listInviteData" and checks the player against the entry
    /// for the chosen room. Room 0 always passes and rooms 1 to 3 go through
    /// RequimentCompareAndNoti. Room 4, any other id, or missing data return false without a
    /// notice.
    /// </summary>
    bool CheckRequimentRoom(int room)
    {
        string dataInvite = PlayerPrefs.GetString("listInviteData");
        if (dataInvite != string.Empty)
        {
            // Only the first element of the parsed array is used, and its entries are indexed by
            // room id.
            JSONNode listData = CommonFunction.ConvertStrJSONToArrayList(dataInvite)[0] as JSONNode;
            int lang = GlobalVariable.Instance.indexLanguage;
            switch (room)
            {
                case 0:
                    return true;
                case 1:
                    JSONNode room1 = listData[1];
                    return RequimentCompareAndNoti(room1, CommonFunction.GetLevel(ShareNetWork.player.xp), ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip, DefineLanguage.MenuMenu22[lang]);
                case 2:
                    JSONNode room2 = listData[2];
                    return RequimentCompareAndNoti(room2, CommonFunction.GetLevel(ShareNetWork.player.xp), ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip, DefineLanguage.MenuMenu23[lang]);
                case 3:
                    JSONNode room3 = listData[3];
                    return RequimentCompareAndNoti(room3, CommonFunction.GetLevel(ShareNetWork.player.xp), ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip, "VIP");
                case 4:
                    break;
                default:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks level, gold, diamond and VIP in that order and stops at the first shortfall, showing
    /// its notice. Example: a node with level 2 and money 1000 against a level 3 player with 500
    /// gold passes level, since 2 &gt; 3 is false, then fails gold, since 1000 &gt; 500.
    /// </summary>
    bool RequimentCompareAndNoti(JSONNode node, int level, long money, long diamond, int vip, string roomName)
    {
        int lang = GlobalVariable.Instance.indexLanguage;
        if (node["level"].AsInt > level)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQLevel[lang], node["level"].AsInt, roomName));
            return false;
        }
        if (node["money"].AsDouble > money)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQGold[lang], CommonFunction.FormatMoney((long)node["money"].AsDouble), roomName));
            return false;
        }
        if (node["jewel"].AsDouble > diamond)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQDiamond[lang], CommonFunction.FormatMoney(node["jewel"].AsInt), roomName));
            return false;
        }
        if (node["vip"].AsInt > vip)
        {
            notiMessage.ShowNotification(DefineLanguage.TypeRoomRQVIP[lang]);
            return false;
        }
        return true;
    }
    public UIToggle toggleDuongDan;
    public UIToggle toggleMucCuocLo10;
    public UILabel labelSoLaBai;
    public UILabel labelSoSeo;
    public UILabel labelCuocLa;
    public UILabel labelMucCuocLo10;
    /// <summary>
    /// The user picked by MessageButtonInvite; 0 until a row is clicked.
    /// </summary>
    int userIdInvite = 0;
    public void ButtonSendInviteFriend()
    {
        SoundManager.instance.PlayEfxClicked();
        // The check runs first, so a failed requirement shows its notice and no spinner starts.
        if (!CheckRequimentRoom(dropScript.chosenRoomID))
        {
            return;
        }
        panelLoading.StartLoading();
        // dropScript.cuoclo is sent only when the cuoclo10 toggle is on; otherwise 0 goes in its
        // place.
        if (dropScript.cuoclo10.value)
            socketplugin.ShareNetWork.centersenddata.callmoiban(this, this, dropScript.chosenRoomID, userIdInvite, dropScript.cuocla, dropScript.cuoclo, toggleDuongDan.value, dropScript.soseo, dropScript.solabai);
        else
            socketplugin.ShareNetWork.centersenddata.callmoiban(this, this, dropScript.chosenRoomID, userIdInvite, dropScript.cuocla, 0, toggleDuongDan.value, dropScript.soseo, dropScript.solabai);
    }
    /// <summary>
    /// Closes the dropdowns and the dialog. userIdInvite is left as it is until the next invite
    /// click replaces it.
    /// </summary>
    public void CancelSendInviteFriend()
    {
        SoundManager.instance.PlayEfxClicked();
        dropScript.hideAll();
        panelDialogInvite.SetActive(false);
    }
}
