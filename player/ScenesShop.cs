// The scene table, the shop area: the shop, the lucky wheel, the coin exchange and the tournaments.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
    /// <summary>A cue list's row starts its buttons (buy, use, in use, locked) off: it shows only the one its state picks.</summary>
    public static void CueButtonsOff(GameObject cueList)
    {
        Transform buttons = cueList.GetComponent<InfiniteListPopulator>().itemPrefab.transform.GetChild(4);
        for (int i = 0; i < 4; i++) buttons.GetChild(i).gameObject.SetActive(false);
    }

    static void RegisterShop()
    {
        // BillingAndroidIOS sits on the shop's own object (ShopGame fetches it with GetComponent).
        EngineHost.RegisterScene("Shop",
            new SceneRoot("Shop", typeof(ShopGame), typeof(BillingAndroidIOS), typeof(ShopLayout))
            {
                arrays = new Dictionary<string, int>
                {
                    { "ShopGame.labelsGold", 1 },
                    { "ShopGame.labelsDiamond", 1 },
                    { "ShopGame.shopsG", 1 },
                    { "ShopGame.shopsD", 1 },
                    { "ShopGame.buttonBuyGoldCard", 9 },
                    { "ShopGame.buttonBuyDiamondCard", 9 },
                    { "ShopGame.spinnis", 6 },
                }
            },
            new SceneRoot("LanguageShop", typeof(LanguageShop)),
            new SceneRoot("TutorialBida", typeof(TutorialBida)));

        EngineHost.RegisterScene("LuckyBox",
            new SceneRoot("LuckyBox", typeof(PanelPublic_LuckyBox), typeof(LuckyBoxLayout))
            {
                arrays = new Dictionary<string, int> { { "SkinnyCache.skinies", 6 } }
            },
            new SceneRoot("LuckyBox_Language", typeof(LuckyBox_Language)),
            new SceneRoot("TutorialBida", typeof(TutorialBida)));

        EngineHost.RegisterScene("ChangeAwardP",
            new SceneRoot("ChangeAwardP", typeof(ChangeAwardP), typeof(ChangeAwardLayout)));

        EngineHost.RegisterScene("GiaiDau",
            new SceneRoot("GiaiDau", typeof(GiaiDau), typeof(GiaiDauLayout)),
            new SceneRoot("NotiMessage", typeof(NotiMessage)));
    }
}

/// <summary>
/// Shop as its scene file would lay it out: each list, input and label sits on the panel or dialog
/// it belongs to, the lists report to the shop; the detail panels, the dialogs and the cue row's
/// buttons start hidden.
/// </summary>
public class ShopLayout : MonoBehaviour
{
    void Awake()
    {
        ShopGame shop = GetComponent<ShopGame>();
        Scenes.PlaceInto(shop.panelBuyGoldDetail, shop.scrollViewBuyGold.transform, shop.tableGoldCard);
        Scenes.PlaceInto(shop.panelBuyDiamondDetail, shop.scrollViewBuyDiamond.transform, shop.tableDiamondCard);
        Scenes.PlaceInto(shop.panelBuySkinny, shop.scrollViewBuySpinny.transform);
        Scenes.PlaceInto(shop.panelBuyVip, shop.scrview);
        Scenes.PlaceInto(shop.panelBuyMiniGame, shop.totalTurn1, shop.labelGroup1, shop.labelGroupHot1, shop.labelGroup2, shop.labelGroupHot2,
            shop.labelBuyDiamond1, shop.labelBuyDiamondHot1, shop.labelBuyDiamond2, shop.labelBuyDiamondHot2);
        Scenes.PlaceInto(shop.panelDialogBuy, shop.titleDialogCard, shop.inputCardNumber, shop.inputSeriNumber);
        Scenes.PlaceInto(shop.panelDialogBuySMS, shop.inputSMSNumber);
        Scenes.PlaceInto(shop.panelGiftCode, shop.inputGiftCode);
        Scenes.PlaceInto(shop.PanelConfirm, shop.LabelWarning, shop.LabelWarning2);
        Scenes.PlaceInto(shop.panelDealsInfo, shop.titleDeals, shop.imgDeals);
        // The price and cue lists report to the shop.
        foreach (GameObject list in new[] { shop.scrollViewBuyGold, shop.scrollViewBuyDiamond, shop.scrollViewBuySpinny })
            list.GetComponent<InfiniteListPopulator>().shopObj = shop.gameObject;
        Scenes.CueButtonsOff(shop.scrollViewBuySpinny);
        // A VIP row (a prefab): card, five bonuses, its buy button (child 6) and price, then its
        // countdown, which shows with groupTime.
        InfiniteListPopulator vipList = shop.scrview.GetComponent<InfiniteListPopulator>();
        GameObject vipRow = vipList.itemPrefab = Scenes.PrefabFor(vipList.itemPrefab, "Prefabs/ItemBuyVip");
        vipRow.transform.GetChild(7);   // the row's children up to its price
        BuyVip_Item vip = vipRow.AddComponent<BuyVip_Item>();
        vip.buyButton = vipRow.transform.GetChild(6).gameObject;
        Scenes.PlaceInto(vip.groupTime, vip.Days, vip.Hours, vip.Minutes, vip.Seconds, vip.titleDays, vip.titleHours, vip.titleMinutes,
            vip.titleSeconds, vip.timeLeftTitle);
        foreach (GameObject hidden in new[] { shop.panelBuyGoldDetail, shop.panelBuyDiamondDetail, shop.panelDialogBuy, shop.panelDialogBuySMS,
            shop.panelDialogBuyDiamon, shop.panelGiftCode, shop.PanelConfirm, shop.panelDealsInfo, shop.panelLoading.gameObject })
            hidden.SetActive(false);
    }
}

/// <summary>LuckyBox as its scene file would lay it out: the prize panel, the coin rain and the blocker start hidden.</summary>
public class LuckyBoxLayout : MonoBehaviour
{
    void Awake()
    {
        PanelPublic_LuckyBox box = GetComponent<PanelPublic_LuckyBox>();
        Scenes.PlaceInto(box.panelReward, box.ketquathuong.transform);
        box.panelReward.SetActive(false);
        box.panelFlyGold.SetActive(false);
        box.blocker.SetActive(false);
    }
}

/// <summary>ChangeAwardP as its scene file would lay it out: each list on its panel, the confirm text in its hidden dialog.</summary>
public class ChangeAwardLayout : MonoBehaviour
{
    void Awake()
    {
        ChangeAwardP award = GetComponent<ChangeAwardP>();
        Scenes.PlaceInto(award.panelAdward, award.tableAdward);
        Scenes.PlaceInto(award.panelHistory, award.tableHistory);
        Scenes.PlaceInto(award.panelConfirm, award.labelConfirm);
        award.panelConfirm.SetActive(false);
    }
}

/// <summary>
/// GiaiDau as its scene file would lay it out: the registrants and the confirm dialog start hidden.
/// </summary>
public class GiaiDauLayout : MonoBehaviour
{
    void Awake()
    {
        GiaiDau giai = GetComponent<GiaiDau>();
        Scenes.PlaceInto(giai.panelCFirm, giai.labelDangKy);
        giai.panelDS.SetActive(false);
        giai.panelCFirm.SetActive(false);
    }
}
