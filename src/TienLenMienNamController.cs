/*
 * The screen keeps one shared TableCard (ShareNetWork.player.tablecard) and redraws from it. The
 * listener methods run on the socket thread: most only store a value or raise a flag, while the
 * three turn callbacks also update the TableCard through UpdateTable and queue an EndTurnCard
 * under a lock. Update consumes the flags once each, in a fixed order: list, join, seats,
 * countdown, new game, game start, queued turns, play errors, leaving, notices. Because the join
 * step raises isnewgame and the game-start step comes after it, a reconnect clears the old table
 * and then redraws the running game in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;
using socketplugin;
using gameplaysources;

/// <summary>
/// The Tiến lên miền Nam scene: the table list, then the table with one InfoPlayerTLMN per seat
/// (players[0] is the local player, the others follow TableCard.convpos). Messenger calls the
/// capnhatroomcardListener methods on the socket thread; they only store what came and raise
/// flags, and Update applies them.
/// </summary>
public class TienLenMienNamController : MonoBehaviour, capnhatroomcardListener
{
    /// <summary>
    /// Static handle to the controller, set in Awake.
    /// </summary>
    public static TienLenMienNamController instant;
    public static Color myColorWhite = Color.white;
    public static Color myColorBlack = Color.gray;

    public int gameid = 0;
    public int timeturn = 12;//Giay moi luot (12 x 5 = maxtime cua InfoPlayerTLMN)
    public GameObject panelChonBan;
    public GameObject panelBan;
    public UIGrid gridChonBan;
    public ItemChonBan itemChonBan;
    public InfoPlayerTLMN[] players;
    public UISprite[] listCard;//Bai tren tay
    public UISprite[] listCardTable;//Bai vua danh tren ban
    public GameObject btnBatDau;
    public GameObject btnDanhBai;
    public GameObject btnBoLuot;
    public GameObject panelInvite;
    public UILabel lbCountDown;
    public NotiMessage noti;

    /// <summary>
    /// Card values of the own hand as TableCard.getlistcards returned them. Each index lines up
    /// with available, cardup and the listCard sprites. An empty hand is how ShowButtons tells that
    /// no game is running.
    /// </summary>
    private List<int> hand = new List<int>();
    /// <summary>
    /// Copy of hand made in ShowHand. An entry below zero draws its card grey and makes chonBai
    /// ignore taps on it.
    /// </summary>
    private int[] available = new int[0];
    /// <summary>
    /// Raised state per hand index; ShowHand resets it to all lowered.
    /// </summary>
    private bool[] cardup = new bool[0];
    private byte[] cardsontable;//Bo bai dang phai chan, null khi duoc danh tu do
    /// <summary>
    /// Seconds left on the start countdown as last reported, or -1 for none. The label shows
    /// countdown minus whole seconds since countdownstart: a report of 10 read 3.4 s later shows 7.
    /// </summary>
    private int countdown = -1;
    private float countdownstart;
    /// <summary>
    /// Notice text handed from the socket thread; Update shows it once and clears it.
    /// </summary>
    private string message;
    /// <summary>
    /// Game id of the last invitation, -1 until one arrives; chapNhanLoiMoi sends it back.
    /// </summary>
    private int invitegameid = -1;

    /// <summary>
    /// Set by the listener callbacks, read and cleared by Update.
    /// </summary>
    private bool isdanhsach;
    private bool isvaoban;
    private bool isupdateseats;
    private bool isstartgame;
    private bool isnewgame;
    private bool isroiban;
    private bool isdanhbailoi;
    private bool iscountdown;

    void Awake()
    {
        instant = this;
    }

    void Start()
    {
        // The listener is registered before the list request, so the reply reaches
        // donephongdanhsachmuccuoc.
        ShareNetWork.session.itsMessenger.setRoomCardListener(this);
        panelChonBan.SetActive(true);
        panelBan.SetActive(false);
        ShareNetWork.centersenddata.calllaydanhsachbanchoi(gameid);
    }

    void Update()
    {
        // Read once per frame; it is null before any table is joined, which is why most steps
        // below check it.
        TableCard table = ShareNetWork.player.tablecard;
        if (isdanhsach)
        {
            isdanhsach = false;
            ShowDanhSach();
        }
        // Vao lai ban dang choi: sub 5 (ingamecardrecon 3) va sub 32 (startcardgamerecon 1)
        if (ShareNetWork.player.ingamecardrecon == 3)
        {
            ShareNetWork.player.ingamecardrecon = 0;
            isvaoban = true;
        }
        if (ShareNetWork.player.startcardgamerecon == 1 && table != null)
        {
            ShareNetWork.player.startcardgamerecon = 0;
            // On a reconnect the set to beat is rebuilt from the value half of the cards opened
            // this round. A null array means free play.
            int[] opened = table.ArrCardOpenEffectInRound;
            cardsontable = opened == null ? null : GetCards(opened, false);
            table.UpdateCardSet(cardsontable);
            isvaoban = true;
            isstartgame = true;
        }
        // Joining clears the hand and raises isnewgame, so the reset block below runs in this same
        // frame.
        if (isvaoban && table != null)
        {
            isvaoban = false;
            hand.Clear();
            PlaySound(9);
            panelChonBan.SetActive(false);
            panelBan.SetActive(true);
            isnewgame = true;//Ban moi: xoa bai cac ghe, so bai va bai tren ban cua ban cu
        }
        if (isupdateseats && table != null)
        {
            isupdateseats = false;
            ShowSeats(table);
        }
        if (iscountdown)
        {
            iscountdown = false;
            countdownstart = Time.time;
            // The label shows only for a positive countdown, so the -1 from donecountdownstop
            // hides it.
            lbCountDown.gameObject.SetActive(countdown > 0);
        }
        if (countdown > 0 && lbCountDown.gameObject.activeSelf)
        {
            // Math.Max keeps the label at 0 once the reported time has run out locally.
            lbCountDown.text = string.Empty + System.Math.Max(0, countdown - (int)(Time.time - countdownstart));
        }
        // Clears every seat's timer and card back, the own hand and the table cards. ShowCards
        // needs available and cardup at least as long as hand, and the empty hand keeps that true.
        if (isnewgame && table != null)
        {
            isnewgame = false;
            for (int i = 0; i < players.Length; i++)
            {
                players[i].DisableTimer();
                players[i].HidePoker();
            }
            hand.Clear();
            ShowCards(listCard, hand);
            ShowCards(listCardTable, hand);
            ShowSeats(table);
        }
        if (isstartgame && table != null)
        {
            isstartgame = false;
            lbCountDown.gameObject.SetActive(false);
            // Seats run in the server's order; convpos maps each to its view, so the local player
            // always sits at players[0].
            for (int i = 0; i < table.Songuoichoimax; i++)
            {
                players[table.convpos(i)].HideEvent();
                players[table.convpos(i)].ShowPoker(table.getcountcard(i));
            }
            ShowTimer(table, table.Curturn);
            ShowHand(table);
            ShowCardTable(table);
        }
        // Drains the queue until GetTurn returns null, so several turns that arrive between two
        // frames are all drawn.
        EndTurnCard turn = GetTurn(table);
        while (turn != null)
        {
            ShowTurn(table, turn);
            turn = GetTurn(table);
        }
        if (isdanhbailoi)
        {
            isdanhbailoi = false;
            ShowHand(table);
        }
        // Leaving swaps back to the list panel and asks for a fresh table list.
        if (isroiban)
        {
            isroiban = false;
            hand.Clear();
            PlaySound(10);
            panelBan.SetActive(false);
            panelChonBan.SetActive(true);
            ShareNetWork.centersenddata.calllaydanhsachbanchoi(gameid);
        }
        if (message != null)
        {
            noti.ShowNotification(message);
            message = null;
        }
    }

    public void PlaySound(int code)
    {
        CardGameListAudio.numsound.Add(code);
    }

    /// <summary>Buttons of the table list: a table id, or -1 (an empty slot) to be seated anywhere.</summary>
    public void choiNgay(int tableid)
    {
        if (tableid < 0)
        {
            ShareNetWork.centersenddata.callvaobanchoingay(gameid);
        }
        else
        {
            ShareNetWork.centersenddata.callvaoban(gameid, tableid);
        }
    }

    public void batDau()
    {
        ShareNetWork.centersenddata.callbatdautrandau();
    }

    /// <summary>A tap on card index of the hand: lowers it, or raises it with the cards TableCard finds to go with it.</summary>
    public void chonBai(int index)
    {
        // Taps on sprites past the hand's end, or on greyed cards, do nothing.
        if (index >= hand.Count || available[index] < 0)
        {
            return;
        }
        if (cardup[index])
        {
            cardup[index] = false;
        }
        else
        {
            // GetCardsUp gets a copy, so available stays as ShowHand left it. Every index it
            // returns is raised.
            int[] cards = (int[])available.Clone();
            foreach (int i in ShareNetWork.player.tablecard.GetCardsUp(cards, index, hand[index]))
            {
                cardup[i] = true;
            }
        }
        ShowCards(listCard, hand);
    }

    public void danhBai()
    {
        // Raised cards go out in hand order. If the server refuses them, donedanhbaiexception
        // triggers ShowHand, which lowers them all again.
        List<int> cards = new List<int>();
        for (int i = 0; i < hand.Count; i++)
        {
            if (cardup[i])
            {
                cards.Add(hand[i]);
            }
        }
        ShareNetWork.centersenddata.calldanhbai(ShareNetWork.player.tablecard.Turnnum, cards.ToArray());
    }

    public void boLuot()
    {
        ShareNetWork.centersenddata.callboluot(ShareNetWork.player.tablecard.Turnnum);
    }

    public void chapNhanLoiMoi()
    {
        ShareNetWork.centersenddata.callchapnhanloimoicard(invitegameid);
    }

    public void moiChoi()
    {
        panelInvite.SetActive(true);
    }

    public void roiBan()
    {
        ShareNetWork.centersenddata.callroiban(gameid, ShareNetWork.player.tablecardid);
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
        List<TableCard> tables = ShareNetWork.player.litablecard;
        // Rows of three tables each, with the last row taking the rest: 7 tables give rows of 3, 3
        // and 1, the last from GetRange(6, 1).
        for (int i = 0; i < tables.Count; i += 3)
        {
            GameObject row = NGUITools.AddChild(gridChonBan.gameObject, itemChonBan.gameObject);
            row.SetActive(true);
            row.GetComponent<ItemChonBan>().InitItem(tables.GetRange(i, System.Math.Min(3, tables.Count - i)));
        }
        gridChonBan.Reposition();
    }

    private void ShowSeats(TableCard table)
    {
        for (int i = 0; i < table.Songuoichoimax; i++)
        {
            Player p = table.playerontable[i].player;
            InfoPlayerTLMN view = players[table.convpos(i)];
            // A userid above zero marks a seated player; any other seat is drawn with blank info.
            if (p != null && p.userid > 0)
            {
                view.ShowInfo(p.userid, p.nick, p.name, p.avatar, p.ilogin, p.money, p.xpcard);
            }
            else
            {
                view.ShowInfo(0, string.Empty, string.Empty, string.Empty, 0, 0, 0);
            }
            // A seat in HAS_USER_WAIT state gets avatar mode 0; any other status gets 1.
            view.SetActiveAvatar(table.playerontable[i].status == PosonTableInfo.HAS_USER_WAIT ? 0 : 1);
        }
        // The countdown is taken from the table, and iscountdown makes Update restart the local
        // clock and label.
        countdown = table.Iscountdown ? table.Timeremaincountdown : -1;
        iscountdown = true;
        ShowButtons(table);
    }

    private void ShowButtons(TableCard table)
    {
        // With no hand, only the table master sees Start. With a hand, Play shows on the own turn,
        // and Pass shows only when there is also a set to beat, so it is hidden while leading
        // freely.
        bool playing = hand.Count > 0;
        btnBatDau.SetActive(!playing && table.Usermasterid == ShareNetWork.player.userid);
        btnDanhBai.SetActive(playing && table.Curturn == table.Curuserpos);
        btnBoLuot.SetActive(playing && table.Curturn == table.Curuserpos && cardsontable != null);
    }

    private void ShowTimer(TableCard table, int curturn)
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].DisableTimer();
        }
        // A turn outside the seat range, such as the -1 from a finished game, stops all timers and
        // starts none.
        if (curturn >= 0 && curturn < table.Songuoichoimax)
        {
            players[table.convpos(curturn)].StartTimer(timeturn);
            if (curturn == table.Curuserpos)
            {
                PlaySound(7);
            }
        }
    }

    /// <summary>The own hand, with the cards that cannot beat the table greyed out when it is my turn.</summary>
    private void ShowHand(TableCard table)
    {
        hand = table.getlistcards();
        available = hand.ToArray();
        cardup = new bool[hand.Count];
        // Greying is only computed on the own turn; at other times available keeps the hand's own
        // values and no card is grey.
        if (table.Curturn == table.Curuserpos)
        {
            table.ShowAvailableCard(available);
        }
        ShowCards(listCard, hand);
        ShowButtons(table);
    }

    private void ShowCardTable(TableCard table)
    {
        byte[] cards = cardsontable;
        List<int> list = new List<int>();
        if (cards != null)
        {
            foreach (byte b in cards)
            {
                list.Add(b);
            }
        }
        ShowCards(listCardTable, list);
    }

    private void ShowCards(UISprite[] sprites, List<int> cards)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // Sprites past the card count are hidden. Colour and raise apply only to hand sprites,
            // because available and cardup index the hand.
            sprites[i].gameObject.SetActive(i < cards.Count);
            if (i < cards.Count)
            {
                sprites[i].spriteName = CommonFunction.ListPocker[cards[i]];
                if (sprites == listCard)
                {
                    sprites[i].color = available[i] < 0 ? Color.gray : Color.white;
                    // A raised card sits 30 units above the row.
                    sprites[i].transform.localPosition = new Vector3(sprites[i].transform.localPosition.x, cardup[i] ? 30f : 0f, 0f);
                }
            }
        }
    }

    private void ShowTurn(TableCard table, EndTurnCard turn)
    {
        // type 2 comes from doneboluot and marks a pass; types 1 (play) and 3 (time out) play
        // sound 4.
        InfoPlayerTLMN view = players[table.convpos(turn.curturn)];
        if (turn.type == 2)
        {
            view.ShowBoluot();
        }
        else
        {
            PlaySound(4);
        }
        for (int i = 0; i < table.Songuoichoimax; i++)
        {
            players[table.convpos(i)].ShowPoker(table.getcountcard(i));
        }
        ShowCardTable(table);
        // Table status 1 ends the game. The timers stop and the hand empties, so ShowButtons hides
        // Play and Pass and offers Start to the master again.
        if (turn.tablestatus == 1)
        {
            //Het van
            ShowTimer(table, -1);
            hand.Clear();
            ShowCards(listCard, hand);
            ShowButtons(table);
        }
        else
        {
            ShowTimer(table, turn.nextturn);
            ShowHand(table);
        }
        // Events are drawn after the seats and cards, so win or lose marks and money changes are
        // not overwritten.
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
                if (ev.getStatus(i) == 0)
                {
                    continue;
                }
                InfoPlayerTLMN view = players[table.convpos(i)];
                // Types from WIN_TRANG through LOSE_NORMAL show a result; those below LOSE_CONG
                // play sound 1, the rest sound 2.
                if (ev.getType() >= EventCardGame.WIN_TRANG && ev.getType() <= EventCardGame.LOSE_NORMAL)
                {
                    view.ShowWinLose(ev.getType(), ev.getValue(i));
                    PlaySound(ev.getType() < EventCardGame.LOSE_CONG ? 1 : 2);
                }
                if (ev.getUnit() == EventCardGame.CHANGE_MONEY)
                {
                    view.CallChangeMoney(ev.getAmount(i), ev.getTotal(i), 2f);
                    // The new total is written back to the seated player, so a later ShowSeats
                    // shows it.
                    if (table.playerontable[i].player != null)
                    {
                        table.playerontable[i].player.money = ev.getTotal(i);
                    }
                }
            }
        }
    }

    /// <summary>Played cards come as k deck positions, then the k card values.</summary>
    private static byte[] GetCards(int[] opened, bool positions)
    {
        // For {12, 30, 5, 41}, k is 2: positions gives {12, 30} and values give {5, 41}. Integer
        // division drops a trailing odd entry.
        int k = opened.Length / 2;
        byte[] cards = new byte[k];
        for (int i = 0; i < k; i++)
        {
            cards[i] = (byte)opened[positions ? i : k + i];
        }
        return cards;
    }

    private EndTurnCard GetTurn(TableCard table)
    {
        if (table == null)
        {
            return null;
        }
        // This lock pairs with the one in AddTurn, so the queue is never touched by Update and the
        // socket thread at the same moment.
        lock (this)
        {
            return table.getEndTurnCard();
        }
    }

    private void AddTurn(EndTurnCard turn)
    {
        lock (this)
        {
            ShareNetWork.player.tablecard.addEndTurnCard(turn);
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
        TableCard table = ShareNetWork.player.tablecard;
        // The seat whose turn it is gets itimeline minus idelaytime: 60 and 5 give 55.
        players[table.convpos(table.Curturn)].UpdateTimer(itimeline - idelaytime);
    }

    public void donecountdownstart(int iscountdown, int nsecremain, int umaster)
    {
        countdown = nsecremain;
        this.iscountdown = true;
    }

    public void donecountdownstop(int iscountdown, int nsecremain, int umaster)
    {
        countdown = -1;
        this.iscountdown = true;
    }

    public void doneendtime(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        UpdateTable(isfirstround, turnnum, arrcardsopeneffectinturn, preturn, curturn);
        // Queued as type 3. UpdateTable has already moved the TableCard on; the drawing waits for
        // Update.
        AddTurn(new EndTurnCard(3, isfirstround, turnnum, codeaction, dec, cardpointer, cardopeneffectinturn, arrcardsopeneffectinturn, lstplayer, lsthavecardopen, tienthang, preturn, curturn, tablestatus, lsteventgame));
    }

    public void doneboluot(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        UpdateTable(isfirstround, turnnum, null, preturn, curturn);
        // A pass opens no cards, so the set to beat is kept unless a new round starts.
        AddTurn(new EndTurnCard(2, isfirstround, turnnum, codeaction, dec, cardpointer, cardopeneffectinturn, null, lstplayer, lsthavecardopen, tienthang, preturn, curturn, tablestatus, lsteventgame));
    }

    public void donedanhbai(bool isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, List<EventCardGame> lsteventgame)
    {
        UpdateTable(isfirstround, turnnum, arrcardsopeneffectinturn, preturn, curturn);
        AddTurn(new EndTurnCard(1, isfirstround, turnnum, codeaction, dec, cardpointer, cardopeneffectinturn, arrcardsopeneffectinturn, lstplayer, lsthavecardopen, tienthang, preturn, curturn, tablestatus, lsteventgame));
    }

    /// <summary>The turn moves on; cards played leave their owner's hand and become the set to beat, a new round clears it.</summary>
    private void UpdateTable(bool isfirstround, int turnnum, int[] opened, int preturn, int curturn)
    {
        TableCard table = ShareNetWork.player.tablecard;
        // The TableCard changes here on the socket thread, before the queued turn is drawn.
        table.UpdateTurn(preturn, curturn, turnnum);
        table.Isfirstround = isfirstround;
        if (opened != null && opened.Length > 0)
        {
            // The position half goes to UpdateHaBai and the value half becomes the set to beat.
            table.UpdateHaBai(GetCards(opened, true));
            cardsontable = GetCards(opened, false);
            table.UpdateCardSet(cardsontable);
        }
        // Checked after the played cards, so a new round clears the set to beat even when this
        // turn opened cards.
        if (isfirstround)
        {
            cardsontable = null;
            table.SetFirstRound();
        }
    }

    public void donedanhbaiexception(int turnnum, string strreport)
    {
        message = strreport;
        isdanhbailoi = true;
    }

    public void donelocktable(int usermastertable, int ilock)
    {
    }

    public void donedulieubanstart(int iturnnum, int itablestatus, int idealcard, int itotalmaxcard, int imaxcardplayer, int imaxplayer, long itienthang, int icardpointer, byte[] lstcards, byte[] lstcardsposition, byte[] lstplayer, int ifirstpoker, int ipreturn, int icurturn, int[] lstusers, int[] lstuserstatuses, int iposwhitewin, bool isfirstround, bool mustpush3bich, List<EventCardGame> lsteventgame)
    {
        // Copies the whole start state into the TableCard and begins with free play. The hand and
        // seats are drawn by Update's game-start step.
        TableCard table = ShareNetWork.player.tablecard;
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
        table.Iposwhitewin = iposwhitewin;
        table.Isfirstround = isfirstround;
        table.Muspush3bich = mustpush3bich;
        cardsontable = null;
        table.SetFirstRound();
        isstartgame = true;
    }

    /// <summary>An invitation to a table: the notice names the inviter and the stake; chapNhanLoiMoi accepts it.</summary>
    public void donenhanduocloimoi(int iuidinvite, string inickinvite, int itypelogin, string iname, long imuccuoc, string iavatar, int igameid, int itableid)
    {
        invitegameid = igameid;
        // The localised template gets the inviter's name and the shortened stake.
        message = string.Format(DefineLanguage.MenuMessageInvite[GlobalVariable.Instance.indexLanguage], iname, CommonFunction.ToShortString(imuccuoc));
    }

    public void doneexception(string strreport)
    {
        message = strreport;
    }

    public void donemeroiban(int iuserid, int ipos, int istatus, bool v, string ithongbao)
    {
        isroiban = true;
    }

    #endregion
}
