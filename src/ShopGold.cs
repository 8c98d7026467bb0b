/*
 * Runs the gold-purchase screen. On Start it asks PoolAPI for the catalogue rows. The second
 * callback stores the rows, records Google-billing SKUs, hides channel buttons whose "kenh" value
 * matches no row, and fills the scroll list with the rows of the first matching channel. Channel
 * buttons swap the list and the highlight; clicking an item opens the card or SMS dialog or hands
 * the SKU to BillingAndroidIOS. Listener callbacks only set a flag and a message, and Update
 * applies the UI changes on its next run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

using socketplugin;

public class ShopGold : MonoBehaviour, shopListener
{
    private PoolAPI poolAPI;

    /// <summary>
    /// Selected payment channel. The VTT default is replaced by the first matched channel once data
    /// loads, and every Button* handler returns early when its channel is already selected.
    /// </summary>
    public ShopGame.CardType currCardUsed = ShopGame.CardType.VTT;
    public GameObject[] buttonBuyGoldCard;
    public UITable tableGoldCard;
    public GameObject scrollViewBuyGold;
    public PanelLoading panelloading;
    public UILabel titleDialogCard;

    /// <summary>
    /// Raw catalogue rows (JSONNode). A count of zero means nothing has loaded yet, and both
    /// InitGoldData and OnDoneLoadReCallDataGold use that as their guard.
    /// </summary>
    private ArrayList goldData = new ArrayList();

    /// <summary>
    /// Set by the success callbacks and cleared by Update after it shows the result, so each
    /// callback produces exactly one UI update.
    /// </summary>
    private bool isDoneBuyByCard;
    private bool isErrorItemShop;
    private string orderID;
    public GameObject panelDialogBuy;
    public GameObject panelDialogBuySMS;
    private bool isDialog;
    /// <summary>
    /// Holds the server text for both success and failure; Update shows whichever arrived last.
    /// </summary>
    private string messageErrorShop = string.Empty;
    private NotiMessage notiMessage;

    public UIInput inputCardNumber;
    public UIInput inputSeriNumber;
    public UIInput inputSMSNumber;

    /// <summary>
    /// Second dash-separated part of the clicked item's name, set in ReceiveMessageGold and read by
    /// SendCard and the store purchase.
    /// </summary>
    public string currSkuGold = string.Empty;
    /// <summary>
    /// Maps sku to "gia" for GPY rows; Dictionary.Add throws ArgumentException if the same sku
    /// appears twice.
    /// </summary>
    private Dictionary <string, string> skus = new Dictionary<string, string>();
    /// <summary>
    /// Counts calls to OnDoneLoadReCallDataGold; GetBase64 runs only from the second call on.
    /// </summary>
    private int countDoneLoadGoldDiamond;

    private BillingAndroidIOS billingGPY;


    void Start() {
        // BillingAndroidIOS must sit on this same GameObject, otherwise the store branches in
        // ReceiveMessageGold hit a null reference.
        billingGPY = GetComponent<BillingAndroidIOS>();

        poolAPI = FindObjectOfType<PoolAPI>();
        // Neither argument is read by InitGoldData.
        InitGoldData(120, 0);
    }

    void Update() {
        if (isDoneBuyByCard) {
            isDoneBuyByCard = false;
            // Success path: shows the message, asks playcontrol to refresh money, clears all three
            // inputs and closes both dialogs.
            MessageGameplayControl.messagetext = messageErrorShop;
            MessageGameplayControl.iscallopenmessage = true;
            playcontrol.isupdatemoneyme = true;
            panelloading.StopLoad();
            inputCardNumber.value = string.Empty;
            inputSeriNumber.value = string.Empty;
            inputSMSNumber.value = string.Empty;
            panelDialogBuy.SetActive(false);
            panelDialogBuySMS.SetActive(false);
        }

        // Error path only stops loading and shows the message, so an open dialog and its inputs
        // stay as they were.
        if (isErrorItemShop) {
            isErrorItemShop = false;
            panelloading.StopLoad();
            MessageGameplayControl.messagetext = messageErrorShop;
            MessageGameplayControl.iscallopenmessage = true;
        }
    }

    #region Handler Button Gold
    public void ReceiveMessageGold(GameObject obj) {
        //  currSkuGold là id của gold
        currSkuGold = obj.name.Split(new char[]{'-'})[1];
		// String concatenation of the user id and a non-negative random int, e.g. userid 42 and
		// Next() 7 give "427".
		orderID = string.Empty + ShareNetWork.player.userid + new System.Random().Next();

		//  Viettel, Vina, Mobi, FPT
        if (currCardUsed == ShopGame.CardType.VTT ||  currCardUsed == ShopGame.CardType.VNP || currCardUsed == ShopGame.CardType.FPT
            || currCardUsed == ShopGame.CardType.VMS || currCardUsed == ShopGame.CardType.BIT) {
            // BIT uses a separate dialog title; the other four card channels share one.
            if (currCardUsed == ShopGame.CardType.BIT) {
                titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogBITTitle[GlobalVariable.Instance.indexLanguage];
            } else {
                titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogTitle[GlobalVariable.Instance.indexLanguage];
            }
            panelDialogBuy.SetActive(true);
            panelDialogBuySMS.SetActive(false);
            isDialog = true;
        }
        //  SMS
        else if (currCardUsed == ShopGame.CardType.SMS) {
            panelDialogBuy.SetActive(false);
            panelDialogBuySMS.SetActive(true);
            isDialog = true;
        }
        //  IOS
        if (currCardUsed == ShopGame.CardType.IOS) {
		    panelloading.StartLoading();
            billingGPY.PurchaseItem(currSkuGold, true);
        }

        //  Google Billing (Android)
        if (currCardUsed == ShopGame.CardType.GPY) {
            billingGPY.PurchaseItem(currSkuGold, true);
        }

        //  Windows Phone
        if (currCardUsed == ShopGame.CardType.WPN) {
            panelloading.StartLoading();
            billingGPY.PurchaseItem(currSkuGold, true);
        }
    }

    /// <summary>
    /// Strips dots before parsing, e.g. "1.000.000" becomes 1000000; other separators or an empty
    /// string make long.Parse throw.
    /// </summary>
    private long ConvertStringToLong(string text) {
        return long.Parse(text.Replace(".", string.Empty));
    }

    #endregion

    #region Data Gold And Diamond
    /// <summary>
    /// For each row, compares "kenh" with every CardType name. The first row that matches decides
    /// the returned channel, each matching row appends its name (so names can repeat), and rows
    /// that match nothing are skipped. With no match at all, VTT is returned.
    /// </summary>
    private ShopGame.CardType InitGroupButtonCard(ArrayList result) {
        ArrayList cardUsedInDB = new ArrayList();
        Array all = Enum.GetValues(typeof(ShopGame.CardType));
        bool isDoOnce = true;
        ShopGame.CardType currCardTypeUsed = ShopGame.CardType.VTT;
        foreach (JSONNode node in result) {
            foreach (ShopGame.CardType card in all) {
                if (node["kenh"].Value.Equals(card.ToString())) {
                    if (isDoOnce) {
                        isDoOnce = false;
                        currCardTypeUsed = card;
                    }
                    cardUsedInDB.Add(card.ToString());
                    break;
                }
            }
        }
        ShowHideButtonCard(cardUsedInDB);
        return currCardTypeUsed;
    }

    /// <summary>
    /// Requests data only while goldData is empty; channelId and type are not used.
    /// </summary>
    private void InitGoldData(int channelId, int type) {
        if (goldData.Count == 0) {
            poolAPI.ExecuteThongtinGayG(OnDoneLoadDataGold, OnDoneLoadReCallDataGold);
        }
    }

    private void OnDoneLoadDataGold(ArrayList result) {
    }

    /// <summary>
    /// The first non-empty result is kept and its GPY SKUs recorded. An empty result leaves
    /// goldData empty and calls InitGoldData again, so the request repeats until rows arrive. Every
    /// non-empty call re-runs button setup and resets the channel to the first match.
    /// </summary>
    private void OnDoneLoadReCallDataGold(ArrayList result) {
        if (goldData.Count == 0) {
            goldData = result;
            GetItemBilling(result);
        }
        countDoneLoadGoldDiamond++;

        if (countDoneLoadGoldDiamond >= 2) {
            string bs64 = GetBase64(result);
        }

        if (goldData.Count > 0) {
            currCardUsed = InitGroupButtonCard(goldData);
            SwitchDataGoldByCard(currCardUsed, goldData);
        }
        else {
            InitGoldData(120, 0);
        }
    }

    /// <summary>
    /// Gives the filtered rows to InfiniteListPopulator with this GameObject as shopObj and
    /// restarts it. The caller must set currCardUsed first, because the recolouring reads that
    /// field rather than cardType.
    /// </summary>
    private void SwitchDataGoldByCard(ShopGame.CardType cardType, ArrayList goldData) {
        InfiniteListPopulator infinityListScroll = scrollViewBuyGold.GetComponent<InfiniteListPopulator>();
        infinityListScroll.shopObj = gameObject;
        infinityListScroll.listItemsScrollView = SplitGoldAndDiamondByCard(cardType, goldData);
        infinityListScroll.scrollViewType = InfiniteListPopulator.ScrollViewType.Gold;
        infinityListScroll.onDoneLoadData = OnDoneLoadDataGoldAndDiamond;
        infinityListScroll.StartDemo();

        SwitchColorButtonGoldDiamond(tableGoldCard.transform);
    }

    /// <summary>
    /// Exact, case-sensitive match of "kenh" against the enum name; row order is kept.
    /// </summary>
    private ArrayList SplitGoldAndDiamondByCard(ShopGame.CardType cardType, ArrayList result) {
        ArrayList goldAndDiamond = new ArrayList();
        foreach (JSONNode node in result) {
            if (node["kenh"].Value.Equals(cardType.ToString())) {
                goldAndDiamond.Add(node);
            }
        }

        return goldAndDiamond;
    }
    #endregion

    #region Hide and Show Button Data Buy Gold and Diamond
    /// <summary>
    /// Maps channel names to positions in buttonBuyGoldCard (VTT 0 through BIT 8) and destroys
    /// every button whose position is absent. For example, rows for only VTT and GPY keep elements
    /// 0 and 5. Entries past index 8 are always destroyed.
    /// </summary>
    private void ShowHideButtonCard(ArrayList result) {
        List<int> indexCardShow = new List<int>();
        foreach (string item in result) {
            switch (item) {
                case "VTT": indexCardShow.Add(0); break;
                case "VMS": indexCardShow.Add(1); break;
                case "VNP": indexCardShow.Add(2); break;
                case "FPT": indexCardShow.Add(3); break;
                case "SMS": indexCardShow.Add(4); break;
                case "GPY": indexCardShow.Add(5); break;
                case "WPN": indexCardShow.Add(6); break;
                case "IOS": indexCardShow.Add(7); break;
                case "BIT": indexCardShow.Add(8); break;
            }
        }

        for (int i = 0; i < buttonBuyGoldCard.Length; i++) {
            if (!indexCardShow.Contains(i)) {
                Destroy(buttonBuyGoldCard[i]);
            }
        }
        // Unity's Destroy takes effect after the current frame, so the table is re-laid out after
        // a short delay instead of immediately.
        StartCoroutine(DelaySortListButtonGoldDiamond());
    }

    private void OnDoneLoadDataGoldAndDiamond() {
    }

    private IEnumerator DelaySortListButtonGoldDiamond() {
        // Once the wait ends, every surviving child is activated, including any that were
        // inactive, before Reposition packs them.
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < tableGoldCard.transform.childCount; i++) {
            tableGoldCard.transform.GetChild(i).gameObject.SetActive(true);
        }
        tableGoldCard.Reposition();
    }
    #endregion

    #region User Defined

    /************ Start Các Method Đổ Dữ Liệu Game Vàng **************/
    public void ButtonGoldViettel() {
        // Each channel button ignores a click on the channel already selected; otherwise it
        // switches the channel and rebuilds the list and highlight.
        if (currCardUsed == ShopGame.CardType.VTT) return;
        currCardUsed = ShopGame.CardType.VTT;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldVina() {
        if (currCardUsed == ShopGame.CardType.VNP) return;
        currCardUsed = ShopGame.CardType.VNP;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldMobile() {
        if (currCardUsed == ShopGame.CardType.VMS) return;
        currCardUsed = ShopGame.CardType.VMS;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldFPT() {
        if (currCardUsed == ShopGame.CardType.FPT) return;
        currCardUsed = ShopGame.CardType.FPT;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldSMS() {
        if (currCardUsed == ShopGame.CardType.SMS) return;
        currCardUsed = ShopGame.CardType.SMS;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldGoogleBilling() {
        if (currCardUsed == ShopGame.CardType.GPY) return;
        currCardUsed = ShopGame.CardType.GPY;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonWPBilling() {
        if (currCardUsed == ShopGame.CardType.WPN) return;
        currCardUsed = ShopGame.CardType.WPN;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonGoldIOS() {
        if (currCardUsed == ShopGame.CardType.IOS) return;
        currCardUsed = ShopGame.CardType.IOS;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    public void ButtonBIT() {
        if (currCardUsed == ShopGame.CardType.BIT) return;
        currCardUsed = ShopGame.CardType.BIT;
        SwitchDataGoldByCard(currCardUsed, goldData);
    }

    #region Switch Data Gold And Diamond
    /// <summary>
    /// Maps the current channel to the exact child name under tableGoldCard; a renamed button would
    /// simply never be highlighted.
    /// </summary>
    private void SwitchColorButtonGoldDiamond(Transform root) {
        switch (currCardUsed) {
            case ShopGame.CardType.VTT: ChangeColorButtonGoldDiamond(root, "ButtonCardViettel"); break;
            case ShopGame.CardType.VNP: ChangeColorButtonGoldDiamond(root, "ButtonCardVina"); break;
            case ShopGame.CardType.VMS: ChangeColorButtonGoldDiamond(root, "ButtonCardMobile"); break;
            case ShopGame.CardType.FPT: ChangeColorButtonGoldDiamond(root, "ButtonCardFPT"); break;
            case ShopGame.CardType.SMS: ChangeColorButtonGoldDiamond(root, "ButtonCardSMS"); break;
            case ShopGame.CardType.GPY: ChangeColorButtonGoldDiamond(root, "ButtonCardGoogleBilling"); break;
            case ShopGame.CardType.WPN: ChangeColorButtonGoldDiamond(root, "ButtonCardWPBilling"); break;
            case ShopGame.CardType.IOS: ChangeColorButtonGoldDiamond(root, "ButtonCardIOS"); break;
            case ShopGame.CardType.BIT: ChangeColorButtonGoldDiamond(root, "ButtonCardBIT"); break;
        }
    }

    /// <summary>
    /// The named child gets sprite "LichSuGiaoDich (5)" and a white label, and every other child
    /// gets "(6)" and cyan. Each child needs UISprite, UIButton and a first child with UILabel, or
    /// this throws.
    /// </summary>
    private void ChangeColorButtonGoldDiamond(Transform root, string buttonName) {
        for (int i = 0; i < root.childCount; i++) {
            if (root.GetChild(i).gameObject.name == buttonName) {
                root.GetChild(i).GetComponent<UISprite>().spriteName = "LichSuGiaoDich (5)";
                root.GetChild(i).GetComponent<UIButton>().normalSprite = "LichSuGiaoDich (5)";
                root.GetChild(i).GetChild(0).GetComponent<UILabel>().color = Color.white;
            }
            else {
                root.GetChild(i).GetComponent<UISprite>().spriteName = "LichSuGiaoDich (6)";
                root.GetChild(i).GetComponent<UIButton>().normalSprite = "LichSuGiaoDich (6)";
                root.GetChild(i).GetChild(0).GetComponent<UILabel>().color = Color.cyan;
            }
        }
    }

    private static Dictionary<string, int> jn;

    /// <summary>
    /// Collects only GPY rows.
    /// </summary>
    private void GetItemBilling(ArrayList result) {
        foreach (JSONNode node in result) {
			if (node["kenh"].Value.Equals("GPY")) {
                skus.Add(node["sku"].Value, node["gia"].Value);
            }
        }
    }

    /// <summary>
    /// Returns the "base64" of the first GPY row, or an empty string when there is none.
    /// </summary>
    private string GetBase64(ArrayList result) {
        foreach (JSONNode node in result) {
            if (node["kenh"].Value.Equals("GPY")) {
                return node["base64"].Value;
            }
        }
        return string.Empty;
    }

    #endregion
    #endregion

	//	Đoạn này thực hiện callback khi mua thẻ thành công
    #region Action Call Back
    #region Save Skinny Action
    public void donemuagay() {
    }

    /// <summary>
    /// The stick purchase and use callbacks of shopListener do nothing on this screen.
    /// </summary>
    public void exceptionmuagay(string message) {
    }

    public void donesudunggay(int idstick) {
    }

    public void exceptionsudunggay(string message) {
    }
    #endregion

    #region Buy Item Action
    /// <summary>
    /// Store-billing success; Update shows the message, refreshes money and closes both dialogs.
    /// </summary>
    public void donebuybilling(string message) {
        isDoneBuyByCard = true;
        messageErrorShop = message;
    }

    /// <summary>
    /// Store-billing failure; Update stops loading and shows the message.
    /// </summary>
    public void exceptionbuybilling(string message) {
        isErrorItemShop = true;
        messageErrorShop = message;
    }
    #endregion

    #region Buy Card Action
    /// <summary>
    /// Card top-up success, handled exactly like billing success.
    /// </summary>
    public void donebuynapthecao(string message) {
        isDoneBuyByCard = true;
        messageErrorShop = message;
    }

    /// <summary>
    /// Card top-up failure, handled exactly like billing failure.
    /// </summary>
    public void exceptionbuynapthecao(string message) {
        isErrorItemShop = true;
        messageErrorShop = message;
    }
    #endregion
    #endregion

    #region Input Dialog
    public void SendCard() {
        SoundManager.instance.PlayEfxClicked();
        // Card number and serial must both pass ValidInput.ValidCard. A failure shows a message
        // naming the field and returns before any network call.
        if (!ValidInput.ValidCard(inputCardNumber.value)) {
            panelloading.StopLoad();
            MessageGameplayControl.messagetext = string.Format(DefineLanguage.NotifyDigitInputOnly[GlobalVariable.Instance.indexLanguage],
                DefineLanguage.BuyGoldDiamondDialogNumberCardNoti[GlobalVariable.Instance.indexLanguage]);
            MessageGameplayControl.iscallopenmessage = true;
            return;
        }
        if (!ValidInput.ValidCard(inputSeriNumber.value)) {
            panelloading.StopLoad();
            MessageGameplayControl.messagetext = string.Format(DefineLanguage.NotifyDigitInputOnly[GlobalVariable.Instance.indexLanguage],
                DefineLanguage.BuyGoldDiamondDialogSeriNumberNoti[GlobalVariable.Instance.indexLanguage]);
            MessageGameplayControl.iscallopenmessage = true;
            return;
        }
        
        // Loading starts only after validation; Update stops it once a top-up callback sets a
        // flag.
        panelloading.StartLoading();
        
        // Argument order is sku, serial, then card number.
        socketplugin.ShareNetWork.centersenddata.callnapthecaomuagold(this, currSkuGold, inputSeriNumber.value, inputCardNumber.value);
    }

    public void SendSMS() {
        SoundManager.instance.PlayEfxClicked();
        // The SMS number must be digits; a failure shows a lower-cased message naming the field.
        if (!ValidInput.ValidDigit(inputSMSNumber.value)) {
            panelloading.StopLoad();
            MessageGameplayControl.messagetext = string.Format(DefineLanguage.NotifyDigitInputOnly[GlobalVariable.Instance.indexLanguage],
                DefineLanguage.BuyGoldDiamondDialogNumberCard[GlobalVariable.Instance.indexLanguage]).ToLower();
            MessageGameplayControl.iscallopenmessage = true;
            return;
        }
    }

    /// <summary>
    /// Closes only the card dialog and clears its two fields; loading state is left untouched.
    /// </summary>
    public void CancelBuyCard() {
        SoundManager.instance.PlayEfxClicked();
        panelDialogBuy.SetActive(false);
        isDialog = false;
        inputCardNumber.value = string.Empty;
        inputSeriNumber.value = string.Empty;
    }

    /// <summary>
    /// Closes the SMS dialog and clears its field.
    /// </summary>
    public void CancelBuySMS() {
        SoundManager.instance.PlayEfxClicked();
        panelDialogBuySMS.SetActive(false);
        isDialog = false;
        inputSMSNumber.value = string.Empty;
    }
    #endregion



	/// <summary>
	/// The gift-code callback does nothing on this screen.
	/// </summary>
	public void donenapgiftcode (string message, long money)
	{
	}
}
