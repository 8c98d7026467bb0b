// The scene table, mini games: the full-screen video poker ("NoHuThanTaiLarge"), Thủy Cung
// ("MainThuyCung"), and the MiniGameManager root that MenuGame (and Login) hold.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
    static void RegisterMini()
    {
        EngineHost.RegisterScene("NoHuThanTaiLarge",
            new SceneRoot("NoHuThanTaiLargeLayout", typeof(NoHuThanTaiLargeLayout)),
            new SceneRoot("NoHuThanTai", typeof(NoHuThanTaiController), typeof(NHTTAPI)) { arrays = MiniArrays() },
            new SceneRoot("Chat", typeof(Chat)),
            new SceneRoot("NotiMessage", typeof(NotiMessage)),
            MiniGameRoot(false));

        EngineHost.RegisterScene("MainThuyCung",
            new SceneRoot("ThuyCungLayout", typeof(ThuyCungLayout)),
            new SceneRoot("ThuyCung", typeof(ThuyCungMain))
            {
                arrays = new Dictionary<string, int>
                {
                    { "ThuyCungMain.ThuyCungLines", 5 },
                    { "ThuyCungMain.ThuyCungIcons", 15 },
                    { "ThuyCungMain.AllIcons", 7 },
                    { "ThuyCungMain.AllDots", 20 },
                    { "ThuyCungLine.objectsLine", 3 },
                    { "ThuyCungDaoVang.listItem", 3 },
                    { "ThuyCungPanelLines.lineItems", 20 },
                }
            });
    }

    /// <summary>
    /// The MiniGameManager root of a scene (MenuGame; Login with atLogin, where the jackpot rows ask
    /// to log in first): the mini games sit hidden on its game objects until a Show opens one;
    /// more layouts (other areas' games) go on the same root after this one.
    /// </summary>
    public static SceneRoot MiniGameRoot(bool atLogin, params System.Type[] more)
    {
        List<System.Type> types = new List<System.Type> { typeof(MiniGameManager), atLogin ? typeof(MiniGameLoginLayout) : typeof(MiniGameLayout) };
        types.AddRange(more);
        return new SceneRoot("MiniGameManager", types.ToArray())
        {
            arrays = MiniArrays()
        };
    }

    static Dictionary<string, int> MiniArrays()
    {
        return new Dictionary<string, int>
        {
            { "SlotController.slotIcons", 6 },
            { "SlotController.nodeArr", 20 },
            { "PanelLineBet.items", 20 },
            { "SlotLineWin.LinesWin", 20 },
            { "NoHuThanTaiController.buttonHold", 5 },
            { "NoHuThanTaiController.rotPocker", 5 },
        };
    }

    /// <summary>Points a field at the scene's object, dropping the stand-in the engine made for it.</summary>
    public static void Point<T>(ref T field, T target) where T : Component
    {
        if (field != null && field != target)
        {
            field.gameObject.SetActive(false);
            Object.Destroy(field.gameObject);
        }
        field = target;
    }
}

/// <summary>
/// MiniGameManager as the scene holds it: each game's scripts on its (hidden) game object, the
/// help pages, the jackpot panel with its list and row prefab, the boards' list with its grid, and
/// the dialogs closed.
/// </summary>
public class MiniGameLayout : MonoBehaviour
{
    protected virtual int Login { get { return 0; } }

    void Awake()
    {
        MiniGameManager mg = GetComponent<MiniGameManager>();
        mg.panelHelp.AddComponent<HelpMiniGame>();
        mg.dialogPick.SetActive(false);
        mg.panelJackpot.SetActive(false);
        mg.leaderBoard.gameObject.SetActive(false);
        mg.panelJackpot.AddComponent<Init>().login = Login;
        // The row prefab is not part of the scene: it waits under a hidden holder.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.transform.SetParent(transform, false);
        prefabs.SetActive(false);
        mg.item.transform.SetParent(prefabs.transform, false);
        Item row = mg.item.AddComponent<Item>();
        Scenes.Point(ref row.minigame, mg);
        Scenes.PlaceInto(mg.panelJackpot, mg.scrollview.transform);
        // The boards' list: its grid is its first child; the row templates it clones wait with the prefabs.
        Transform boardList = mg.leaderBoard.leaderBoardList.transform;
        while (boardList.childCount > 0) boardList.GetChild(0).SetParent(prefabs.transform, false);
        Scenes.Child(boardList, "Grid").gameObject.AddComponent<UIGrid>();
        // The bet tiers of the jackpot list.
        string[] tiers = { "100", "1000", "10000" };
        for (int i = 0; i < tiers.Length; i++)
        {
            MyButton tier = new GameObject("Tier" + (i + 1)).AddComponent<MyButton>();
            tier.transform.SetParent(transform, false);
            tier.betMoney = tiers[i];
            tier.number = i + 1;
        }

        // Poker and 777 sit on a panel inside the game object (their Close hides the parent).
        GameObject pokerPanel = Panel(mg.pocker, "Pocker");
        PokerController poker = pokerPanel.AddComponent<PokerController>();
        pokerPanel.AddComponent<PokerNetwork>();
        Scenes.Point(ref poker.MManager, mg);
        Scenes.PlaceInto(poker.panelResult, poker.labelResult, poker.labelTextResult);
        poker.panelResult.SetActive(false);
        News(pokerPanel, MovingNotification.MiniGameType.Pocker);

        GameObject slotPanel = Panel(mg.slot777, "Slot777");
        slotPanel.AddComponent<SlotMachineNetwork>();
        SlotController slot = slotPanel.AddComponent<SlotController>();
        News(slotPanel, MovingNotification.MiniGameType.Slot777);
        Scenes.Point(ref slot.MManager, mg);
        for (int i = 0; i < slot.nodeArr.Length; i++) slot.nodeArr[i].connectedID = i + 1;
        Scenes.Point(ref slot.panelLineBet.controller, slot);
        for (int i = 0; i < slot.panelLineBet.items.Length; i++)
        {
            slot.panelLineBet.items[i].connectedID = i + 1;
            Scenes.Point(ref slot.panelLineBet.items[i].panelLineBet, slot.panelLineBet);
        }
        slot.panelLineBet.gameObject.SetActive(false);

        Scenes.PlaceHidden<NoHuThanTaiController>(mg.noHuThanTai.gameObject);

        Scenes.PlaceHidden<GameControlTranhTai>(mg.tranhTaiCaoThap.gameObject);
        mg.tranhTaiCaoThap.gameObject.AddComponent<UIControlTranhTai>();

        TranhTaiCaoThap bida = Scenes.PlaceHidden<TranhTaiCaoThap>(mg.tranhTaiCaoThapBida.gameObject);
        Scenes.Point(ref bida.mManager, mg);
        BallWheel(bida);

        GameObject values = new GameObject("ValueInfo");
        values.transform.SetParent(transform, false);
        values.AddComponent<ValueInfo>();

        mg.taixiu.gameObject.SetActive(false);
        mg.zigzag.gameObject.SetActive(false);
        mg.bauCuaTomCa.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cao Thấp Bida's wheel: balls 1-15 on biQuay, 24° apart and numbered anticlockwise, since a
    /// clockwise turn of (next - current) × 24° brings the next ball under the arrow
    /// (TranhTaiCaoThap.DoneLoadData); the arrow's trigger (meeting a ball within about 7° of the
    /// top) sits above the wheel, its parent shows the ball under it. Update stops the wheel 5-10°
    /// short of the planned travel, so the stopping ball has entered the trigger only when the ball
    /// last entered at the result had gone that far past it; ball 1 resting 2° anticlockwise of the
    /// top puts the first three spins from rest there (later ones drift, as in the code).
    /// </summary>
    static void BallWheel(TranhTaiCaoThap bida)
    {
        const float Radius = 150, BallOffset = 2;
        for (int n = 1; n <= 15; n++)
        {
            GameObject ball = new GameObject("ball" + n);
            ball.transform.SetParent(bida.biQuay, false);
            double a = (90 + BallOffset + 24 * (n - 1)) * System.Math.PI / 180;
            ball.transform.localPosition = new Vector3(Radius * (float)System.Math.Cos(a), Radius * (float)System.Math.Sin(a), 0);
            ball.AddComponent<UISprite>().spriteName = "ball" + n + "a";
            ball.AddComponent<BoxCollider>().size = new Vector3(30, 30, 1);
            ball.AddComponent<CaoThapBall>().ballID = n;
        }
        GameObject shown = new GameObject("BallUnderArrow");
        shown.transform.SetParent(bida.transform, false);
        shown.transform.localPosition = bida.biQuay.localPosition + new Vector3(0, Radius, 0);
        shown.AddComponent<UISprite>();
        GameObject arrow = new GameObject("Arrow");
        arrow.transform.SetParent(shown.transform, false);
        arrow.AddComponent<BoxCollider>().size = new Vector3(6, 30, 1);
        Scenes.Point(ref arrow.AddComponent<CaoThapArrow>().mainCaoThap, bida);
    }

    /// <summary>A game's news ticker: a child of its panel showing that game's items.</summary>
    static void News(GameObject panel, MovingNotification.MiniGameType game)
    {
        GameObject news = new GameObject("News");
        news.transform.SetParent(panel.transform, false);
        MovingNotification ticker = news.AddComponent<MovingNotification>();
        ticker.slideType = MovingNotification.NotiSlideType.MiniGame;
        ticker.miniGameType = game;
    }

    static GameObject Panel(Transform game, string name)
    {
        game.gameObject.SetActive(false);
        GameObject panel = new GameObject(name);
        panel.transform.SetParent(game, false);
        return panel;
    }
}

/// <summary>The Login scene's MiniGameManager: the jackpot rows ask to log in first.</summary>
public class MiniGameLoginLayout : MiniGameLayout
{
    protected override int Login { get { return 1; } }
}

/// <summary>NoHuThanTaiLarge as its scene file holds it: the full-screen kind of the video poker.</summary>
public class NoHuThanTaiLargeLayout : MonoBehaviour
{
    void Awake()
    {
        FindObjectOfType<NoHuThanTaiController>().isMiniGame = false;
    }
}

/// <summary>
/// MainThuyCung as its scene file holds it: the dots and the line picker's items numbered 1-20 (as
/// the lines they end), the icons named, the reels and the bonus panel pointing at the main script, the history and top
/// lists on their (closed) panels, the other side panels closed.
/// </summary>
public class ThuyCungLayout : MonoBehaviour
{
    void Awake()
    {
        ThuyCungMain main = FindObjectOfType<ThuyCungMain>();
        for (int i = 0; i < main.AllDots.Length; i++) main.AllDots[i].dotID = i + 1;
        for (int i = 0; i < main.AllIcons.Length; i++) main.AllIcons[i] = "icon" + i;
        foreach (ThuyCungLine line in main.ThuyCungLines) Scenes.Point(ref line.thuyCungMainFrame, main);
        for (int i = 0; i < main.panelLines.lineItems.Length; i++)
        {
            main.panelLines.lineItems[i].connectedID = i + 1;
            Scenes.Point(ref main.panelLines.lineItems[i].ThuyCungMainFrame, main);
        }
        main.panelLines.gameObject.SetActive(false);
        Scenes.Point(ref main.PanelDaoVang.mainPanel, main);
        foreach (ThuyCungItemDaoVang card in main.PanelDaoVang.listItem) Scenes.Point(ref card.daoVang, main.PanelDaoVang);
        GameObject banner = new GameObject("WinBanner");    // the win text sits in a banner the round hides
        banner.transform.SetParent(main.PanelDaoVang.transform, false);
        main.PanelDaoVang.winText.transform.SetParent(banner.transform, false);
        main.PanelDaoVang.gameObject.SetActive(false);
        new GameObject("Grid").transform.SetParent(main.PanelLS.transform, false);
        Scenes.PlaceHidden<ThuyCungLSScrollView>(main.PanelLS);
        new GameObject("Grid").transform.SetParent(main.PanelXH.transform, false);
        Scenes.PlaceHidden<ThuyCungXHScrollView>(main.PanelXH);
        main.panelSetting.SetActive(false);
        main.panelGiaiThuong.SetActive(false);
    }
}
