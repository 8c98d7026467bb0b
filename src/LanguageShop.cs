/*
 * Fills the shop screen's UILabel texts with localized strings once, when Start runs. The language
 * index comes from GlobalVariable.Instance and is passed to seven Init methods, each covering one
 * panel or dialog. Every method looks up its labels in DefineLanguage tables at that same index,
 * so each label gets the entry for the current language. Nothing refreshes the labels afterwards,
 * so a language change made later only shows on a newly started instance.
 */
using UnityEngine;

public class LanguageShop : MonoBehaviour {

    /// <summary>
    /// Main shop panel labels; labelBuyMiniGameTitle, declared further down, is also filled
    /// together with these in InitLabelShop.
    /// </summary>
    public UILabel labelTitleShop;
    public UILabel labelButtonBuyGoldShop;
    public UILabel labelButtonBuyDiamondShop;
    public UILabel labelButtonMiniGameShop;
    public UILabel labelButtonBuySkinnyShop;
    public UILabel labelButtonBuySkinnyVip;
    public UILabel labelButtonBuySkinnySale;

    /// <summary>
    /// Gold purchase detail panel labels, filled by InitLabelBuyGoldDetail.
    /// </summary>
    public UILabel labelTitleBuyGoldDetail;
    public UILabel labelButtonHistoryBuyGoldDetail;
    public UILabel labelpakageNameBuyGoldDetail;
    public UILabel labelReceiveGoldBuyGoldDetail;
    public UILabel labelPromotionBuyGoldDetail;
    public UILabel labelReceivePromotionBuyGoldDetail;
    public UILabel labelPriceBuyGoldDetail;


    /// <summary>
    /// Diamond detail labels; several take their text from the gold panel's keys, see
    /// InitLabelBuyDiamondDetail.
    /// </summary>
    public UILabel labelTitleBuyDiamondDetail;
    public UILabel labelButtonHistoryBuyDiamondDetail;
    public UILabel labelpakageNameBuyDiamondDetail;
    public UILabel labelReceiveGoldBuyDiamondDetail;
    public UILabel labelPromotionBuyDiamondDetail;
    public UILabel labelReceivePromotionBuyDiamondDetail;
    public UILabel labelPriceBuyDiamondDetail;

    public UILabel labelTitleSkinny;

    /// <summary>
    /// History table headers, filled by InitLabelHis.
    /// </summary>
    public UILabel labelTitleHis;
    public UILabel labelCardHis;
    public UILabel labelTransferGoldHis;
    public UILabel labelDateHis;
    public UILabel labelTransferHis;
    public UILabel labelContentHis;

    /// <summary>
    /// Labels of the card entry dialog, filled by InitLabelDialogBuyGD together with the SMS group
    /// below.
    /// </summary>
    public UILabel labelBuyGDDialogTitle;
    public UILabel labelBuyGDDialogCardNumber;
    public UILabel labelBuyGDDialogSeriNumber;
    public UILabel labelBuyGDDialogCardNumberPH;
    public UILabel labelBuyGDDialogSeriNumberPH;
    public UILabel labelBuyGDDialogBtSend;
    public UILabel labelBuyGDDialogBtCancel;

    /// <summary>
    /// SMS variant of the same dialog, sharing its send and cancel strings with the card group.
    /// </summary>
    public UILabel labelBuyGDDialogSMSTitle;
    public UILabel labelBuyGDDialogSMSNumber;
    public UILabel labelBuyGDDialogSMSNumberPH;
    public UILabel labelBuyGDDialogBtSMSSend;
    public UILabel labelBuyGDDialogBtSMSCancel;

    public UILabel labelBuyMiniGameTitle;

    /// <summary>
    /// Confirmation dialog for buying turns, filled by InitLabelDialogTurn.
    /// </summary>
    public UILabel labelDialogContent;
    public UILabel labelDialogButtonAccept;
    public UILabel labelDialogBUttonCancel;

    void Start()
    {
        // Read once; it must be a valid index into every DefineLanguage table used below,
        // otherwise a lookup throws and the panels after it stay unfilled.
        int indexLanguage = GlobalVariable.Instance.indexLanguage;

        // The Init calls do not depend on each other's order, since each writes only its own
        // labels. Every label field must be assigned before Start, because none is checked for
        // null.
        InitLabelShop(indexLanguage);
        InitLabelBuyGoldDetail(indexLanguage);
        InitLabelBuyDiamondDetail(indexLanguage);
        InitLabelBuySkinny(indexLanguage);
        InitLabelHis(indexLanguage);
        InitLabelDialogBuyGD(indexLanguage);
        InitLabelDialogTurn(indexLanguage);
    }

    /// <summary>
    /// Besides the shop buttons, this also sets labelBuyMiniGameTitle from ShopTitleBuySpin, so
    /// that title has no Init method of its own.
    /// </summary>
    void InitLabelShop(int indexLanguage)
    {
        labelTitleShop.text = DefineLanguage.ShopTitle[indexLanguage];
        labelButtonBuyGoldShop.text = DefineLanguage.ShopButtonBuyGold[indexLanguage];
        labelButtonBuyDiamondShop.text = DefineLanguage.ShopButtonBuyDiamond[indexLanguage];
        labelButtonMiniGameShop.text = DefineLanguage.ShopButtonMiniGame[indexLanguage];
        labelBuyMiniGameTitle.text = DefineLanguage.ShopTitleBuySpin[indexLanguage];
        labelButtonBuySkinnyShop.text = DefineLanguage.ShopButtonBuySkinny[indexLanguage];
        labelButtonBuySkinnyVip.text = DefineLanguage.ShopButtonBuyVIP[indexLanguage];
        labelButtonBuySkinnySale.text = DefineLanguage.ShopButtonBuySale[indexLanguage];
    }

    void InitLabelBuyGoldDetail(int indexLanguage)
    {
        labelTitleBuyGoldDetail.text = DefineLanguage.BuyGoldDetailTitle[indexLanguage];
        labelButtonHistoryBuyGoldDetail.text = DefineLanguage.BuyGoldDetailButtonHis[indexLanguage];
        labelpakageNameBuyGoldDetail.text = DefineLanguage.BuyGoldDetailPakageName[indexLanguage];
        labelReceiveGoldBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopReceive[indexLanguage];
        labelPromotionBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopPromotion[indexLanguage];
        labelReceivePromotionBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopReceivePromotion[indexLanguage];
        labelPriceBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopPrice[indexLanguage];
    }

    /// <summary>
    /// Only the title, receive and receive-promotion labels use diamond-specific keys; the history
    /// button, package name, promotion and price reuse the BuyGoldDetail entries, so editing those
    /// gold strings changes both panels.
    /// </summary>
    void InitLabelBuyDiamondDetail(int indexLanguage)
    {
        labelTitleBuyDiamondDetail.text = DefineLanguage.BuyDiamondShopTitle[indexLanguage];
        labelButtonHistoryBuyDiamondDetail.text = DefineLanguage.BuyGoldDetailButtonHis[indexLanguage];
        labelpakageNameBuyDiamondDetail.text = DefineLanguage.BuyGoldDetailPakageName[indexLanguage];
        labelReceiveGoldBuyDiamondDetail.text = DefineLanguage.BuyDiamondDetailShopReceive[indexLanguage];
        labelPromotionBuyDiamondDetail.text = DefineLanguage.BuyGoldDetailShopPromotion[indexLanguage];
        labelReceivePromotionBuyDiamondDetail.text = DefineLanguage.BuyDiamondDetailShopReceivePromotion[indexLanguage];
        labelPriceBuyDiamondDetail.text = DefineLanguage.BuyGoldDetailShopPrice[indexLanguage];
    }

    void InitLabelBuySkinny(int indexLanguage)
    {
        labelTitleSkinny.text = DefineLanguage.BuySkinnyTitle[indexLanguage];
    }

    void InitLabelHis(int indexLanguage)
    {
        labelTitleHis.text = DefineLanguage.HistoryTitle[indexLanguage];
        labelCardHis.text = DefineLanguage.HistoryCard[indexLanguage];
        labelTransferGoldHis.text = DefineLanguage.HistoryTransferGold[indexLanguage];
        labelDateHis.text = DefineLanguage.HistoryDate[indexLanguage];
        labelTransferHis.text = DefineLanguage.HistoryTransfer[indexLanguage];
        labelContentHis.text = DefineLanguage.HistoryContent[indexLanguage];
    }

    /// <summary>
    /// Card and SMS dialogs both label their send button with FriendButtonTransfer and their cancel
    /// button with DialogButtonCancel, so those strings are shared across both dialogs and other
    /// screens.
    /// </summary>
    void InitLabelDialogBuyGD(int indexLanguage)
    {
        labelBuyGDDialogTitle.text = DefineLanguage.BuyGoldDiamondDialogTitle[indexLanguage];
        labelBuyGDDialogCardNumber.text = DefineLanguage.BuyGoldDiamondDialogNumberCard[indexLanguage];
        labelBuyGDDialogSeriNumber.text = DefineLanguage.BuyGoldDiamondDialogSeriNumber[indexLanguage];
        labelBuyGDDialogCardNumberPH.text = DefineLanguage.BuyGoldDiamondDialogNumberCardPH[indexLanguage];
        labelBuyGDDialogSeriNumberPH.text = DefineLanguage.BuyGoldDiamondDialogSeriNumberPH[indexLanguage];
        labelBuyGDDialogBtSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelBuyGDDialogBtCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];

        labelBuyGDDialogSMSTitle.text = DefineLanguage.BuyGoldDiamondDialogSMSTitle[indexLanguage];
        labelBuyGDDialogSMSNumber.text = DefineLanguage.BuyGoldDiamondDialogSMS[indexLanguage];
        labelBuyGDDialogSMSNumberPH.text = DefineLanguage.BuyGoldDiamondDialogSMSPH[indexLanguage];
        labelBuyGDDialogBtSMSSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelBuyGDDialogBtSMSCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];
    }

    /// <summary>
    /// Accept and cancel come from the MenuDialog keys here, not from DialogButtonCancel as in the
    /// card dialogs.
    /// </summary>
    void InitLabelDialogTurn(int indexLanguage)
    {
        labelDialogContent.text = DefineLanguage.DialogBuyTurnContent[indexLanguage];
        labelDialogButtonAccept.text = DefineLanguage.MenuDialogAccept[indexLanguage];
        labelDialogBUttonCancel.text = DefineLanguage.MenuDialogCancel[indexLanguage];
    }
}
