/*
 * Localizes a gold purchase screen once at Start: the package detail labels and the card and SMS
 * dialog labels get entries from DefineLanguage tables picked by
 * GlobalVariable.Instance.indexLanguage. The assignments repeat LanguageShop's gold detail and
 * dialog setup with the same keys, so both screens show identical wording.
 */
using UnityEngine;

public class LanguageShopGold : MonoBehaviour {
    
    
    

    /// <summary>
    /// Gold package detail labels; unlike LanguageShop, no title or history button label is set
    /// here.
    /// </summary>
    public UILabel labelpakageNameBuyGoldDetail;
    public UILabel labelReceiveGoldBuyGoldDetail;
    public UILabel labelPromotionBuyGoldDetail;
    public UILabel labelReceivePromotionBuyGoldDetail;
    public UILabel labelPriceBuyGoldDetail;

    /// <summary>
    /// Card dialog labels, written with the same keys LanguageShop uses.
    /// </summary>
    public UILabel labelBuyGDDialogTitle;
    public UILabel labelBuyGDDialogCardNumber;
    public UILabel labelBuyGDDialogSeriNumber;
    public UILabel labelBuyGDDialogCardNumberPH;
    public UILabel labelBuyGDDialogSeriNumberPH;
    public UILabel labelBuyGDDialogBtSend;
    public UILabel labelBuyGDDialogBtCancel;

    /// <summary>
    /// SMS dialog labels, sharing send and cancel text with the card dialog.
    /// </summary>
    public UILabel labelBuyGDDialogSMSTitle;
    public UILabel labelBuyGDDialogSMSNumber;
    public UILabel labelBuyGDDialogSMSNumberPH;
    public UILabel labelBuyGDDialogBtSMSSend;
    public UILabel labelBuyGDDialogBtSMSCancel;

    void Start()
    {
        // Read once; it must index every table used below, and each label must be assigned, or
        // Start throws partway and leaves the remaining labels unset.
        int indexLanguage = GlobalVariable.Instance.indexLanguage;

        labelpakageNameBuyGoldDetail.text = DefineLanguage.BuyGoldDetailPakageName[indexLanguage];
        labelReceiveGoldBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopReceive[indexLanguage];
        labelPromotionBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopPromotion[indexLanguage];
        labelReceivePromotionBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopReceivePromotion[indexLanguage];
        labelPriceBuyGoldDetail.text = DefineLanguage.BuyGoldDetailShopPrice[indexLanguage];
        
        labelBuyGDDialogTitle.text = DefineLanguage.BuyGoldDiamondDialogTitle[indexLanguage];
        labelBuyGDDialogCardNumber.text = DefineLanguage.BuyGoldDiamondDialogNumberCard[indexLanguage];
        labelBuyGDDialogSeriNumber.text = DefineLanguage.BuyGoldDiamondDialogSeriNumber[indexLanguage];
        labelBuyGDDialogCardNumberPH.text = DefineLanguage.BuyGoldDiamondDialogNumberCardPH[indexLanguage];
        labelBuyGDDialogSeriNumberPH.text = DefineLanguage.BuyGoldDiamondDialogSeriNumberPH[indexLanguage];
        // Both dialogs label their send buttons with the FriendButtonTransfer text.
        labelBuyGDDialogBtSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelBuyGDDialogBtCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];

        labelBuyGDDialogSMSTitle.text = DefineLanguage.BuyGoldDiamondDialogSMSTitle[indexLanguage];
        labelBuyGDDialogSMSNumber.text = DefineLanguage.BuyGoldDiamondDialogSMS[indexLanguage];
        labelBuyGDDialogSMSNumberPH.text = DefineLanguage.BuyGoldDiamondDialogSMSPH[indexLanguage];
        labelBuyGDDialogBtSMSSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelBuyGDDialogBtSMSCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];
    }
}
