/*
 * Drives the Liêng table screen from the main thread by turning the listener's stored data into
 * view changes in a fixed order each frame. Update handles entering a table before the reset and
 * the reset before the deal, so a rejoin that arrives with a hand already running first clears the
 * old seats and then deals the new hand in the same frame. Turns go through a queue on the shared
 * TableCard: AddTurn adds EndTurnCard objects under lock(this), and Update takes them back with
 * GetTurn until none remain. The button methods only send requests through
 * ShareNetWork.centersenddata, and the view changes only when the answers come back through the
 * listener.
 */
using UnityEngine;
using System.Collections.Generic;
using socketplugin;
using gameplaysources;

/// <summary>
/// The Liêng scene: the table list, then the table with one InfoPlayerLIENG per seat (players[0]
/// is the local player, the others follow TableCard.convpos). Every seat's three cards come in the
/// deal; the others' show their backs until the hand ends. Messenger calls the
/// capnhatroomcardListener methods on the socket thread; they only store what came and raise
/// flags, and Update applies them.
/// </summary>
public class LiengController : MonoBehaviour, capnhatroomcardListener
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened controller.
    /// </summary>
    public static LiengController instant;
    public static Color myColorWhite = Color.white;
    public static Color myColorBlack = Color.gray;

    public int gameid = 1;
    public int timeturn = 10;//Giay moi luot (10 x 5 = maxtime cua InfoPlayerLIENG)
    public GameObject panelChonBan;
    public GameObject panelBan;
    public UIGrid gridChonBan;
    public ItemChonBanLieng itemChonBan;
    public InfoPlayerLIENG[] players;
    public GameObject btnBatDau;
    public GameObject panelAction;//To, theo, xa lang, bo
    public GameObject panelInvite;
    public UILabel lbTienThang;
    public UILabel lbCountDown;
    public NotiMessage noti;

    private bool playing;
    /// <summary>
    /// -1 means no countdown is running; the label is shown only when the value is positive.
    /// </summary>
    private int countdown = -1;
    /// <summary>
    /// Time.time when the countdown value arrived. If 10 arrives at 3.4 s, at 6.0 s the label shows
    /// 10 - (int)2.6 = 8, and it never goes below 0.
    /// </summary>
    private float countdownstart;
    private string message;
    /// <summary>
    /// Game id of the last invitation, -1 until one arrives; chapNhanLoiMoi sends it unchanged.
    /// </summary>
    private int invitegameid = -1;

    /// <summary>
    /// Set by the listener methods and cleared by Update when it acts on them.
    /// </summary>
    private bool isdanhsach;
    private bool isvaoban;
    private bool isupdateseats;
    private bool isstartgame;
    private bool isnewgame;
    private bool isroiban;
    private bool iscountdown;

    void Awake()
    {
        instant = this;
    }

    void Start()
    {
        // Registered before the table list is requested, so the answer arrives here.
        ShareNetWork.session.itsMessenger.setRoomCardLiengListener(this);
        panelChonBan.SetActive(true);
        panelBan.SetActive(false);
        ShareNetWork.centersenddata.calllaydanhsachbanchoilieng(gameid);
    }

    void Update()
    {
        // Read once per frame and may be null before joining; each table step below is then
        // skipped and its flag stays raised until a table exists.
        TableCard table = ShareNetWork.player.tablecardlieng;
        if (isdanhsach)
        {
            isdanhsach = false;
            ShowDanhSach();
        }
        // Vao lai ban dang choi: sub 5 (ingamecardrecon 3) va sub 32 (startcardgamerecon 1)
        if (ShareNetWork.player.ingamecardrecon == 3)
        {
            // The reconnect markers are reset so each one triggers its steps only once.
            ShareNetWork.player.ingamecardrecon = 0;
            isvaoban = true;
        }
        if (ShareNetWork.player.startcardgamerecon == 1 && table != null)
        {
            ShareNetWork.player.startcardgamerecon = 0;
            isvaoban = true;
            isstartgame = true;
        }
        if (isvaoban && table != null)
        {
            isvaoban = false;
            playing = false;
            PlaySound(9);
            panelChonBan.SetActive(false);
            panelBan.SetActive(true);
            // Raising the reset here lets the block below clear the previous table's view in this
            // same frame.
            isnewgame = true;//Ban moi: xoa bai, cuoc, trang thai, ket qua va tien thang cua ban cu
        }
        if (isupdateseats && table != null)
        {
            isupdateseats = false;
            ShowSeats(table);
        }
        if (iscountdown)
        {
            iscountdown = false;
            // Restarts the clock whenever a new value arrives, including a stop (-1), which hides
            // the label.
            countdownstart = Time.time;
            lbCountDown.gameObject.SetActive(countdown > 0);
        }
        if (countdown > 0 && lbCountDown.gameObject.activeSelf)
        {
            lbCountDown.text = string.Empty + System.Math.Max(0, countdown - (int)(Time.time - countdownstart));
        }
        if (isnewgame && table != null)
        {
            isnewgame = false;
            playing = false;
            // Stopping the hand first means the ShowSeats call below shows the start button to the
            // table master and hides the action panel.
            for (int i = 0; i < players.Length; i++)
            {
                players[i].DisableTimer();
                players[i].HidePoker();
                players[i].UpdateStatus(0);
            }
            lbTienThang.text = string.Empty;
            ShowSeats(table);
        }
        if (isstartgame && table != null)
        {
            isstartgame = false;
            playing = true;
            lbCountDown.gameObject.SetActive(false);
            for (int i = 0; i < table.Songuoichoimax; i++)
            {
                // Seats without cards are skipped: they are empty or not in this hand.
                if (table.getcountcard(i) == 0)
                {
                    continue;
                }
                InfoPlayerLIENG view = players[table.convpos(i)];
                view.HideEvent();
                view.SetResult(string.Empty);
                // donedulieubanstart sets Totalusesbet to null, so a freshly started hand shows a
                // bet of 0.
                view.betmoney = table.Totalusesbet != null ? table.Totalusesbet[i] : 0;
                view.isupdatebet = true;
                view.ShowPoker(table.getcountcard(i));
                // Only the local seat's cards (Curuserpos) are turned face up.
                ShowPoker(table, i, i == table.Curuserpos);
            }
            lbTienThang.text = CommonFunction.FormatMoney(table.Tienthang);
            ShowTimer(table, table.Curturn);
            ShowEvents(table, GetEvents(table));
        }
        EndTurnCard turn = GetTurn(table);
        // Every queued turn is applied in this one frame, until GetTurn returns null.
        while (turn != null)
        {
            ShowTurn(table, turn);
            turn = GetTurn(table);
        }
        if (isroiban)
        {
            isroiban = false;
            playing = false;
            PlaySound(10);
            panelBan.SetActive(false);
            panelChonBan.SetActive(true);
            // The list is requested again so the table list is up to date when it reappears.
            ShareNetWork.centersenddata.calllaydanhsachbanchoilieng(gameid);
        }
        // Only one message is kept: if a second arrives before Update runs, only the later one is
        // shown.
        if (message != null)
        {
            noti.ShowNotification(message);
            message = null;
        }
    }

    public void PlaySound(int code)
    {
        // The sound codes used here are 9 for joining, 10 for leaving, 7 for the local player's
        // turn, 5 for the end of a hand, and 1 or 2 for a win or a loss.
        CardGameListAudio.numsound.Add(code);
    }

    /// <summary>Buttons of the table list: a table id, or -1 (an empty slot) to be seated anywhere.</summary>
    public void choiNgay(int tableid)
    {
        if (tableid < 0)
        {
            ShareNetWork.centersenddata.callvaobanchoingaylieng(gameid);
        }
        else
        {
            ShareNetWork.centersenddata.callvaobanlieng(gameid, tableid);
        }
    }

    public void batDau()
    {
        ShareNetWork.centersenddata.callbatdautrandaulieng();
    }

    /// <summary>To: raises by the table's stake.</summary>
    public void to()
    {
        TableCard table = ShareNetWork.player.tablecardlieng;
        // Every action sends Turnnum, which ties the request to the turn the client is currently
        // seeing.
        ShareNetWork.centersenddata.calltolieng(table.Turnnum, table.Muccuoc);
    }

    public void theo()
    {
        ShareNetWork.centersenddata.calltheolieng(ShareNetWork.player.tablecardlieng.Turnnum);
    }

    public void xaLang()
    {
        // Xa lang bets the player's entire current balance.
        ShareNetWork.centersenddata.callxalanglieng(ShareNetWork.player.tablecardlieng.Turnnum, ShareNetWork.player.money);
    }

    public void bo()
    {
        ShareNetWork.centersenddata.callboluotlieng(ShareNetWork.player.tablecardlieng.Turnnum);
    }

    public void chapNhanLoiMoi()
    {
        ShareNetWork.centersenddata.callchapnhanloimoicardlieng(invitegameid);
    }

    public void moiChoi()
    {
        panelInvite.SetActive(true);
    }

    public void roiBan()
    {
        // The screen switches back to the list only when donemeroiban answers.
        ShareNetWork.centersenddata.callroibanlieng(gameid, ShareNetWork.player.tablecardid);
    }

    public void callMenu()
    {
        SoundManager.instance.PlayEfxChangeScene();
        AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
    }

    private void ShowDanhSach()
    {
        foreach (Transform child in gridChonBan.transform)
        {
            Destroy(child.gameObject);
        }
        List<TableCard> tables = ShareNetWork.player.litablecardlieng;
        // Each row holds up to three tables: with 7 tables, GetRange gives rows of 3, 3 and 1.
        for (int i = 0; i < tables.Count; i += 3)
        {
            GameObject row = NGUITools.AddChild(gridChonBan.gameObject, itemChonBan.gameObject);
            // The copy is activated regardless of the template's own state.
            row.SetActive(true);
            row.GetComponent<ItemChonBanLieng>().InitItem(tables.GetRange(i, System.Math.Min(3, tables.Count - i)));
        }
        gridChonBan.Reposition();
    }

    private void ShowSeats(TableCard table)
    {
        for (int i = 0; i < table.Songuoichoimax; i++)
        {
            Player p = table.playerontable[i].player;
            InfoPlayerLIENG view = players[table.convpos(i)];
            // A seat with no player, or one whose userid is 0 or less, is drawn with blank info.
            if (p != null && p.userid > 0)
            {
                view.ShowInfo(p.userid, p.nick, p.name, p.avatar, p.ilogin, p.money, p.xpcard);
            }
            else
            {
                view.ShowInfo(0, string.Empty, string.Empty, string.Empty, 0, 0, 0);
            }
            // Users who are waiting get avatar mode 0, and everyone else gets 1.
            view.SetActiveAvatar(table.playerontable[i].status == PosonTableInfo.HAS_USER_WAIT ? 0 : 1);
        }
        // The table's countdown is picked up here, and the raised flag makes Update restart the
        // clock.
        countdown = table.Iscountdown ? table.Timeremaincountdown : -1;
        iscountdown = true;
        ShowButtons(table);
    }

    private void ShowButtons(TableCard table)
    {
        // The start button appears only for the table master between hands, and the action panel
        // only while the current turn is the local seat's.
        btnBatDau.SetActive(!playing && table.Usermasterid == ShareNetWork.player.userid);
        panelAction.SetActive(playing && table.Curturn == table.Curuserpos);
    }

    private void ShowTimer(TableCard table, int curturn)
    {
        // All timers stop first, so a curturn of -1 or one out of range leaves every timer
        // stopped, which is how the end of a hand is shown.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].DisableTimer();
        }
        if (curturn >= 0 && curturn < table.Songuoichoimax)
        {
            players[table.convpos(curturn)].StartTimer(timeturn);
            if (curturn == table.Curuserpos)
            {
                PlaySound(7);
            }
        }
        ShowButtons(table);
    }

    /// <summary>Seat pos's three cards on its "Pocker" children: the faces when open, else the backs.</summary>
    private void ShowPoker(TableCard table, int pos, bool open)
    {
        List<int> cards = table.getlistcards4lieng(pos);
        // The seat's "Pocker" child needs at least as many children as the seat has cards; a card
        // value indexes CommonFunction.ListPocker.
        Transform pocker = players[table.convpos(pos)].transform.Find("Pocker");
        for (int i = 0; i < cards.Count; i++)
        {
            pocker.GetChild(i).gameObject.SetActive(true);
            pocker.GetChild(i).GetComponent<UISprite>().spriteName = open ? CommonFunction.ListPocker[cards[i]] : "QUAN BAI UP";
        }
    }

    private void ShowTurn(TableCard table, EndTurnCard turn)
    {
        // Type 2 is a fold (doneboluot); 1 is a bet and 3 is a timeout.
        if (turn.type == 2)
        {
            players[table.convpos(turn.curturn)].ShowBoluot();
        }
        // Bounded by both the status array and the seat count, so a short or long ac array cannot
        // overrun.
        for (int i = 0; i < turn.ac.Length && i < table.Songuoichoimax; i++)
        {
            players[table.convpos(i)].UpdateStatus(turn.ac[i]);
        }
        lbTienThang.text = CommonFunction.FormatMoney(turn.tienthang);
        if (turn.tablestatus == 1)
        {
            //Het van: lat bai moi nguoi
            playing = false;
            ShowTimer(table, -1);
            // Every seat that has cards is turned face up.
            for (int i = 0; i < table.Songuoichoimax; i++)
            {
                if (table.getcountcard(i) > 0)
                {
                    ShowPoker(table, i, true);
                }
            }
            PlaySound(5);
        }
        else
        {
            ShowTimer(table, turn.nextturn);
        }
        ShowEvents(table, turn.lsteventgame);
    }

    private void ShowEvents(TableCard table, List<EventCardGame> events)
    {
        if (events == null)
        {
            return;
        }
        foreach (EventCardGame ev in events)
        {
            for (int i = 0; i < table.Songuoichoimax; i++)
            {
                // Seats the event does not touch have status 0.
                if (ev.getStatus(i) == 0)
                {
                    continue;
                }
                InfoPlayerLIENG view = players[table.convpos(i)];
                if (ev.getType() >= EventCardGame.WIN_TRANG && ev.getType() <= EventCardGame.LOSE_NORMAL)
                {
                    view.ShowWinLose(ev.getType(), ev.getValue(i));
                    view.SetResult(string.Empty + ev.getValue(i));
                    // Event types below LOSE_CONG play the win sound (1), and the rest of the
                    // range plays the loss sound (2).
                    PlaySound(ev.getType() < EventCardGame.LOSE_CONG ? 1 : 2);
                }
                if (ev.getUnit() == EventCardGame.CHANGE_MONEY)
                {
                    view.CallChangeMoney(ev.getAmount(i), ev.getTotal(i), 0f);
                    if (table.playerontable[i].player != null)
                    {
                        // The Player's money is kept in step, so a later ShowSeats shows the new
                        // total.
                        table.playerontable[i].player.money = ev.getTotal(i);
                    }
                }
            }
        }
    }

    private List<EventCardGame> GetEvents(TableCard table)
    {
        List<EventCardGame> events = new List<EventCardGame>();
        // Uses the same lock that the listener holds while adding events, so a partly filled queue
        // is never read.
        lock (this)
        {
            EventCardGame ev = table.GetEventGame();
            while (ev != null)
            {
                events.Add(ev);
                ev = table.GetEventGame();
            }
        }
        return events;
    }

    private EndTurnCard GetTurn(TableCard table)
    {
        if (table == null)
        {
            // A null table gives null, which ends Update's loop over queued turns.
            return null;
        }
        lock (this)
        {
            return table.getEndTurnCard();
        }
    }

    /// <summary>
    /// Runs on the socket thread: the table's turn numbers and winnings are updated, and the turn
    /// is queued together, under the lock, with 0 and null passed for the open-card details.
    /// </summary>
    private void AddTurn(int type, bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int[] lstplayer, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        TableCard table = ShareNetWork.player.tablecardlieng;
        lock (this)
        {
            table.UpdateTurn(preturn, curturn, turnnum);
            table.Tienthang = tienthang;
            table.addEndTurnCard(new EndTurnCard(type, isfirstround, turnnum, codeaction, dec, cardpointer, 0, null, lstplayer, null, tienthang, preturn, curturn, tablestatus, lsteventgame));
        }
    }

    #region capnhatroomcardListener (socket thread)

    public void donephongdanhsachmuccuoc(int gameid)
    {
        isdanhsach = true;
    }

    public void donevaoban(int gameid, int tableid)
    {
        isvaoban = true;
    }

    public void donenewgame(int gameid, int tableid)
    {
        isnewgame = true;
    }

    public void donedulieuban(int tablestatus)
    {
        isupdateseats = true;
    }

    public void doneroiban(int userid, int pos, int status)
    {
        isupdateseats = true;
    }

    public void doneothervaoban(int userid, int pos, int status)
    {
        isupdateseats = true;
    }

    public void donestartgamenow(int usermaster)
    {
    }

    public void donetrangthaiban(int gameid, int tableid, int turnnumup, int turnnumdown, int itimeline, int idelaytime)
    {
        TableCard table = ShareNetWork.player.tablecardlieng;
        // The time left (itimeline - idelaytime) goes to the timer of the seat whose turn it is.
        players[table.convpos(table.Curturn)].UpdateTimer(itimeline - idelaytime);
    }

    public void donecountdownstart(int iscountdown, int nsecremain, int umaster)
    {
        // Update reads the seconds remaining when it restarts the clock.
        countdown = nsecremain;
        this.iscountdown = true;
    }

    public void donecountdownstop(int iscountdown, int nsecremain, int umaster)
    {
        // -1 hides the countdown once Update handles the flag.
        countdown = -1;
        this.iscountdown = true;
    }

    public void doneendtime(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        AddTurn(3, isfirstround, turnnum, codeaction, dec, cardpointer, lstplayer, tienthang, preturn, curturn, tablestatus, lsteventgame);
    }

    public void doneboluot(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        AddTurn(2, isfirstround, turnnum, codeaction, dec, cardpointer, lstplayer, tienthang, preturn, curturn, tablestatus, lsteventgame);
    }

    /// <summary>A bet (to, theo, xa lang); cardpointer holds the tip.</summary>
    public void donedanhbai(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        AddTurn(1, isfirstround, turnnum, codeaction, dec, cardpointer, lstplayer, tienthang, preturn, curturn, tablestatus, lsteventgame);
    }

    /// <summary>
    /// Shown as a notice; the table stays unchanged.
    /// </summary>
    public void donedanhbaiexception(int turnnum, string strreport)
    {
        message = strreport;
    }

    public void donelocktable(int usermastertable, int ilock)
    {
    }

    public void donedulieubanstart(int iturnnum, int itablestatus, int idealcard, int itotalmaxcard, int imaxcardplayer, int imaxplayer, long itienthang, int icardpointer, byte[] lstcards, byte[] lstcardsposition, byte[] lstplayer, int ifirstpoker, int ipreturn, int icurturn, int[] lstusers, int[] lstuserstatuses, int iposwhitewin, bool isfirstround, bool mustpush3bich, List<EventCardGame> lsteventgame)
    {
        TableCard table = ShareNetWork.player.tablecardlieng;
        lock (this)
        {
            // The server's start state is copied while holding the lock, so Update never reads
            // half of it.
            table.Turnnum = iturnnum;
            table.Tablestatus = itablestatus;
            table.Dealcard = idealcard;
            table.Totalmaxcard = itotalmaxcard;
            table.Maxcardplayer = imaxcardplayer;
            table.Songuoichoimax = imaxplayer;
            table.Tienthang = itienthang;
            table.Cardpointer = icardpointer;
            table.Scards = lstcards;
            table.Scardsposition = lstcardsposition;
            table.Splayer = lstplayer;
            table.Sfirstpoker = ifirstpoker;
            table.Preturn = ipreturn;
            table.Curturn = icurturn;
            table.SUsers = lstusers;
            table.SuStatuses = lstuserstatuses;
            table.Isfirstround = isfirstround;
            // Cleared so the deal shows bets of 0.
            table.Totalusesbet = null;
            // These events are queued here and drained by GetEvents when Update deals the hand.
            foreach (EventCardGame ev in lsteventgame)
            {
                table.AddEventGame(ev);
            }
        }
        isstartgame = true;
    }

    /// <summary>An invitation to a Liêng table: the notice names the inviter and the stake; chapNhanLoiMoi accepts it.</summary>
    public void donenhanduocloimoi(int iuidinvite, string inickinvite, int itypelogin, string iname, long imuccuoc, string iavatar, int igameid, int itableid)
    {
        // Only the game id is kept for accepting; the table id is not stored.
        invitegameid = igameid;
        message = string.Format(DefineLanguage.MenuMessageInvite[GlobalVariable.Instance.indexLanguage], iname, CommonFunction.ToShortString(imuccuoc));
    }

    public void doneexception(string strreport)
    {
        message = strreport;
    }

    public void donemeroiban(int iuserid, int ipos, int istatus, bool v, string ithongbao)
    {
        // Raised whatever the arguments are; Update then returns to the table list.
        isroiban = true;
    }

    #endregion
}
