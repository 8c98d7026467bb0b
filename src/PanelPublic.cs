/*
 * Drives the table-list lobby. It asks the server for the tables of the chosen room, keeps them
 * sorted by one of eight columns, and draws them through an InfiniteListPopulator. It also shows
 * the players at a table, invite pop-ups, and the mail and gold counters, and moves to other
 * scenes. Network callbacks only store their data and raise a flag. Update handles each flag once
 * on a later frame. Sorting works in place on ShareNetWork.player.liroom and then rebuilds the
 * scroll rows. Pushed table updates patch both the visible rows and that list, so the next sort
 * sees the new values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using socketplugin;
using System;
using SimpleJSON;

/// <summary>
/// Registers itself as the listener for room lists, joining a game, invites, table status pushes
/// and money updates. The listener methods below are the entry points the network layer calls back.
/// </summary>
public class PanelPublic : MonoBehaviour, taidanhsachphongListener, chonchedochoiListener, xinchoiListener, langngheloimoiListener, phanhoiloimoiListener, capnhattrangthairoomListener, updatemoneyslotmenuListener
{

    /// <summary>
    /// Shows the messages for every error path below and the not-enough-money warning.
    /// </summary>
    public NotiMessage notiMessage;
    public GameObject loading;

    public GameObject createNewTable;
    public GameObject panelChat;
    public Chat chatScript;
    public KhungHienThi khunghienthi;
    /// <summary>
    /// Five room tabs, indexed by ShareNetWork.player.roomid, which callRoom1 to callRoom5 set to 0
    /// to 4.
    /// </summary>
    public UISprite[] room;

    public PanelLoading loadList;
    public UILabel numMails;
    public UILabel labelGold;
    public UILabel labelDiamond;
    public UISprite buttonMailBox;
    public UILabel labelSoLaBai;
    public UILabel labelSoSeo;
    public UILabel labelCuocLa;
    public UILabel labelMucCuocLo10;
    public UIToggle toggleDuongDan;
    public UIToggle toggleMucCuocLo10;

    public BiData bidata;

    /// <summary>
    /// Declared but not read or written anywhere in this class.
    /// </summary>
    int phongduocchon;

    public UIScrollView scrview;
    public UISprite[] arrow;
    /// <summary>
    /// One direction flag per sort column, in step with the eight arrow sprites and sortPlace
    /// values 0 to 7. Each sort method flips its own flag and then reads it: true sorts larger
    /// values first, false smaller first.
    /// </summary>
    bool[] isHigher = { true, true, true, true, true, true, true, true};

    /// <summary>
    /// Player slots of the table last asked for in callInfoTable, stored by danhsachnguoichoi and
    /// read in Update. Null entries are empty seats.
    /// </summary>
    private Player[] listPlayer;
    /// <summary>
    /// Hand-off flags. A callback sets one and Update clears it and does the work, so UI and scene
    /// changes happen inside Update.
    /// </summary>
    private bool isLoadRoomDone = false;
    private bool isLoadRoomError = false;
    private bool isLoadPlayScene = false;
    private bool isLoadListPlayer = false;
    private bool isUpdateStatus = false;
    private bool isUpdateNumPlayers = false;

    /// <summary>
    /// Running count of unread mail plus claimable rewards. The reward results are added to the
    /// mail count, so the reward request must start only after the mail result is in.
    /// </summary>
    private int newMail;
    /// <summary>
    /// Holds the text of the last error. Three error paths write it, and Update shows whichever is
    /// current.
    /// </summary>
    private string message;

    /// <summary>
    /// Id of the table whose player list was last asked for. Replies for any other table are
    /// ignored, so a late answer for an earlier click can't fill the panel.
    /// </summary>
    static int currRequestRoom = 0;

    /// <summary>
    /// Local Y of the clicked row, used to place the table-info popup next to it.
    /// </summary>
    float pos = 0;

    /// <summary>
    /// The listener registrations and the first room-list request happen here. The list arrives by
    /// callback and is drawn later in Update.
    /// </summary>
    void Start()
    {
        // The mail button shows only when the shared config check passes. Its unread badge is
        // filled in by loadNumMails either way.
        buttonMailBox.gameObject.SetActive(CommonFunction.CheckConfigExChangeMailBoxAds(2));
        ShareNetWork.centersenddata.calllangngheloimoi(this);
        labelGold.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
		labelDiamond.text = CommonFunction.FormatMoney(ShareNetWork.player.jewel);
        loadDataRoom();
        loadNumMails();
        ShareNetWork.session.itsMessenger.setUpdateMoneySlotMenu(this);
        ShareNetWork.session.itsMessenger.setCapnhattrangthaibanListener(this);
    }

    /// <summary>
    /// Drops the UDP link only when the app is paused. Resuming does not reconnect it here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && ShareNetWork.session != null)
        {
            ShareNetWork.session.disconnectUDP();
        }
    }

    /// <summary>
    /// Runs each frame. It handles Escape, hides the info popup while the list is dragged, and then
    /// serves each pending hand-off flag once.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            callMenu();
        if(scrview.isDragging)
        {
            khunghienthi.hideKhung();
        }
        // A new room list arrived, so sort and draw it again.
        if (isLoadRoomDone)
        {
            isLoadRoomDone = false;
            // Keep the current column's direction before every flag is cleared. The sort method
            // below flips the flag again, so a plain refresh keeps the same order. Example: the
            // flag was true, it is set to false here, and the sort flips it back to true, which is
            // larger-first as before.
            bool previBool = isHigher[(int)sortPlace];
            for (int i = 0; i < isHigher.Length; ++i)
            {
				isHigher[i] = false;
            }

            // The populator's content child has no rows on the first load, so there is nothing to
            // carry over and the list falls back to the status sort.
            if (scrview.transform.GetChild(0).childCount != 0)
            {
				UnityEngine.Debug.Log("here");
                if(!isResetSort)
                {
                    isHigher[(int)sortPlace] = !previBool;
                }
                else
                {
                    isResetSort = false;
                }
                switch (sortPlace)
                {
                    case 0:
                        sortListByID();
                        break;
                    case 1:
                        sortListByStatus();
                        break;
                    case 2:
                        sortListByNumPlayers();
                        break;
                    case 3:
                        sortListByDD();
                        break;
                    case 4:
                        sortListBySoLa();
                        break;
                    case 5:
                        sortListByCuocLa();
                        break;
                    case 6:
                        sortListByCuocLo10();
                        break;
                    case 7:
                        sortListByNumPen();
                        break;
                }
            }
            else
            {
                // With every flag now false, sortListByStatus flips its flag to true, which puts
                // tables with status 1 first.
                sortListByStatus();
            }

            print(ShareNetWork.player.roomid + "room id");
            // Sets all five tabs to the plain sprite, then marks the current room. roomid must be
            // 0 to 4, or the indexing throws.
            for (int i = 0; i < 5; ++i)
            {
				room[i].spriteName = "Bang_Cuoc (22)";
            }
            room[ShareNetWork.player.roomid].spriteName = "Bang_Cuoc (23)";

            bidata.callOnline();
        }

        if (isLoadRoomError)
        {
            isLoadRoomError = false;
            loadList.StopLoad();
            notiMessage.ShowNotification(message);
        }

        // Joining worked. The Gameplay scene loads two seconds later, through delayDoneXinChoi.
        if(isLoadPlayScene)
        {
            isLoadPlayScene = false;
            Invoke("delayDoneXinChoi", 2);
        }

        // The player list for the requested table came in. The seat count goes into the list row
        // first, then the players are shown in the popup.
        if(isLoadListPlayer)
        {
            Debug.Log("load");
            isLoadListPlayer = false;
            preUpdateRoom(currRequestRoom, listPlayer);
            khunghienthi.setKhung(listPlayer);
        }

        if(isErrorXinChoi)
        {
            isErrorXinChoi = false;
            loadList.StopLoad();
            notiMessage.ShowNotification(message);
        }

        if(isShowInvite)
        {
            isShowInvite = false;
            StartCoroutine(DelayShowDialog());
        }

        if(isErrorAccept)
        {
            isErrorAccept = false;
            notiMessage.ShowNotification(message);
        }

        if(isUpdateStatus)
        {
            isUpdateStatus = false;
            // Status pushes use tableID. Player-count pushes keep their own table id, so both can
            // arrive in one frame.
            RecallList(tableID, isWait);
        }

        if(isUpdateNumPlayers)
        {
            isUpdateNumPlayers = false;
            // Same as above for player counts. Only the latest count and table id are held.
            RecallList(numPlayersTableID, numPlayers);
        }

        // A money push came in. The labels are read again from ShareNetWork.player, not from the
        // push.
        if(iSlotMoney)
        {
            ChangeValueGoldAndDiamon(ShareNetWork.player.money, ShareNetWork.player.jewel);
            iSlotMoney = false;
        }
    }

    public void ChangeValueGoldAndDiamon(long gold, long diamond)
    {
        labelGold.text = CommonFunction.FormatMoney(gold);
        labelDiamond.text = CommonFunction.FormatMoney(diamond);
    }

    /// <summary>
    /// First step of the mail badge. OnDoneLoadDataNumMails counts the unread mails and then starts
    /// the reward request.
    /// </summary>
    void loadNumMails()
    {
        PoolAPI api = new PoolAPI();
        api.ExecuteMail(OnDoneLoadDataNumMails, socketplugin.ShareNetWork.player.userid);
    }

    /// <summary>
    /// A mail counts as unread when the key made from its createTime, id and the current user id is
    /// not found by CommonFunction.checkKey. Example: createTime "t", id 7 and user 42 give the key
    /// "t/7/42".
    /// </summary>
    void OnDoneLoadDataNumMails(ArrayList result)
    {
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode data = result[i] as JSONNode;
            string createTime = data["createTime"].Value;
            int id = data["id"].AsInt;
            string idTime = createTime + "/" + id + "/" + socketplugin.ShareNetWork.player.userid;
            if (!CommonFunction.checkKey(idTime))
                newMail++;
        }

        RewardData();
    }

    void OnErrorLoadDataNumMails()
    {
    }


    /// <summary>
    /// Second step of the badge. Its callback adds rewards to newMail and then draws the badge.
    /// </summary>
    public void RewardData()
    {
        PoolAPI api = new PoolAPI();
        api.ExecuteReward(OnDoneLoadDataReward);
    }

    /// <summary>
    /// A reward counts when trangthai is 0 and kl equals tong. Example: 3 unread mails and 1 such
    /// reward give 4. At 9 or more the badge shows "9". At 0 the badge text is cleared and the
    /// parent button gets the empty-box sprite.
    /// </summary>
    void OnDoneLoadDataReward(ArrayList result)
    {
		for (int i = 0; i < result.Count; ++i)
		{
			JSONNode data = result[i] as JSONNode;
            if (data["trangthai"].AsInt == 0 && data["kl"].AsInt == data["tong"].AsInt)
                newMail++;
		}

        if (newMail >= 9)
            numMails.text = "9";
        else
            numMails.text = "" + newMail;

        if (newMail == 0)
        {
            numMails.text = string.Empty;
            numMails.gameObject.transform.parent.GetComponent<UISprite>().spriteName = "nut-hom-thu_trong";
        }
        else 
        {
            numMails.gameObject.transform.parent.GetComponent<UISprite>().spriteName = "nut-hom-thu";
        }
    }


    /// <summary>
    /// Switches to room idroom, from 0 to 4. isResetSort makes the next list load start the current
    /// column larger-first instead of keeping the old direction. The loading spinner runs until the
    /// populator finishes drawing.
    /// </summary>
    void callRoom(int idroom)
    {
        khunghienthi.hideKhung();
        SoundManager.instance.PlayEfxClicked();
        isResetSort = true;
        ShareNetWork.player.roomid = idroom;
        loadList.StartLoading();
        ShareNetWork.centersenddata.calltaidanhsachphongtheoroom(this, ShareNetWork.player.roomid);

    }


    /// <summary>
    /// Only raises the flag, so the sort and redraw happen in Update.
    /// </summary>
    public void donetaidanhsachphong()
    {
        Debug.Log("Da nhan danh sach!!!!!!!dfisdkfdshjbsakjchsajkchsdjvdsk");
        isLoadRoomDone = true;
    }

    /// <summary>
    /// Asks for the table list of ShareNetWork.player.bigroomid. The result comes back through a
    /// listener callback. On failure exceptionchonchedochoi runs and Update stops the spinner.
    /// </summary>
    public void loadDataRoom()
    {
        loadList.StartLoading();
        Debug.Log("DANG GUI GOI TIN!!!!!!!!!!!!!!!!!");
        ShareNetWork.centersenddata.callchonchedochoi(this, ShareNetWork.player.bigroomid);
    }

    public void exceptionchonchedochoi(string message)
    {
        isLoadRoomError = true;
        this.message = message;
        
    }


    /// <summary>
    /// Same effect as donetaidanhsachphong. Either callback leads to one sort and redraw in Update.
    /// </summary>
    public void donedanhsachphong()
    {
		UnityEngine.Debug.Log ("Da nhan danh sach!!!!!!!abcd");
        isLoadRoomDone = true;
    }


    /// <summary>
    /// Rebuilds the scroll rows from the current order of liroom. Every sort method ends by calling
    /// this, so the rows match the sort. DoneLoadDataRoom runs once the populator is done.
    /// </summary>
    void createListRoom()
    {
        InfiniteListPopulator ipop = scrview.GetComponent<InfiniteListPopulator>();
        ipop.shopObj = this.gameObject;
        ipop.listItemsScrollView = ConvertRoomToArrList(ShareNetWork.player.liroom);
        ipop.scrollViewType = InfiniteListPopulator.ScrollViewType.Room;
        ipop.onDoneLoadData = DoneLoadDataRoom;
        ipop.StartDemo();
    }

    /// <summary>
    /// Scrolls back to the top after a rebuild and closes the spinner that callRoom or loadDataRoom
    /// started.
    /// </summary>
    private void DoneLoadDataRoom()
    {
        scrview.ResetPosition();
        loadList.StopLoad();
    }

    /// <summary>
    /// Copies the rooms into an ArrayList, which is the type the populator takes. The list order is
    /// kept.
    /// </summary>
    private ArrayList ConvertRoomToArrList(List<room> listRoom)
    {
        ArrayList newArr = new ArrayList();
        foreach (var r in listRoom)
        {
            newArr.Add(r);
        }
        return newArr;
    }

    /// <summary>
    /// Sets every column back to true. No method in this class calls it.
    /// </summary>
    void resetSort()
    {
        for(int i = 0; i < isHigher.Length; ++i)
        {
            isHigher[i] = true;
        }
    }

    /// <summary>
    /// Sorts by table id. Every sort method has the same shape. It shows only its own arrow, flips
    /// its column flag, points the arrow down (Y scale -1) when the new flag is true, and then runs
    /// an in-place pairwise exchange sort over all pairs i&lt;j. The order of equal items is not
    /// kept.
    /// </summary>
    void sortListByID()
    {
        sortPlace = 0;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[0].gameObject.SetActive(true);
        // Example: with the flag true on entry, it becomes false, the arrow points up, and ids
        // come out smallest first, such as 3, 8, 12. If the flag is false on entry, it becomes
        // true and the order is 12, 8, 3.
        if (isHigher[0])
        {
            arrow[0].transform.localScale = new Vector3(1, 1, 1);
            isHigher[0] = false;
        }
        else
        {
            isHigher[0] = true;//this is new value so next time it will be opposite.
            arrow[0].transform.localScale = new Vector3(1, -1, 1);
        }

        // O(n²) compare-and-swap. When the flag is true, a larger id at j moves in front. When it
        // is false, a smaller one does.
        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[0])
                {
                    if (ShareNetWork.player.liroom[i].tableid < ShareNetWork.player.liroom[j].tableid)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].tableid > ShareNetWork.player.liroom[j].tableid)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }

            }
        }
        this.createListRoom();
    }

    /// <summary>
    /// Orders only on whether status equals 1. When the flag is true, tables with status 1 go
    /// first. When it is false, they go last. All other status values count as one group.
    /// </summary>
    void sortListByStatus()
    {
        sortPlace = 1;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[1].gameObject.SetActive(true);
        if (isHigher[1])
        {
            arrow[1].transform.localScale = new Vector3(1, 1, 1);
            isHigher[1] = false;
        }
        else
        {
            isHigher[1] = true;//this is new value so next time it will be opposite.
            arrow[1].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[1])
                {
                    if (ShareNetWork.player.liroom[i].status != 1 && ShareNetWork.player.liroom[j].status == 1)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].status == 1 && ShareNetWork.player.liroom[j].status != 1)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                
            }
        }
        this.createListRoom();
    }

    /// <summary>
    /// Sorts by seated player count, songuoi. RecallList keeps this up to date from pushes, so a
    /// later sort uses current counts.
    /// </summary>
    void sortListByNumPlayers()
    {
        sortPlace = 2;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[2].gameObject.SetActive(true);
        if (isHigher[2])
        {
            arrow[2].transform.localScale = new Vector3(1, 1, 1);
            isHigher[2] = false;
        }
        else
        {
            isHigher[2] = true;//this is new value so next time it will be opposite.
            arrow[2].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[2])
                {
                    if (ShareNetWork.player.liroom[i].songuoi < ShareNetWork.player.liroom[j].songuoi)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].songuoi > ShareNetWork.player.liroom[j].songuoi)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }

            }
        }
        this.createListRoom();
    }

    /// <summary>
    /// Orders on the isduongdan flag. Unlike the numeric columns, a true column flag puts rooms
    /// with isduongdan false first, and a false column flag puts them last.
    /// </summary>
    void sortListByDD()
    {
        sortPlace = 3;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[3].gameObject.SetActive(true);
        if (isHigher[3])
        {
            arrow[3].transform.localScale = new Vector3(1, 1, 1);
            isHigher[3] = false;
        }
        else
        {
            isHigher[3] = true;//this is new value so next time it will be opposite.
            arrow[3].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[3])
                {
                    if (ShareNetWork.player.liroom[i].isduongdan && !ShareNetWork.player.liroom[j].isduongdan)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (!ShareNetWork.player.liroom[i].isduongdan && ShareNetWork.player.liroom[j].isduongdan)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                } 
            }
        }
        this.createListRoom();
    }

    /// <summary>
    /// Sorts by the sola value of each room, in the same direction rules as the numeric columns.
    /// </summary>
    void sortListBySoLa()
    {
        sortPlace = 4;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[4].gameObject.SetActive(true);
        if (isHigher[4])
        {
            arrow[4].transform.localScale = new Vector3(1, 1, 1);
            isHigher[4] = false;
        }
        else
        {
            isHigher[4] = true;//this is new value so next time it will be opposite.
            arrow[4].transform.localScale = new Vector3(1, -1, 1);
        }
        
        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[4])
                {
                    if (ShareNetWork.player.liroom[i].sola < ShareNetWork.player.liroom[j].sola)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].sola > ShareNetWork.player.liroom[j].sola)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
            }
        }
        this.createListRoom();
    }
    /// <summary>
    /// Sorts by cuocla, with the larger first when the column flag is true.
    /// </summary>
    void sortListByCuocLa()
    {
        sortPlace = 5;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[5].gameObject.SetActive(true);
        if (isHigher[5])
        {
            arrow[5].transform.localScale = new Vector3(1, 1, 1);
            isHigher[5] = false;
        }
        else
        {
            isHigher[5] = true;//this is new value so next time it will be opposite.
            arrow[5].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[5])
                {
                    if (ShareNetWork.player.liroom[i].cuocla < ShareNetWork.player.liroom[j].cuocla)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].cuocla > ShareNetWork.player.liroom[j].cuocla)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                
            }
        }
        this.createListRoom();
    }
    /// <summary>
    /// Sorts by cuoclo10 times cuocla, not by cuoclo10 alone. Example: cuocla 100 with cuoclo10 2
    /// gives 200, and cuocla 50 with cuoclo10 5 gives 250, so the second room ranks higher.
    /// </summary>
    void sortListByCuocLo10()
    {
        sortPlace = 6;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[6].gameObject.SetActive(true);
        if (isHigher[6])
        {
            arrow[6].transform.localScale = new Vector3(1, 1, 1);
            isHigher[6] = false;
        }
        else
        {
            isHigher[6] = true;//this is new value so next time it will be opposite.
            arrow[6].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[6])
                {
                    if (ShareNetWork.player.liroom[i].cuoclo10 * ShareNetWork.player.liroom[i].cuocla < ShareNetWork.player.liroom[j].cuoclo10 * ShareNetWork.player.liroom[j].cuocla)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].cuoclo10 * ShareNetWork.player.liroom[i].cuocla > ShareNetWork.player.liroom[j].cuoclo10 * ShareNetWork.player.liroom[j].cuocla)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }

            }
        }
        this.createListRoom();
    }
    /// <summary>
    /// Sorts by soseo, with the larger first when the column flag is true.
    /// </summary>
    void sortListByNumPen()
    {
        sortPlace = 7;
        for (int i = 0; i < 8; ++i)
        {
            arrow[i].gameObject.SetActive(false);
        }
        arrow[7].gameObject.SetActive(true);
        if (isHigher[7])
        {
            arrow[7].transform.localScale = new Vector3(1, 1, 1);
            isHigher[7] = false;
        }
        else
        {
            isHigher[7] = true;//this is new value so next time it will be opposite.
            arrow[7].transform.localScale = new Vector3(1, -1, 1);
        }

        int num = ShareNetWork.player.liroom.Count;
        for (int i = 0; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                if (isHigher[7])
                {
                    if (ShareNetWork.player.liroom[i].soseo < ShareNetWork.player.liroom[j].soseo)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }
                else
                {
                    if (ShareNetWork.player.liroom[i].soseo > ShareNetWork.player.liroom[j].soseo)
                    {
                        room temp = ShareNetWork.player.liroom[i];
                        ShareNetWork.player.liroom[i] = ShareNetWork.player.liroom[j];
                        ShareNetWork.player.liroom[j] = temp;
                    }
                }

            }
        }
        this.createListRoom();
    }
    /// <summary>
    /// Sends the create-table request with the dropdown's settings. The cuoclo amount is sent only
    /// when the cuoclo10 toggle is on. Otherwise 0 goes out.
    /// </summary>
    public void callCreateTable()
    {
        DropdownControl dropDownCreate = createNewTable.GetComponent<DropdownControl>();
        dropDownCreate.hideAll();
        createNewTable.SetActive(false);
		loadList.StartLoading();
        if (dropDownCreate.cuoclo10.value)
        {
            ShareNetWork.centersenddata.calltaobanchoi(this, dropDownCreate.cuocla, dropDownCreate.cuoclo, toggleDuongDan.value, dropDownCreate.soseo, dropDownCreate.solabai);
        }
        else
            ShareNetWork.centersenddata.calltaobanchoi(this, dropDownCreate.cuocla, 0, toggleDuongDan.value, dropDownCreate.soseo, dropDownCreate.solabai);
    }

    /// <summary>
    /// Quick play. When TutorialStatus is 0 the tutorial moves on to step 14 first. Success comes
    /// back through donexinchoi and failure through exceptionxinchoi.
    /// </summary>
    void callPlay()
    {
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStep(14);
        }
        SoundManager.instance.PlayEfxClicked();
        loadList.StartLoading();

        ShareNetWork.centersenddata.callchoingay(this);
    }

    /// <summary>
    /// Only raises the flag. Update then waits two seconds before loading Gameplay.
    /// </summary>
    public void donexinchoi()
    {
        isLoadPlayScene = true;
    }

    void delayDoneXinChoi()
    {
        AutoFade.LoadLevel("Gameplay", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Saves the error text. Update stops the spinner and shows it.
    /// </summary>
    public void exceptionxinchoi(string message)
    {
        isErrorXinChoi = true;
        this.message = message;
    }

    /// <summary>
    /// Joins the clicked table only if the player's money divided by 20 covers its cuocla. Example:
    /// money 1000 gives 50, so a table with cuocla 60 is turned down. With integer types, money
    /// 1019 still gives 50.
    /// </summary>
    void callOpenRoom(GameObject obj)
    {
		SoundManager.instance.PlayEfxClicked();
        loadList.StartLoading();
        ScrollRoom theclickedroom = obj.GetComponent<ScrollRoom>();
		if(ShareNetWork.player.money/20 < theclickedroom.cuocla)
		{
			notiMessage.ShowNotification(DefineLanguage.RoomSelectNotEMoney[GlobalVariable.Instance.indexLanguage]);
			// The IsInvoking check stops repeated clicks from queuing more than one move to the
			// shop.
			if (!IsInvoking("callBuyGold"))
			{
				Invoke("callBuyGold", GlobalVariable.Instance.TIME_WAIT_POPUP);
			}
			return;
		}
		// Rebuilds a room from the row's fields, because the server call takes a room and not the
		// row component.
		room roomchosen = new room(theclickedroom.idphong, theclickedroom.status, theclickedroom.songuoi, theclickedroom.duongdan, theclickedroom.cuocla, theclickedroom.cuoclo, theclickedroom.soseo, theclickedroom.sola);
		
		ShareNetWork.centersenddata.callchonphong(this, roomchosen);
    }

    /// <summary>
    /// Toggles the table-info popup. If it is open it closes. If not, it opens next to the clicked
    /// row and asks for that table's players.
    /// </summary>
    void callInfoTable(GameObject obj)
    {
		SoundManager.instance.PlayEfxClicked();
        if (khunghienthi.gameObject.transform.GetChild(0).gameObject.activeSelf)
        {
            khunghienthi.hideKhung();
        }
        else
        {
            // The button sits two levels below the row object that holds ScrollRoom, so the code
            // climbs two parents to reach it.
            ScrollRoom theclickedroom = obj.transform.parent.gameObject.transform.parent.gameObject.GetComponent<ScrollRoom>();
            pos = obj.transform.parent.gameObject.transform.parent.gameObject.transform.localPosition.y;
            khunghienthi.initKhung(pos);
            room table = new room(theclickedroom.idphong, theclickedroom.status, theclickedroom.songuoi, theclickedroom.duongdan, theclickedroom.cuocla, theclickedroom.cuoclo, theclickedroom.soseo, theclickedroom.sola);
            // Recorded before the request goes out, so danhsachnguoichoi can drop replies for any
            // other table.
            currRequestRoom = theclickedroom.idphong;
            socketplugin.ShareNetWork.centersenddata.calltaidanhsachnguoichoitrongban(this, table);
        }
    }

    /// <summary>
    /// Only stores the reply for the latest request. Update shows it on the next frame.
    /// </summary>
    public void danhsachnguoichoi(int idtable, Player[] liplayer) {
        if(currRequestRoom == idtable)
        {
            listPlayer = liplayer;
            isLoadListPlayer = true;
        }
    }


    /// <summary>
    /// Counts the non-null seats as the online count and writes it into the row and into liroom.
    /// Example: seats [p, null, p, null] give 2.
    /// </summary>
    void preUpdateRoom(int id, Player[] liplayer) {
        byte online = 0;
        for(int i = 0; i < liplayer.Length; ++i)
        {
            if (liplayer[i] != null)
                ++online;
        }
      
        RecallList(id, online);
	}

	/// <summary>
	/// Called through Invoke by callOpenRoom when money is too low. It pushes two screen ids and
	/// then loads Shop.
	/// </summary>
	void callBuyGold()
	{
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(10);
		AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
	}

    /// <summary>
    /// Escape and the menu button do nothing while TutorialStatus is 0. Otherwise it leaves the
    /// room, resets the screen stack to ids 1 and 2, and loads MenuGame.
    /// </summary>
    void callMenu()
    {
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            return;
        }
        socketplugin.ShareNetWork.centersenddata.callleaveroom();
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.ClearScreen();
        NavgatorScreen.AddScreen(1);
        NavgatorScreen.AddScreen(2);
        AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Each scene change below pushes 28 and then a screen id onto NavgatorScreen before it loads
    /// the target scene.
    /// </summary>
    void callMailBox()
    {
		SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(28);
        NavgatorScreen.AddScreen(17);
        AutoFade.LoadLevel("MailBox", 0.5f, 0.2f, Color.clear);
    }

    public void callAddGold()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(10);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    public void callAddDiamond()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(11);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    public void callChat()
    {
		SoundManager.instance.PlayEfxClicked();
        openChat();
    }

    public void callStore()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(9);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    public void callRank()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		AutoFade.LoadLevel("Ranking", 0.5f, 0.2f, Color.clear);
    }

    public void callInfo()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(29);
        AutoFade.LoadLevel("MailBox", 0.5f, 0.2f, Color.clear);
    }

    public void callFriends()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(7);
        AutoFade.LoadLevel("Friend", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Opens the create-table dropdown with the current bigroomid. callCreateTable or callHuyBan
    /// closes it again.
    /// </summary>
    void callTaoBan()
    {
		SoundManager.instance.PlayEfxClicked();
        DropdownControl drop = createNewTable.GetComponent<DropdownControl>();
        drop.scene = DropdownControl.InviteFrom.Room;
        drop.chosenRoomID = ShareNetWork.player.bigroomid;
        createNewTable.SetActive(true);
    }

    public void callHuyBan()
    {
		SoundManager.instance.PlayEfxClicked();
        createNewTable.GetComponent<DropdownControl>().hideAll();
        createNewTable.SetActive(false);
    }

    void openChat()
    {
		SoundManager.instance.PlayEfxClicked();
        panelChat.SetActive(true);
        chatScript.ShowChat();
    }
    public void closeChat()
    {
		SoundManager.instance.PlayEfxClicked();
        chatScript.HideChat();
        panelChat.SetActive(false);
    }

    void openPlayerInfo()
    {
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(28);
		NavgatorScreen.AddScreen(6);
        AutoFade.LoadLevel("InfoAcc", 0.5f, 0.2f, Color.clear);
    }



    /// <summary>
    /// callRoom1 to callRoom5 map the tab buttons to the room indexes 0 to 4.
    /// </summary>
    void callRoom1()
    {
        callRoom(0);
    }
    
    void callRoom2()
    {
        callRoom(1);
    }

    void callRoom3()
    {
        callRoom(2);
    }

    void callRoom4()
    {
        callRoom(3);
    }

    void callRoom5()
    {
        callRoom(4);
    }



    // Invite Game
    bool isErrorAccept = false;

    /// <summary>
    /// Set by loimoi, with the invite fields below. Update starts DelayShowDialog once for it.
    /// </summary>
    bool isShowInvite = false;
    int userIdInvite;
    string userNameInvite;
    long muccuoclaInvite;
    string userIdFB;
    byte loginInvite;
    string avataIdInvite;

    public TweenPosition inviteGame;
    public Texture2D defaultAvata;
    public GameObject avatarInvite;
    public UILabel messageInvite;

    /// <summary>
    /// Stores a new invite and overwrites any pending one. An empty name becomes "Player" plus the
    /// user id, such as "Player42".
    /// </summary>
    public void loimoi(int userid, string nick, byte ilogin, string name, long muccuocla, string avatar)
    {
        isShowInvite = true;
        userIdInvite = userid;
        userNameInvite = name == string.Empty ? "Player" + userid : name;
        muccuoclaInvite = muccuocla;
        userIdFB = nick;
        loginInvite = ilogin;
        avataIdInvite = avatar;
    }

    public void exceptionphanhoiloimoi(string message)
    {
        isErrorAccept = true;
        this.message = message;
        
    }

    /// <summary>
    /// Passes this panel to the call twice, as both listeners it needs. A failure comes back
    /// through exceptionphanhoiloimoi.
    /// </summary>
    public void AcceptInvite()
    {
        SoundManager.instance.PlayEfxClicked();
        print("Accept Invite");
        ShareNetWork.centersenddata.callchapnhanloimoi(this, this);
    }

    /// <summary>
    /// Tells the server the invite was declined and slides the dialog away at once, so the
    /// coroutine's later PlayReverse changes nothing visible.
    /// </summary>
    public void CancelInvite()
    {
        SoundManager.instance.PlayEfxClicked();
        print("Cancel Invite");
        ShareNetWork.centersenddata.callhuyloimoi();
        inviteGame.PlayReverse();
    }

    /// <summary>
    /// When loginInvite is 2, the avatar is fetched by user id and nick. For any other value it
    /// uses the avatar id instead. The message is formatted from the name and the short form of the
    /// bet.
    /// </summary>
    public void BindDataInvite()
    {
        if (loginInvite == 2)
        {
            StartCoroutine(LoadAvataFBInvite(userIdInvite, userIdFB));
        }
        else
        {
            StartCoroutine(LoadAvataGuestAndAccInvite(userIdInvite, avataIdInvite));
        }
		messageInvite.text = String.Format(DefineLanguage.MenuMessageInvite[GlobalVariable.Instance.indexLanguage],userNameInvite, CommonFunction.ToShortString(muccuoclaInvite));
    }

    /// <summary>
    /// Shows the invite for 10 seconds, then hides it and clears the text, whether or not the
    /// player answered.
    /// </summary>
    private IEnumerator DelayShowDialog()
    {
        inviteGame.PlayForward();
        BindDataInvite();
        yield return new WaitForSeconds(10f);
        inviteGame.PlayReverse();
        messageInvite.text = string.Empty;
    }

    /// <summary>
    /// Waits for the cached avatar fetch and makes a sprite from the whole texture, with its pivot
    /// at the bottom-left corner.
    /// </summary>
    private IEnumerator LoadAvataFBInvite(int userId, string nick)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, nick, string.Empty));
        yield return cd.coroutine;
        Texture2D result = cd.result as Texture2D;
        avatarInvite.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    /// <summary>
    /// Same as LoadAvataFBInvite, except the fetch uses the avatar id and no nick.
    /// </summary>
    private IEnumerator LoadAvataGuestAndAccInvite(int userId, string avataId)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, String.Empty, avataId));
        yield return cd.coroutine;
        Texture2D result = cd.result as Texture2D;
        avatarInvite.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    /// <summary>
    /// Set by exceptionxinchoi. Update stops the spinner and shows the message.
    /// </summary>
    bool isErrorXinChoi = false;

    /// <summary>
    /// Latest table status push, read in Update together with isUpdateStatus.
    /// </summary>
    int tableID;
    bool isWait;

    /// <summary>
    /// Latest player-count push. These fields are kept apart from the status push so both can be
    /// applied in one frame.
    /// </summary>
    byte numPlayers;
    int numPlayersTableID;


    /// <summary>
    /// Only stores the push and raises isUpdateStatus. The rows are changed in Update.
    /// </summary>
    public void capnhattrangthaiban(int tableid, bool iswait)
    {
        tableID = tableid;
        isWait = iswait;
        isUpdateStatus = true;
    }

    /// <summary>
    /// Only stores the count and raises isUpdateNumPlayers. The rows are changed in Update.
    /// </summary>
    public void capnhatsoluongonline(int tableid, byte soluong)
    {
        numPlayersTableID = tableid;
        numPlayers = soluong;
        isUpdateNumPlayers = true;
    }

    /// <summary>
    /// Writes the count into every visible row with this table id and redraws it, then into the
    /// matching liroom entries. A table that is not in view is still updated in liroom, so it shows
    /// the new count after the next rebuild.
    /// </summary>
    void RecallList(int tableid, byte numPlayers)
    {
        GameObject model = scrview.transform.GetChild(0).gameObject;
        for (int i = 0; i < model.transform.childCount; ++i)
        {
           ScrollRoom scr =  model.transform.GetChild(i).GetComponent<ScrollRoom>();
            if (tableid == scr.idphong)
            {
                scr.songuoi = numPlayers;
                scr.setItem();
            }
        }
        for (int i = 0; i < ShareNetWork.player.liroom.Count; ++i)
        {
			if(tableid == ShareNetWork.player.liroom[i].tableid)
			{
                ShareNetWork.player.liroom[i].songuoi = numPlayers;
			}
        }
    }

    /// <summary>
    /// A true flag (the table is playing) is stored as status 1, which the row draws as "dang choi",
    /// and false as 0. This is the same value the status sort groups on.
    /// </summary>
    void RecallList(int tableid, bool isWait)
    {
        // Same two passes as the byte overload, for the status value.
        GameObject model = scrview.transform.GetChild(0).gameObject;
        for (int i = 0; i < model.transform.childCount; ++i)
        {
            ScrollRoom scr = model.transform.GetChild(i).GetComponent<ScrollRoom>();
            if (tableid == scr.idphong)
            {
                scr.status = (byte)(isWait ? 1 : 0);
                scr.setItem();
            }
        }
        for (int i = 0; i < ShareNetWork.player.liroom.Count; ++i)
        {
			if(tableid == ShareNetWork.player.liroom[i].tableid)
            {
                ShareNetWork.player.liroom[i].status = (byte)(isWait ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Set by the money push callback and cleared in Update after the labels are redrawn.
    /// </summary>
    bool iSlotMoney = false;
    public void updatemoney()
    {
        iSlotMoney = true;
    }

    /// <summary>
    /// Static, so the chosen column lasts beyond this panel's lifetime. The next visit sorts by the
    /// same column.
    /// </summary>
    static byte sortPlace = 0;

    /// <summary>
    /// Static, set by callRoom and cleared by the next list load in Update.
    /// </summary>
    static bool isResetSort = false;
}
