// The scene table, billiards: the table list ("ChonPhong") and the table itself ("Gameplay").
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
    static void RegisterBilliards()
    {
        EngineHost.RegisterScene("ChonPhong",
            new SceneRoot("ChonPhongLayout", typeof(ChonPhongLayout)),
            new SceneRoot("PanelPublic", typeof(PanelPublic), typeof(RoomSelect_Language))
            {
                arrays = new Dictionary<string, int>
                {
                    { "PanelPublic.room", 5 },
                    { "PanelPublic.arrow", 8 },
                    { "DropdownControl.dropdowns", 5 },
                    { "DropdownControl.scrView", 5 },
                    { "ScrollRoom.sNguoi", 4 },
                    { "ScrollRoom.sSeo", 3 },
                    { "ScrollRoom.roomCache", 3 },
                }
            },
            new SceneRoot("TutorialBida", typeof(TutorialBida)),
            new SceneRoot("PublicPortal", typeof(PublicPortal)));

        EngineHost.RegisterScene("Gameplay",
            new SceneRoot("GameplayLayout", typeof(GameplayLayout)),
            new SceneRoot("playcontrol", typeof(playcontrol), typeof(ActionGameplaycontrol))
            {
                arrays = new Dictionary<string, int>
                {
                    { "playcontrol.shadowball", 16 },
                    { "playcontrol.spritesTable", 4 },
                    { "playcontrol.arrplayer", 4 },
                    { "ShopGold.buttonBuyGoldCard", 9 },
                }
            },
            new SceneRoot("clientmoveballscript", typeof(ClientMoveBall)),
            new SceneRoot("timeline", typeof(EightBallTimeLine)),
            new SceneRoot("stick", typeof(Stick)),
            new SceneRoot("hitpoint", typeof(HitPoint)),
            new SceneRoot("physiccore", typeof(PhysicCore)),
            new SceneRoot("chat", typeof(ChatGameplayControl), typeof(MessageGameplayControl))
            {
                arrays = new Dictionary<string, int>
                {
                    { "ChatGameplayControl.sframeshowchatplayer", 4 },
                    { "ChatGameplayControl.lbmessagechatplayer", 4 },
                }
            },
            new SceneRoot("network", typeof(GameplayNetworkControl)),
            new SceneRoot("skinnycache", typeof(SkinnyCache), typeof(MainListAudio))
            {
                arrays = new Dictionary<string, int> { { "SkinnyCache.skinies", 6 } }
            });
    }

    /// <summary>Hides the object, then puts the component on it, so it starts disabled as the scene holds it.</summary>
    public static T PlaceHidden<T>(GameObject at) where T : Component
    {
        at.SetActive(false);
        return at.AddComponent<T>();
    }
}

/// <summary>
/// ChonPhong as its scene file would lay it out: the reconnect panel is PublicPortal's hidden
/// panelconnect, the table-info panel starts closed, in the table row the lỗ-10 label sits in its
/// own box (the row hides that box when a table has no lỗ-10 bet), and each list of the create-table
/// dropdowns sits in its popup (child 1), which starts closed.
/// </summary>
public class ChonPhongLayout : MonoBehaviour
{
    void Awake()
    {
        PanelPublic lobby = FindObjectOfType<PanelPublic>();
        lobby.khunghienthi.khung.SetActive(false);
        GameObject row = lobby.scrview.GetComponent<InfiniteListPopulator>().itemPrefab;
        GameObject box = new GameObject("cuoclo");
        box.transform.SetParent(row.transform, false);
        row.GetComponent<ScrollRoom>().lbCuocLo.transform.SetParent(box.transform, false);
        DropdownControl drop = lobby.createNewTable.GetComponent<DropdownControl>();
        for (int i = 0; i < drop.dropdowns.Length; i++)
        {
            drop.scrView[i].transform.SetParent(drop.dropdowns[i].GetChild(1), false);
            drop.dropdowns[i].GetChild(1).gameObject.SetActive(false);
        }

        PublicPortal portal = FindObjectOfType<PublicPortal>();
        ReconnectPortal reconnect = Scenes.PlaceHidden<ReconnectPortal>(portal.panelconnect);
        reconnect.panelconnect = portal.panelconnect;
    }
}

/// <summary>
/// Gameplay as its scene file would lay it out: the scripts that the table switches on and off sit
/// on the objects that switch them (all hidden at first), the fields that name one object point at
/// it, the profile is the dialog kind with its detail panel hidden, the start countdown's label sits
/// in the start panel (Batdau), and the main camera shows the whole table (world y within about ±11,
/// the table being ±10.668 long).
/// </summary>
public class GameplayLayout : MonoBehaviour
{
    void Awake()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 11f;

        ClientMoveBall balls = FindObjectOfType<ClientMoveBall>();
        Scenes.PlaceHidden<EightBallClientGamePlay>(balls.gameplayscript);
        Scenes.PlaceHidden<ClientClickManager>(balls.gameclickmanager);

        playcontrol table = FindObjectOfType<playcontrol>();
        ActionGameplaycontrol actions = FindObjectOfType<ActionGameplaycontrol>();
        Scenes.PlaceHidden<InvitePlay>(actions.framemoichoi);
        Scenes.CueButtonsOff(Scenes.PlaceHidden<ShopSkinny>(actions.panelstick).scrollViewBuySpinny);
        Scenes.PlaceHidden<ShopGold>(actions.pannelgold);
        actions.pannelgold.AddComponent<BillingAndroidIOS>();
        actions.pannelgold.AddComponent<LanguageShopGold>();
        actions.infoacc.infoType = InfoAcc.PanelInfoType.Dialog;
        actions.infoacc.transform.Find("PanelFriendDetail").gameObject.SetActive(false);
        table.lbtitlecountdownbatdau.transform.SetParent(table.Batdau.transform, false);

        GameplayNetworkControl network = FindObjectOfType<GameplayNetworkControl>();
        network.clientmoveballscript = balls.gameObject;
        network.gameplayscript = balls.gameplayscript;
        network.clickmanangerscript = balls.gameclickmanager;
        GameplayReconnect reconnect = Scenes.PlaceHidden<GameplayReconnect>(network.reconnectscene);
        reconnect.panelrecon = network.reconnectscene;
        reconnect.clientmoveballscript = balls.gameObject;
        reconnect.obplaycontrolscript = table.gameObject;
    }
}

