// The scene table, card games: "TienLenMienNamLarge" (Tiến lên miền Nam) and "LiengLarge" (Liêng),
// each the table list, then the table.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
    static void RegisterCards()
    {
        EngineHost.RegisterScene("TienLenMienNamLarge", CardScene(typeof(TienLenMienNamLayout), typeof(TienLenMienNamController),
            new Dictionary<string, int>
            {
                { "TienLenMienNamController.players", 4 },
                { "TienLenMienNamController.listCard", 13 },
                { "TienLenMienNamController.listCardTable", 13 },
                { "ItemChonBan.listLabel", 3 },
            }));
        EngineHost.RegisterScene("LiengLarge", CardScene(typeof(LiengLayout), typeof(LiengController),
            new Dictionary<string, int>
            {
                { "LiengController.players", 4 },
                { "ItemChonBanLieng.listLabel", 3 },
            }));
    }

    static SceneRoot[] CardScene(System.Type layout, System.Type controller, Dictionary<string, int> arrays)
    {
        return new[]
        {
            new SceneRoot("Layout", layout),
            new SceneRoot("Controller", controller) { arrays = arrays },
            new SceneRoot("Chat", typeof(ChatCardGameControl))
            {
                arrays = new Dictionary<string, int>
                {
                    { "ChatCardGameControl.sframeshowchatplayer", 4 },
                    { "ChatCardGameControl.lbmessagechatplayer", 4 },
                }
            },
            new SceneRoot("Network", typeof(GameCardNetworkControl)),
            new SceneRoot("Audio", typeof(CardGameListAudio)),
            new SceneRoot("History", typeof(TienLenMienNamLSScrollView)),
            new SceneRoot("Top", typeof(TienLenMienNamXHScrollView)),
        };
    }

    /// <summary>
    /// What the two card scenes share (the layouts also keep each seat's prefabs and star grid apart
    /// from the seat's own children, which InfoPlayer* finds by index): each list row's labels sit in a table slot of their own (with
    /// ListUser, tStatus, tLock beside them) and the row is a hidden prefab; the history and top lists
    /// are on the table list, their row prefabs apart from their grids; chat and invitations tell the
    /// game by gameid; the reconnect panel is the network control's hidden reconnectscene.
    /// </summary>
    public static void PlaceCards(int gameid, GameObject panelChonBan, GameObject panelInvite, NotiMessage noti, GameObject item, UILabel[] labels)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            GameObject slot = new GameObject("table" + i);
            slot.transform.parent = item.transform;
            labels[i].transform.parent = slot.transform;
        }
        item.SetActive(false);
        Object.FindObjectOfType<ChatCardGameControl>().gameid = gameid;
        Object.FindObjectOfType<ChatCardGameControl>().noti = noti;
        TienLenMienNamLSScrollView history = Object.FindObjectOfType<TienLenMienNamLSScrollView>();
        TienLenMienNamXHScrollView top = Object.FindObjectOfType<TienLenMienNamXHScrollView>();
        history.gameid = top.gameid = gameid;
        history.itemPrefab.transform.parent = history.transform.parent;
        top.itemPrefab.transform.parent = top.transform.parent;
        PlaceInto(panelChonBan, history, top);
        InvitePlayCard invite = PlaceHidden<InvitePlayCard>(panelInvite);
        invite.gameid = gameid;
        invite.notiMessage = noti;
        GameCardNetworkControl network = Object.FindObjectOfType<GameCardNetworkControl>();
        network.gameid = gameid;
        PlaceHidden<GameCardReconnect>(network.reconnectscene).panelrecon = network.reconnectscene;
    }
}

public class TienLenMienNamLayout : MonoBehaviour
{
    void Awake()
    {
        TienLenMienNamController c = FindObjectOfType<TienLenMienNamController>();
        c.players[0].isMainPlayer = true;
        foreach (InfoPlayerTLMN p in c.players)
        {
            Scenes.PlaceInto(gameObject, p.ocharacter.transform, p.othoievent.transform, p.ogridxp.transform);
            p.transform.GetChild(0);
            p.transform.Find("SortInfo");   // child 1: the name and money, which an empty seat hides
        }
        Scenes.PlaceCards(0, c.panelChonBan, c.panelInvite, c.noti, c.itemChonBan.gameObject, c.itemChonBan.listLabel);
        Scenes.PlaceInto(c.panelChonBan, c.gridChonBan);
        Scenes.PlaceInto(c.panelBan, c.players);
        Scenes.PlaceInto(c.panelBan, c.listCard);
        Scenes.PlaceInto(c.panelBan, c.listCardTable);
        Scenes.PlaceInto(c.panelBan, c.btnBatDau.transform, c.btnDanhBai.transform, c.btnBoLuot.transform, c.lbCountDown);
    }
}

public class LiengLayout : MonoBehaviour
{
    void Awake()
    {
        LiengController c = FindObjectOfType<LiengController>();
        c.players[0].isMainPlayer = true;
        foreach (InfoPlayerLIENG p in c.players)
        {
            Scenes.PlaceInto(gameObject, p.ocharacter.transform, p.ogridxp.transform);
            p.transform.GetChild(0);
            p.transform.Find("SortInfo");   // child 1: the name and money, which an empty seat hides
            p.transform.GetChild(2);
            p.transform.Find("BetInfo");    // child 3: the bet and status, hidden with the cards
            p.transform.Find("Pocker").GetChild(2);   // three card slots
        }
        Scenes.PlaceCards(1, c.panelChonBan, c.panelInvite, c.noti, c.itemChonBan.gameObject, c.itemChonBan.listLabel);
        Scenes.PlaceInto(c.panelChonBan, c.gridChonBan);
        Scenes.PlaceInto(c.panelBan, c.players);
        Scenes.PlaceInto(c.panelBan, c.btnBatDau.transform, c.panelAction.transform, c.lbTienThang, c.lbCountDown);
    }
}
