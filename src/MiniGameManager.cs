/*
 * Coordinates a set of mini-game windows that share one scene: it opens them from a pick dialog,
 * brings whichever game is opened or dragged to the front by raising its NGUI panel depths, and
 * sends leaderboard lists and messages to the right panels. Opening or dragging a game calls
 * PickMiniGame, which moves that game's panels into the 1000+ range and returns every other active
 * game to its own lower resting depth. OnEnable subscribes the drag handlers and starts two
 * 0.2-second sprite animations, and OnDisable undoes both. The jackpot list arrives through a
 * callback: ShowDialogPickJackpot clears the old rows and requests data, and OnListJackpot builds
 * the rows and then opens the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using SimpleJSON;

public class MiniGameManager : MonoBehaviour 
{
    /// <summary>
    /// Equals the root depth that each Pick method writes as a literal when it raises a game.
    /// </summary>
    private const int DEPTH_PICKED = 1000;
    /// <summary>
    /// One entry per managed game. PickMiniGame compares against it to choose which game is raised,
    /// so adding a game needs an entry here, its own Pick method and a call in PickMiniGame.
    /// </summary>
    private enum MiniGame
    {
        Pocker,
        TaiXiu,
        Slot777,
        NoHuThanTai,
        TranhTaiCaoThap,
        BauCuaTomCa,
        CaoThapBida,
        Zigzag,
    }

    /// <summary>
    /// Roots of the game windows. Each must carry a UIPanel, and the Pick methods reach specific
    /// children under them by index or by name.
    /// </summary>
    public Transform pocker;
    public Transform slot777;
    public Transform taixiu;
    public Transform noHuThanTai;
    public Transform tranhTaiCaoThap;
    public Transform tranhTaiCaoThapBida;
    public Transform zigzag;
    public Transform bauCuaTomCa;
    public GameObject menuMiniGame;
    public GameObject panelJackpot;
    public GameObject scrollview;
    public GameObject item;

    /// <summary>
    /// Four markers on the jackpot panel. OnListJackpot shows at most one of them, chosen by
    /// MyButton.choose.
    /// </summary>
    public UISprite one;
    public UISprite two;
    public UISprite three;
    public UISprite four;

    /// <summary>
    /// Animated buttons whose sprite names are cycled by AnimButtonDrag and AnimButtonJkpDrag.
    /// </summary>
    public UISprite spriteBtDrag;
    public UISprite spriteBtJkpDrag;

    public PanelLeaderBoardJackPot leaderBoard;
    public GameObject dialogPick;

    public bool isDragButton;
    /// <summary>
    /// Drag handles, one per game. A drag on any of them raises that game, and any handle may be
    /// left unassigned because registration and removal both skip nulls.
    /// </summary>
    public UIDragObject dragPocker;
    public UIDragObject drag777;
    public UIDragObject dragTaiXiu;
    public UIDragObject dragNoHuThanTai;
    public UIDragObject dragTranhTaiCaoThap;
    public UIDragObject dragTranhTaiCaoThapBida;
    public UIDragObject dragZigzag;
    public UIDragObject dragBauTomCuaCa;
    public GameObject panelHelp;
    /// <summary>
    /// Frame counters for the two button animations, each cycling through 0, 1 and 2.
    /// </summary>
    int sprContBut;
    int sprContBut2;

    private void OnEnable()
    {
        // A config check decides whether the two animated buttons are shown. The animation timers
        // below start in both cases.
        if (CommonFunction.CheckConfigExChangeMailBoxAds(2) == false)
        {
            spriteBtDrag.gameObject.SetActive(false);
            spriteBtJkpDrag.gameObject.SetActive(false);
        }
        else
        {
            spriteBtDrag.gameObject.SetActive(true);
            spriteBtJkpDrag.gameObject.SetActive(true);
        }

        // Each subscription made here is removed in OnDisable. Without that, repeated
        // enable/disable cycles would stack duplicate handlers on the same drag event.
        RegisterEvent();

        // Both animations tick every 0.2 seconds from the first frame. The methods are named by
        // string, so renaming them also means changing these strings and the CancelInvoke calls.
        InvokeRepeating("AnimButtonDrag", 0.0f, 0.2f);
        InvokeRepeating("AnimButtonJkpDrag", 0.0f, 0.2f);
    }

    private void RegisterEvent()
    {
        if (dragPocker != null)
        {
            dragPocker.onDragEvent += DragPocker_onDragEvent;
        }

        if (drag777 != null)
        {
            drag777.onDragEvent += Drag777_onDragEvent;
        }

        if (dragTaiXiu != null)
        {
            dragTaiXiu.onDragEvent += DragTaiXiu_onDragEvent;
        }

        if (dragNoHuThanTai != null)
        {
            dragNoHuThanTai.onDragEvent += DragNoHuThanTai_onDragEvent;
        }

        if (dragTranhTaiCaoThap != null)
        {
            dragTranhTaiCaoThap.onDragEvent += DragTranhTaiCaoThap_onDragEvent;
        }

        if (dragTranhTaiCaoThapBida != null)
        {
            dragTranhTaiCaoThapBida.onDragEvent += DragTranhTaiCaoThapBida_onDragEvent;
        }

        if (dragZigzag != null)
        {
            dragZigzag.onDragEvent += DragZigzag_onDragEvent;
        }

        if (dragBauTomCuaCa != null)
        {
            dragBauTomCuaCa.onDragEvent += DragBauTomCuaCa_onDragEvent;
        }
    }

    private void OnDisable()
    {
        if (dragPocker != null)
        {
            dragPocker.onDragEvent -= DragPocker_onDragEvent;
        }

        if (drag777 != null)
        {
            drag777.onDragEvent -= Drag777_onDragEvent;
        }
        
        if (dragTaiXiu != null)
        {
            dragTaiXiu.onDragEvent -= DragTaiXiu_onDragEvent;
        }

        if (dragNoHuThanTai != null)
        {
            dragNoHuThanTai.onDragEvent -= DragNoHuThanTai_onDragEvent;
        }

        if (dragTranhTaiCaoThap != null)
        {
            dragTranhTaiCaoThap.onDragEvent -= DragTranhTaiCaoThap_onDragEvent;
        }

        if (dragTranhTaiCaoThapBida != null)
        {
            dragTranhTaiCaoThapBida.onDragEvent -= DragTranhTaiCaoThapBida_onDragEvent;
        }

        if (dragZigzag != null)
        {
            dragZigzag.onDragEvent -= DragZigzag_onDragEvent;
        }

        if (dragBauTomCuaCa != null)
        {
            dragBauTomCuaCa.onDragEvent -= DragBauTomCuaCa_onDragEvent;
        }

        // InvokeRepeating keeps firing on a disabled component, so the timers are stopped here.
        // This also stops the next OnEnable from starting a second set.
        CancelInvoke("AnimButtonDrag");
        CancelInvoke("AnimButtonJkpDrag");
    }

    /// <summary>
    /// Advances the pick button by one frame per call: counter 0, 1 or 2 selects one of three
    /// sprite names and then wraps to 0. At the 0.2-second interval this gives a 0.6-second loop.
    /// </summary>
    private void AnimButtonDrag()
    {
        if (sprContBut == 0)
        {
            spriteBtDrag.spriteName = "11-pick";
        }
        else if (sprContBut == 1)
        {
            spriteBtDrag.spriteName = "21-pick";
        }
        else
        {
            spriteBtDrag.spriteName = "31-pick";
        }

        sprContBut++;
        if (sprContBut >= 3)
        {
            sprContBut = 0;
        }
    }

    /// <summary>
    /// Runs the same three-frame loop for the jackpot button, using its own counter so the two
    /// animations can't disturb each other.
    /// </summary>
    private void AnimButtonJkpDrag()
    {
        if (sprContBut2 == 0)
        {
            spriteBtJkpDrag.spriteName = "a";
        }
        else if (sprContBut2 == 1)
        {
            spriteBtJkpDrag.spriteName = "b";
        }
        else
        {
            spriteBtJkpDrag.spriteName = "c";
        }

        sprContBut2++;
        if (sprContBut2 >= 3)
        {
            sprContBut2 = 0;
        }
    }

    /// <summary>
    /// The drag handlers ignore the position. Any drag simply raises the game the handle belongs
    /// to.
    /// </summary>
    private void DragTaiXiu_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.TaiXiu);
    }

    private void Drag777_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.Slot777);
    }

    private void DragPocker_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.Pocker);
    }

    private void DragNoHuThanTai_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.NoHuThanTai);
    }

    private void DragTranhTaiCaoThap_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.TranhTaiCaoThap);
    }

    private void DragZigzag_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.Zigzag);
    }

    private void DragTranhTaiCaoThapBida_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.CaoThapBida);
    }

    private void DragBauTomCuaCa_onDragEvent(Vector3 position)
    {
        PickMiniGame(MiniGame.BauCuaTomCa);
    }

    /// <summary>
    /// Raises Poker (root 1000, inner panels 1001–1002) or returns it to its resting band of 70–72.
    /// In both states the inner panels stay one or two above the root, so they keep drawing over
    /// it. Children are found by sibling index (0, 11, and child 0 of 12), so reordering the
    /// prefab's children breaks this.
    /// </summary>
    private void PickPocker(bool isPick)
    {
        // Skipping inactive games lets PickMiniGame call every Pick method without running these
        // child lookups on hidden windows.
        if (!pocker.gameObject.activeInHierarchy)
        {
            return;
        }

        if (isPick)
        {
            pocker.GetComponent<UIPanel>().depth = 1000;
            pocker.GetChild(0).GetComponent<UIPanel>().depth = 1001;
            pocker.GetChild(11).GetComponent<UIPanel>().depth = 1002;
            pocker.GetChild(12).GetChild(0).GetComponent<UIPanel>().depth = 1001;
        }
        else
        {
            pocker.GetComponent<UIPanel>().depth = 70;
            pocker.GetChild(0).GetComponent<UIPanel>().depth = 71;
            pocker.GetChild(11).GetComponent<UIPanel>().depth = 72;
            pocker.GetChild(12).GetChild(0).GetComponent<UIPanel>().depth = 71;
        }
    }

    /// <summary>
    /// Uses the same scheme with a resting band of 80–83. Child 8 stays above child 9 in both
    /// states (1003 over 1002, 83 over 82).
    /// </summary>
    private void PickSlot777 (bool isPick)
    {
        if(!slot777.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            slot777.GetComponent<UIPanel>().depth = 1000;
            slot777.GetChild(0).GetComponent<UIPanel>().depth = 1001;
            slot777.GetChild(8).GetComponent<UIPanel>().depth = 1003;
            slot777.GetChild(9).GetComponent<UIPanel>().depth = 1002;
            slot777.GetChild(12).GetChild(0).GetComponent<UIPanel>().depth = 1001;
        }
        else
        {
            slot777.GetComponent<UIPanel>().depth = 80;
            slot777.GetChild(0).GetComponent<UIPanel>().depth = 81;
            slot777.GetChild(8).GetComponent<UIPanel>().depth = 83;
            slot777.GetChild(9).GetComponent<UIPanel>().depth = 82;
            slot777.GetChild(12).GetChild(0).GetComponent<UIPanel>().depth = 81;
        }
    }

    /// <summary>
    /// Besides depth, this moves TaiXiu's local z to -300 when raised and to -50 at rest. Its
    /// resting band of 50–51 is the lowest of the eight games.
    /// </summary>
    private void PickTaiXiu(bool isPick)
    {
        if(!taixiu.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            taixiu.GetComponent<UIPanel>().depth = 1000;
            taixiu.localPosition = new Vector3(taixiu.localPosition.x, taixiu.localPosition.y, -300);
            taixiu.GetChild(12).GetComponent<UIPanel>().depth = 1001;
            taixiu.GetChild(14).GetChild(0).GetComponent<UIPanel>().depth = 1001;
        }
        else
        {
            taixiu.GetComponent<UIPanel>().depth = 50;
            taixiu.localPosition = new Vector3(taixiu.localPosition.x, taixiu.localPosition.y, -50);
            taixiu.GetChild(12).GetComponent<UIPanel>().depth = 51;
            taixiu.GetChild(14).GetChild(0).GetComponent<UIPanel>().depth = 51;
        }
    }

    /// <summary>
    /// Resting band of 90–94, with children 0, 2, 3 and 4 addressed by index.
    /// </summary>
    private void PickNoHoThanTai(bool isPick)
    {
        if(!noHuThanTai.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            noHuThanTai.GetComponent<UIPanel>().depth = 1000;
            noHuThanTai.GetChild(0).GetComponent<UIPanel>().depth = 1001;
            noHuThanTai.GetChild(2).GetComponent<UIPanel>().depth = 1002;
            noHuThanTai.GetChild(3).GetComponent<UIPanel>().depth = 1003;
            noHuThanTai.GetChild(4).GetComponent<UIPanel>().depth = 1003;
        }
        else
        {
            noHuThanTai.GetComponent<UIPanel>().depth = 90;
            noHuThanTai.GetChild(0).GetComponent<UIPanel>().depth = 91;
            noHuThanTai.GetChild(2).GetComponent<UIPanel>().depth = 92;
            noHuThanTai.GetChild(3).GetComponent<UIPanel>().depth = 93;
            noHuThanTai.GetChild(4).GetComponent<UIPanel>().depth = 94;
        }
    }

    /// <summary>
    /// Children here are found by name ("SlideHori", "Massage") instead of index. Find returns null
    /// for a missing name, so renaming a child makes the chained call throw.
    /// </summary>
    private void PickTranhTaiCaoThap(bool isPick)
    {
        if (!tranhTaiCaoThap.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            tranhTaiCaoThap.GetComponent<UIPanel>().depth = 1000;
            tranhTaiCaoThap.Find("SlideHori").GetChild(0).GetComponent<UIPanel>().depth = 1001;
            tranhTaiCaoThap.Find("Massage").GetChild(0).GetComponent<UIPanel>().depth = 1001;
        }
        else
        {
            tranhTaiCaoThap.GetComponent<UIPanel>().depth = 100;
            tranhTaiCaoThap.Find("SlideHori").GetChild(0).GetComponent<UIPanel>().depth = 101;
            tranhTaiCaoThap.Find("Massage").GetChild(0).GetComponent<UIPanel>().depth = 101;
        }
    }

    /// <summary>
    /// Only the root and its "PanelGiai" child move, between 1000/1001 when raised and the 110/111
    /// resting pair.
    /// </summary>
    private void PickTranhTaiCaoThapBida(bool isPick)
    {
        if (!tranhTaiCaoThapBida.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            tranhTaiCaoThapBida.GetComponent<UIPanel>().depth = 1000;
            tranhTaiCaoThapBida.Find("PanelGiai").GetComponent<UIPanel>().depth = 1001;
        }
        else
        {
            tranhTaiCaoThapBida.GetComponent<UIPanel>().depth = 110;
            tranhTaiCaoThapBida.Find("PanelGiai").GetComponent<UIPanel>().depth = 111;
        }
    }

    /// <summary>
    /// Zigzag has a single panel, switched between 1000 and 120. Unlike the other Pick methods,
    /// this one is public.
    /// </summary>
    public void PickZigZag(bool isPick)
    {
        if (!zigzag.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            zigzag.GetComponent<UIPanel>().depth = 1000;
        }
        else
        {
            zigzag.GetComponent<UIPanel>().depth = 120;
        }
    }

    /// <summary>
    /// Like TaiXiu, this also shifts local z, to -400 when raised and -150 at rest. It uses the
    /// 60–63 band, with three named children stacked one above another.
    /// </summary>
    private void PickBauTomCuaCa(bool isPick)
    {
        if (!bauCuaTomCa.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isPick)
        {
            bauCuaTomCa.GetComponent<UIPanel>().depth = 1000;
            bauCuaTomCa.localPosition = new Vector3(bauCuaTomCa.localPosition.x, bauCuaTomCa.localPosition.y, -400);
            bauCuaTomCa.Find("SlideHori").GetChild(0).GetComponent<UIPanel>().depth = 1001;
            bauCuaTomCa.Find("ScrollCau").GetComponent<UIPanel>().depth = 1002;
            bauCuaTomCa.Find("XucXac").GetComponent<UIPanel>().depth = 1003;
        }
        else
        {
            bauCuaTomCa.GetComponent<UIPanel>().depth = 60;
            bauCuaTomCa.localPosition = new Vector3(bauCuaTomCa.localPosition.x, bauCuaTomCa.localPosition.y, -150);
            // At rest this child goes to 61, which is in the 60s like its siblings.
            bauCuaTomCa.Find("SlideHori").GetChild(0).GetComponent<UIPanel>().depth = 61;
            bauCuaTomCa.Find("ScrollCau").GetComponent<UIPanel>().depth = 62;
            bauCuaTomCa.Find("XucXac").GetComponent<UIPanel>().depth = 63;
        }
    }

    /// <summary>
    /// Calls all eight Pick methods and passes true only for the chosen game. The chosen game goes
    /// to 1000+ and every other active game drops to its own resting depth. Example: picking
    /// Slot777 while TaiXiu and Poker are open sets Slot777's root to 1000, TaiXiu's to 50 and
    /// Poker's to 70. Because every raised root gets the same 1000, only one game is raised at a
    /// time.
    /// </summary>
    private void PickMiniGame(MiniGame game)
    {
        PickTaiXiu(game == MiniGame.TaiXiu ? true : false);
        PickPocker(game == MiniGame.Pocker ? true : false);
        PickSlot777(game == MiniGame.Slot777 ? true : false);
        PickNoHoThanTai(game == MiniGame.NoHuThanTai ? true : false);
        PickTranhTaiCaoThap(game == MiniGame.TranhTaiCaoThap ? true : false);
        PickTranhTaiCaoThapBida(game == MiniGame.CaoThapBida ? true : false);
        PickZigZag(game == MiniGame.Zigzag ? true : false);
        PickBauTomCuaCa(game == MiniGame.BauCuaTomCa ? true : false);
    }

    /// <summary>
    /// Opens the game selection dialog. Each Show method below closes it again.
    /// </summary>
    public void ShowDialogPick()
    {
        dialogPick.SetActive(true);
    }

    /// <summary>
    /// Works as a toggle. When the jackpot panel is hidden, it removes the old rows and requests
    /// fresh data, and the panel only opens later in OnListJackpot. When the panel is visible, it
    /// just hides it.
    /// </summary>
    public void ShowDialogPickJackpot()
    {
        if (!panelJackpot.activeSelf)
        {
            int count = scrollview.transform.childCount;
            // Walks the children from last to first, so the remaining indices stay valid while
            // rows are destroyed.
            for (int i = count - 1; i >= 0; i--)
            {
                Destroy(scrollview.transform.GetChild(i).gameObject);
            }
            // Looks up the first PoolAPI in the scene on every call and passes OnListJackpot as
            // the callback that receives the list.
            PoolAPI poolapi = FindObjectOfType<PoolAPI>();
            poolapi.ExecuteGetJackpotList(OnListJackpot, 0);
        }
        else
        {
            panelJackpot.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one row for each entry whose betmoney matches MyButton.name, then shows the chosen
    /// marker and opens the panel. The panel opens even when no entry matches, leaving the list
    /// empty.
    /// </summary>
    void OnListJackpot(ArrayList result)
    {
        // Rows start at (6, 97), and each matched row moves y down by 108. The first row sits at
        // 97, the second at -11 and the third at -119.
        int x = 6;
        int y = 97;
        if (result.Count > 0)
        {
            for (int i = 0; i < result.Count; i++)
            {
                JSONNode item = result[i] as JSONNode;
                // Entries that don't match are skipped without moving y, so the matched rows stack
                // with no gaps.
                if (item["betmoney"].Value.Equals(MyButton.name)==true)
                {
                    GameObject go = NGUITools.AddChild(scrollview, this.item);
                    // The name uses the source index i, not the row count, so names skip numbers
                    // when entries are filtered out.
                    go.transform.name = "Item" + i;
                    go.transform.GetComponent<Item>().gameID = item["slotid"].AsInt;
                    go.transform.GetComponent<Item>().gamename.text = item["slotname"].Value;
                    // Convert.ToInt64 throws a FormatException if the jackpot text isn't an
                    // integer, which stops the remaining rows from being built.
                    go.transform.GetComponent<Item>().SetJackpot(Convert.ToInt64(item["jackpot"].Value));
                    go.transform.GetComponent<Item>().minigame = this;
                    // Each row gets a back-reference to this manager and the login taken from the
                    // panel's Init component.
                    go.transform.GetComponent<Item>().login = panelJackpot.GetComponent<Init>().login;
                    go.transform.localPosition = new Vector3(x, y);
                    y -= 108;
                }
            }
        }

        // All four markers are hidden first so that only the one for MyButton.choose shows. A
        // value outside 1–4 leaves all four hidden.
        one.gameObject.SetActive(false);
        two.gameObject.SetActive(false);
        three.gameObject.SetActive(false);
        four.gameObject.SetActive(false);

        switch (MyButton.choose)
        {
            case 1:
                one.gameObject.SetActive(true);
                break;
            case 2:
                two.gameObject.SetActive(true);
                break;
            case 3:
                three.gameObject.SetActive(true);
                break;
            case 4:
                four.gameObject.SetActive(true);
                break;
        }

        // The panel opens last, so it appears with its rows already built.
        panelJackpot.SetActive(true);
    }

    public void CloseDialogPick()
    {
        dialogPick.SetActive(false);
        Debug.Log("CloseDialogPick");
    }

    /// <summary>
    /// Hides the panel without removing its rows. They are removed by the next
    /// ShowDialogPickJackpot that finds the panel hidden.
    /// </summary>
    public void CloseDialogPickJackpot()
    {
        panelJackpot.SetActive(false);
        Debug.Log("CloseDialogPickJackpot");
    }

    /// <summary>
    /// Each Show method closes the pick dialog, activates the game and then raises it. Activation
    /// has to come first, because the Pick methods skip games that aren't active in the hierarchy.
    /// </summary>
    public void ShowPocker()
    {
        dialogPick.SetActive(false);
        pocker.gameObject.SetActive(true);
        PickMiniGame(MiniGame.Pocker);
    }

    public void ShowTaiXiu()
    {
        dialogPick.SetActive(false);
        taixiu.gameObject.SetActive(true);
        PickMiniGame(MiniGame.TaiXiu);
    }

    public void ShowSlot777()
    {
        dialogPick.SetActive(false);
        slot777.gameObject.SetActive(true);
        PickMiniGame(MiniGame.Slot777);
    }

    public void ShowNoHuThanTai()
    {
        dialogPick.SetActive(false);
        // In the NoHuThanTaiLarge scene the dialog still closes, but this window isn't opened or
        // raised.
        if(SceneManager.GetActiveScene().name == "NoHuThanTaiLarge")
        {
            return;
        }
        noHuThanTai.gameObject.SetActive(true);
        PickMiniGame(MiniGame.NoHuThanTai);
    }

    public void ShowTranhTaiCaoThap()
    {
        dialogPick.SetActive(false);
        tranhTaiCaoThap.gameObject.SetActive(true);
        PickMiniGame(MiniGame.TranhTaiCaoThap);
    }

    public void ShowTranhTaiCaoThapBida()
    {
        dialogPick.SetActive(false);
        tranhTaiCaoThapBida.gameObject.SetActive(true);
        PickMiniGame(MiniGame.CaoThapBida);
    }

    public void ShowBauCua()
    {
        dialogPick.SetActive(false);
        bauCuaTomCa.gameObject.SetActive(true);
        PickMiniGame(MiniGame.BauCuaTomCa);
    }

    public void ShowZigzag()
    {
        dialogPick.SetActive(false);
        zigzag.gameObject.SetActive(true);
        PickMiniGame(MiniGame.Zigzag);
    }

    public void ShowLeaderBoard()
    {
        leaderBoard.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each LeaderBoardLoad method follows the same three steps: activate the board, call
    /// ClearItem, then pass the list to the matching Show method for one game and one view (top or
    /// log). Only that last call differs between them.
    /// </summary>
    public void LeaderBoardLoadTopPoker(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopPoker(lst);
    }

    public void LeaderBoardLoadLogPoker(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogPoker(lst);
    }

    public void LeaderBoardLoadTopSeven(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopSeven(lst);
    }

    public void LeaderBoardLoadLogSeven(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogSeven(lst);

    }

    public void LeaderBoardLoadLogTaiXiu(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogTaiXiu(lst);
    }

    public void LeaderBoardLoadTopTaiXiu(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopTaiXiu(lst);
    }

    public void LeaderBoardLoadLogNoHuThanTai(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogNoHuThanTai(lst);
    }

    public void LeaderBoardLoadTopNoHuThanTai(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopNoHuThanTai(lst);
    }

    public void LeaderBoardLoadTopTranhTaiCaoThap(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopTranhTaiCaoThap(lst);
    }

    public void LeaderBoardLoadLogTranhTaiCaoThap(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogTranhTaiCaoThap(lst);
    }

    public void LeaderBoardLoadLogCaoThapBida(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogCaoThapBida(lst);
    }

    public void LeaderBoardLoadTopCaoThapBida(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopCaoThapBida(lst);
    }

    public void LeaderBoardLoadTopBauCuaTomCa(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopBauCuaTomCa(lst);
    }

    public void LeaderBoardLoadLogBauCuaTomCa(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogBauCuaTomCa(lst);
    }

    public void LeaderBoardLoadTopZigzag(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowTopZigzag(lst);
    }

    public void LeaderBoardLoadLogZigzag(ArrayList lst)
    {
        ShowLeaderBoard();
        leaderBoard.ClearItem();
        leaderBoard.ShowLogZigzag(lst);
    }

    /// <summary>
    /// Toggles the mini-game menu, opening it when it's hidden and hiding it when it's shown.
    /// </summary>
    private void ShowMenuMiniGame()
    {
        if (!menuMiniGame.activeSelf)
        {
            menuMiniGame.SetActive(true);
        }
        else
        {
            menuMiniGame.SetActive(false);
        }
    }

    /// <summary>
    /// True only when the active scene is named "Gameplay". ShowMessage uses this to choose how a
    /// message is delivered.
    /// </summary>
    private bool IsScenePlay()
    {
        if (SceneManager.GetActiveScene().name == "Gameplay")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// In the Gameplay scene, the message and a flag are stored in MessageGameplayControl's static
    /// fields. In any other scene, the message goes straight to the first NotiMessage found in the
    /// scene.
    /// </summary>
    public void ShowMessage(string message)
    {
        if (IsScenePlay())
        {
            MessageGameplayControl.messagetext = message;
            MessageGameplayControl.iscallopenmessage = true;
        }
        else
        {
            FindObjectOfType<NotiMessage>().ShowNotification(message);
        }
    }
}
