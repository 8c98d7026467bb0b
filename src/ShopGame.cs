/*
 * Drives a shop scene built from panels that are switched on and off, where the player buys gold
 * and diamonds through card, SMS or store billing channels, buys and equips Skinny items, buys
 * mini-game turns and VIP packages, redeems gift codes and browses deals. Start reads a navigation
 * id and opens the matching panel, and list data arrives through PoolAPI callbacks that fill
 * ArrayLists of JSONNode and rebind InfiniteListPopulator scroll views. Server requests go through
 * ShareNetWork.centersenddata with this object as the listener. The listener callbacks only record
 * a flag and a message, and Update turns each flag into UI changes on a later frame. Shared state
 * includes the static currState, the owned ids in currStore with the equipped id in
 * currSpinnyUsed, the NavgatorScreen stack, and the isDialog flag that blocks back navigation
 * while a dialog is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using socketplugin;
using UnityEngine;

/// <summary>
/// Listener for the shop, luckybox and muavip server calls; the lucky box callbacks have empty
/// bodies in this class.
/// </summary>
public class ShopGame : MonoBehaviour, shopListener, luckyboxListener, muavipListener

{
	/// <summary>
	/// Which panel ChangePanelByState shows. Through the static currState it also decides whether
	/// channel buttons and card sends act on the gold data or the diamond data.
	/// </summary>
	public enum ShopState
	{
		Shop,
		History,
		BuyGoldDetail,
		BuyDiamondDetail,
		BuySkinny,
		BuyMiniGame,
		BuyVip
	}

	/// <summary>
	/// Payment channels. Each name is compared as text with the "kenh" field of the price entries,
	/// so the names must match those codes exactly. The enum value is not the card button index:
	/// ShowHideButtonCard maps BIT to button 8, and VPM has no button.
	/// </summary>
	public enum CardType:int
	{
		VTT,
		VMS,
		VNP,
		FPT,
		SMS,
		GPY,
		WPN,
		IOS,
		VPM,
		BIT
	}

	/// <summary>
	/// Static, so it is shared by every ShopGame and keeps its value across scene loads until
	/// ChangePanelByState sets it again.
	/// </summary>
	public static ShopState currState = ShopState.Shop;
	/// <summary>
	/// Channel whose prices are shown. The channel buttons return early when the same channel is
	/// clicked again, and the receive-message handlers choose the purchase path from this value.
	/// </summary>
	public CardType currCardUsed;
	private PoolAPI poolAPI;
	/// <summary>
	/// Set from the name of the clicked price row and sent by SendCard or PurchaseItem;
	/// currSkuDiamond plays the same part for diamonds.
	/// </summary>
	public string currSkuGold = string.Empty;
	public string currSkuDiamond = string.Empty;
	public UILabel[] labelsGold;
	public UILabel[] labelsDiamond;
	public GameObject itemHistory;
	public GameObject scrollViewHistory;
	public GameObject itemBuyGold;
	public GameObject itemBuyDiamond;
	public GameObject itemBuySpinny;
	public GameObject scrollViewBuyGold;
	public GameObject scrollViewBuyDiamond;
	public GameObject scrollViewBuySpinny;
	public GameObject poolSkinny;
	/// <summary>
	/// Row number of the Skinny item being bought, read by BuySkinnySuccess; -1 means no purchase
	/// is pending.
	/// </summary>
	private int indexKeepBuy = -1;
	public GameObject[] shopsG;
	public GameObject[] shopsD;
	public UIPanel scrollviewstick;
	public Sprite[] spinnis;

	/// <summary>
	/// Id of the equipped Skinny item. It stays 4 until LoadStoreSkinny finds an entry whose state
	/// field is "1".
	/// </summary>
	public int currSpinnyUsed = 4;
	/// <summary>
	/// Ids of Skinny items that are owned but not equipped. ChangeSkinnyUsed and the timers move
	/// ids in and out, and RefineDataSkinny puts these items first in the list.
	/// </summary>
	[HideInInspector]
	public List<int> currStore = new List<int>();
	
	/// <summary>
	/// keyTimeLeft lists the keys of timeLeftSkinny so the timer can walk them by index. The
	/// dictionary holds the time left in ticks, where 10,000,000 ticks make one second.
	/// </summary>
	public List<int> keyTimeLeft = new List<int>();
	public Dictionary<int, long> timeLeftSkinny = new Dictionary<int, long>();
	private int currIdBuySpinny = -1;

	public UIInput inputCardNumber;
	public UIInput inputSeriNumber;
	public UIInput inputSMSNumber;
	private GameObject objSkinnySelected;

	/// <summary>
	/// True while a purchase, Skinny or deals dialog is open. Escape, and the back path inside the
	/// shop, do nothing while it is set.
	/// </summary>
	private bool isDialog;

	public NotiMessage notiMessage;
	public GameObject panelShop;
	public GameObject panelHistory;
	public GameObject panelBuyGoldDetail;
	public GameObject panelBuyDiamondDetail;
	public GameObject panelBuySkinny;
	public GameObject panelDialogBuy;
	public GameObject panelDialogBuySMS;
	public PanelLoading panelLoading;
	public GameObject panelBuyMiniGame;
	public GameObject panelDialogBuyDiamon;
	public GameObject panelBuyVip;
	public GameObject panelGiftCode;
	public UILabel titleDialogCard;
	public UIInput inputGiftCode;
	public GameObject buttonGiftCode;
	public GameObject[] buttonBuyGoldCard;
	public GameObject[] buttonBuyDiamondCard;
	public UITable tableGoldCard;
	public UITable tableDiamondCard;

	/// <summary>
	/// Price entries for the gold and diamond detail panels. Each list is stored once by the second
	/// PoolAPI callback and later filtered per channel by SplitThongtinGay.
	/// </summary>
	private ArrayList thongtinGayGData = new ArrayList();
	private ArrayList thongtinGayDData = new ArrayList();

	/// <summary>
	/// Skinny list kept across panel switches; InitItemBuySkinny skips the request while it holds
	/// entries.
	/// </summary>
	private ArrayList skinnyData = new ArrayList();
	/// <summary>
	/// Server text saved by a callback and shown later by Update.
	/// </summary>
	private string messageServerShop = String.Empty;
	public CounterDigit totalTurn1;
	public UILabel labelGroup1;
	public UILabel labelGroupHot1;
	public UILabel labelGroup2;
	public UILabel labelGroupHot2;
	public UILabel labelBuyDiamond1;
	public UILabel labelBuyDiamondHot1;
	public UILabel labelBuyDiamond2;
	public UILabel labelBuyDiamondHot2;
	/// <summary>
	/// Mini-game turn packages. Element 0 is a JSONNode array of four packages, read by index 0 to
	/// 3.
	/// </summary>
	public ArrayList turnResult;
	/// <summary>
	/// The flags from here on are set by the server callbacks and cleared by Update, which does the
	/// matching UI work.
	/// </summary>
	private bool isDoneBuySkinnyShop;
	private bool isDoneUsedSkinny;
	private int idUsedSkinny;
	private int idBoughtSkinny;
	private bool isDoneBuyByCard;
	private bool isErrorItemShop;
	private bool isErrorUsedSkinny;
	/// <summary>
	/// Records whether the pending Skinny purchase is priced in gold; it goes back to true on
	/// cancel.
	/// </summary>
	private bool isSkinnyGold = true;
	/// <summary>
	/// Id of the turn package last requested. Update matches it against "minigame0" to "minigame3"
	/// to choose which package amount to show.
	/// </summary>
	private string cacheTypeSpin = String.Empty;
	private GameObject objectUsedSkinnyClicked;
	private bool isDoneBuyNumSpin;
	/// <summary>
	/// Navigation id of the panel now shown (9 shop, 10 gold, 11 diamond, 12 Skinny, 16 history, 25
	/// mini game, 27 VIP). It is pushed onto NavgatorScreen before the shop moves to another panel.
	/// </summary>
	private int currScreen = 9;
	/// <summary>
	/// Counts the price-list callbacks; this class only ever increments it.
	/// </summary>
	private int countDoneLoadThongtinGay = 0;

	/// <summary>
	/// Maps a store-billing sku to its price text, filled from the entries whose channel is GPY.
	/// </summary>
	private Dictionary<string, string> skus = new Dictionary<string, string>();

	public GameObject panelDealsInfo;
	public UILabel titleDeals;
	public UI2DSprite imgDeals;
	/// <summary>
	/// Queue of active deals waiting to be shown. It is static, so it outlives the scene, and it is
	/// cleared at the start of every deals load.
	/// </summary>
	private static List<Deals> listDeals = new List<Deals>();
	public GameObject PanelConfirm;
	private GameObject clickedItem;
	public UIScrollView scrview;
	public UILabel labelGold;
	public UILabel labelDiamond;
	private bool isLoadBuyVip;
	private bool isLoadBuyVipErr;
	/// <summary>
	/// Currency of the last VIP purchase, 0 for gold and 1 for diamonds. Update uses it on failure
	/// to open the matching top-up panel.
	/// </summary>
	private byte payType;
	private string message = string.Empty;
	public UILabel LabelWarning;
	public UILabel LabelWarning2;
	/// <summary>
	/// Built when a price row is clicked, from the user id followed by a random non-negative int.
	/// </summary>
	private string orderID;
	private BillingAndroidIOS billingGPY;
	/// <summary>
	/// Update starts billing initialisation only once both flags are set, and then resets both.
	/// </summary>
	private bool isloadedTTGayG;
	private bool isloadedTTGayD;
	private Deals tempDeals;
	/// <summary>
	/// Stops displayDialogDeals from replacing a deal that is already on screen.
	/// </summary>
	private bool isShowDialogDeals;
	/// <summary>
	/// The order of steps matters. The balances are drawn first. SwitchScreenById then opens the
	/// panel for the peeked id, and LoadStoreSkinny sets the owned and equipped ids before any
	/// Skinny list is built. Both price lists are requested only for the shop and mini-game
	/// screens, because the gold and diamond detail screens request their own list inside
	/// SwitchScreenById.
	/// </summary>
	void Start ()
	{
		poolAPI = FindObjectOfType<PoolAPI>();
		billingGPY = GetComponent<BillingAndroidIOS>();
		ReloadGoldAndDiamond ();
		
		int idScreen = NavgatorScreen.PeekScreen ();
		SwitchScreenById (idScreen);
		
		LoadStoreSkinny ();
		if (idScreen == 9 || idScreen == 25) {
			InitThongtinGayDData(120, 1);
			InitThongtinGayGData(120, 0);
		}

		CheckDoiQuaAndConfig ();
	}
	
	/// <summary>
	/// Rewrites every top-bar label from the player's current money and jewel.
	/// </summary>
	public void ReloadGoldAndDiamond ()
	{
		ChangeDiamondTopBar ();
		ChangeGoldTopBar ();
	}

	/// <summary>
	/// Maps a navigation id to a panel and starts loading that panel's data. An id with no case
	/// leaves the panel unchanged, but it still becomes currScreen and BackScreen is still called.
	/// </summary>
	void SwitchScreenById (int idScreen)
	{
		switch (idScreen) {
				case 9:
						ChangePanelByState (ShopState.Shop);
						break;
				case 10:
						ChangePanelByState (ShopState.BuyGoldDetail);
						InitThongtinGayGData (120, 0);
						break;
				case 11:
						ChangePanelByState (ShopState.BuyDiamondDetail);
						InitThongtinGayDData (120, 1);
						break;
				case 12:
						ChangePanelByState (ShopState.BuySkinny);
						InitItemBuySkinny ();
						break;
				case 16:
						ChangePanelByState (ShopState.History);
						break;
				case 25:
						ChangePanelByState (ShopState.BuyMiniGame);
						InitCurrentTurn();
						break;
				case 27:
						ChangePanelByState (ShopState.BuyVip);
						InitItemBuyVip ();
						break;
		}
		currScreen = idScreen;
		NavgatorScreen.BackScreen ();
	}

	void Update ()
	{
		// Escape is ignored while a dialog is open; otherwise it behaves like the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
				if (isDialog) {
					return;
				}
				BackButton ();
		}
		// A Skinny purchase has finished. The bought item becomes the equipped one and is also
		// added to currStore. Outside the tutorial the whole list is rebuilt; during the tutorial
		// only the selected row's buttons change.
		if (isDoneBuySkinnyShop) {
				isDialog = false;
				isDoneBuySkinnyShop = false;
				notiMessage.ShowNotification (DefineLanguage.NotifyBuySkinnySuccess [GlobalVariable.Instance.indexLanguage]);
				currSpinnyUsed = idBoughtSkinny;
				currStore.Add (idBoughtSkinny);
				if(PlayerPrefs.GetInt("TutorialStatus") != 0){
					RefreshSkinnyData ();
				}else if(objSkinnySelected){
					ChangeButtonUsedSkinny(objSkinnySelected.transform.parent.parent.gameObject);
				}
				ReloadGoldAndDiamond ();
				panelLoading.StopLoad ();
				panelDialogBuyDiamon.SetActive (false);
		}
		// The clicked row is tested with Unity object truthiness, so a destroyed row counts as
		// missing and shows the error note. ChangeSkinnyUsed still records the id the server
		// returned.
		if (isDoneUsedSkinny) {
				isDoneUsedSkinny = false;
				if (objectUsedSkinnyClicked) {
						ChangeButtonUsedSkinny (objectUsedSkinnyClicked);
				} else {
						notiMessage.ShowNotification (DefineLanguage.NotifyErrorUseSkinny [GlobalVariable.Instance.indexLanguage]);
				}
				ChangeSkinnyUsed (idUsedSkinny);
				panelLoading.StopLoad ();
		}
		// Shared success path for card top-ups, store billing and gift codes: it refreshes the
		// balances, shows the server message, clears all three inputs and closes the card dialog.
		if (isDoneBuyByCard) {
				isDialog = false;
				isDoneBuyByCard = false;
				ReloadGoldAndDiamond ();
				notiMessage.ShowNotification (messageServerShop);
				panelLoading.StopLoad ();
				inputCardNumber.value = string.Empty;
				inputSeriNumber.value = string.Empty;
				inputSMSNumber.value = string.Empty;
				panelDialogBuy.SetActive (false);
		}

		// Only the four package ids "minigame0" to "minigame3" start the counter, each with the
		// amount of the package at the same index. Any other id only refreshes the top bars.
		if (isDoneBuyNumSpin) {
				isDoneBuyNumSpin = false;
				JSONNode x = turnResult [0] as JSONNode;
				switch (cacheTypeSpin) {
						case "minigame0":
								totalTurn1.StartCouter (x [0] ["amount"].AsInt);
								break;
						case "minigame1":
								totalTurn1.StartCouter (x [1] ["amount"].AsInt);
								break;
						case "minigame2":
								totalTurn1.StartCouter (x [2] ["amount"].AsInt);
								break;
						case "minigame3":
								totalTurn1.StartCouter (x [3] ["amount"].AsInt);
								break;
				}
				ChangeDiamondTopBar ();
				ChangeGoldTopBar ();
				panelLoading.StopLoad ();
		}
		if (isErrorItemShop) {
				isErrorItemShop = false;
				notiMessage.ShowNotification (messageServerShop);
				panelLoading.StopLoad ();
		}
		if (isErrorUsedSkinny) {
				isErrorUsedSkinny = false;
				notiMessage.ShowNotification (messageServerShop);
				panelLoading.StopLoad ();
		}
		// VIP purchase succeeded: every VIP row is redrawn against the new level and the balances
		// are refreshed.
		if (isLoadBuyVip) {
			isLoadBuyVip = false;
			ReloadVip ();
			notiMessage.ShowNotification (message);
			loadGoldAndDiamondInfo ();
		}
		// When a VIP purchase fails, the player is sent to the top-up panel for the currency
		// recorded in payType.
		if (isLoadBuyVipErr) {
			isLoadBuyVipErr = false;
			notiMessage.ShowNotification (message);
			if (payType == 0) {
				ButtonBuyGold ();
			} else if (payType == 1) {
				ButtonBuyDiamond ();
			}
		}
		// Billing is initialised once for each pair of price-list loads, after both lists have
		// arrived.
		if (isloadedTTGayD == true && isloadedTTGayG == true) {
			isloadedTTGayD = false;
			isloadedTTGayG = false;
			billingGPY.InitBilling();
		}
	}
	
	/// <summary>
	/// During the tutorial (TutorialStatus 0), back works only at step 4 on the Skinny panel, which
	/// moves to step 5, or at step 5, which moves to step 6; every other step returns early.
	/// Otherwise the peeked navigation id decides which scene to load, and a Shop id switches
	/// panels in place unless a dialog is open.
	/// </summary>
	public void BackButton ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		if(PlayerPrefs.GetInt("TutorialStatus") == 0){
			if(TutorialBida.GetStepTutorial() == 4 && currState == ShopState.BuySkinny){
				FindObjectOfType<TutorialBida>().NextStepAndShow(5);
			}else if(TutorialBida.GetStepTutorial() == 5){
				FindObjectOfType<TutorialBida>().NextStep(6);
			}else{
				return;
			}
		}
		notiMessage.countTimeDeActiveNoti = -1;
		int id = NavgatorScreen.PeekScreen ();
		switch (NavgatorScreen.CheckIdAndSwitchScene (id)) {
				// SelectRoom and LuckyBox also call BackScreen after starting the load, which the
				// other scene cases do not do.
				case NavgatorScreen.Scence.SelectRoom:
						AutoFade.LoadLevel ("ChonPhong", 0.5f, 0.2f, Color.clear);
						NavgatorScreen.BackScreen ();
						break;
				case NavgatorScreen.Scence.Menu:
						AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
						break;
				case NavgatorScreen.Scence.Shop:
						if (isDialog) {
								return;
						}
						SwitchScreenById (id);
						break;
				case NavgatorScreen.Scence.LuckyBox:
						AutoFade.LoadLevel ("LuckyBox", 0.5f, 0.2f, Color.clear);
						NavgatorScreen.BackScreen ();
						break;
				case NavgatorScreen.Scence.ChangeAdwards:
						AutoFade.LoadLevel ("ChangeAwardP", 0.5f, 0.2f, Color.clear);
						break;
				case NavgatorScreen.Scence.NHTTLarge:
						AutoFade.LoadLevel ("NoHuThanTaiLarge", 0.5f, 0.2f, Color.clear);
						break;
				case NavgatorScreen.Scence.XucXacL:
						AutoFade.LoadLevel ("TaiXiuLarge", 0.5f, 0.2f, Color.clear);
						break;
				case NavgatorScreen.Scence.DatCuoc:
						AutoFade.LoadLevel ("DatCuoc", 0.5f, 0.2f, Color.clear);
						break;
				case NavgatorScreen.Scence.GiaiDau:
						AutoFade.LoadLevel ("GiaiDau", 0.5f, 0.2f, Color.clear);
						break;
		}
	}

	/// <summary>
	/// Any gold or diamond detail entry already recorded is removed, so switching between the two
	/// detail panels does not stack them. The current screen is pushed only when the player comes
	/// from a panel other than 10 or 11. The first channel found in the price data becomes the
	/// selected card.
	/// </summary>
	public void ButtonBuyGold ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		if (NavgatorScreen.CheckHaveScreen (10)) {
				NavgatorScreen.BackScreen ();
		}
		if (NavgatorScreen.CheckHaveScreen (11)) {
				NavgatorScreen.BackScreen ();
		}
		if (currScreen != 10 && currScreen != 11) {
				NavgatorScreen.AddScreen (currScreen);
		}
		currScreen = 10;
		ChangePanelByState (ShopState.BuyGoldDetail);
		currCardUsed = InitGroupButtonCard (thongtinGayGData);
		SwitchDataGoldByCard (currCardUsed, thongtinGayGData);
	}

	/// <summary>
	/// Same navigation handling as ButtonBuyGold, but for the diamond panel and its price list.
	/// </summary>
	public void ButtonBuyDiamond ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		if (NavgatorScreen.CheckHaveScreen (10)) {
				NavgatorScreen.BackScreen ();
		}
		if (NavgatorScreen.CheckHaveScreen (11)) {
				NavgatorScreen.BackScreen ();
		}
		if (currScreen != 10 && currScreen != 11) {
				NavgatorScreen.AddScreen (currScreen);
		}
		currScreen = 11;
		ChangePanelByState (ShopState.BuyDiamondDetail);
		currCardUsed = InitGroupButtonCard (thongtinGayDData);
		SwitchDataDiamondByCard (currCardUsed, thongtinGayDData);
	}

	/// <summary>
	/// Pushes the current screen and shows the mini-game panel; InitCurrentTurn requests package
	/// data only while none is loaded.
	/// </summary>
	public void ButtonMiniGame ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		NavgatorScreen.AddScreen (currScreen);
		currScreen = 25;
		ChangePanelByState (ShopState.BuyMiniGame);
		InitCurrentTurn ();
	}

	/// <summary>
	/// During the tutorial this advances to step 3 before the panel opens.
	/// </summary>
	public void ButtonBuySkinny ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		if(PlayerPrefs.GetInt("TutorialStatus") == 0){
			FindObjectOfType<TutorialBida>().NextStepAndShow(3);
		}
		NavgatorScreen.AddScreen (currScreen);
		currScreen = 12;
		ChangePanelByState (ShopState.BuySkinny);
		InitItemBuySkinny ();
	}

	/// <summary>
	/// Every visit reloads the VIP list, because InitItemBuyVip has no cache check.
	/// </summary>
	public void ButtonBuyVip ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		NavgatorScreen.AddScreen (currScreen);
		currScreen = 27;
		ChangePanelByState (ShopState.BuyVip);
		InitItemBuyVip ();
	}

	/// <summary>
	/// The loading panel stays up until displayDialogDeals shows a deal.
	/// </summary>
	public void ButtonSale ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelLoading.StartLoading ();
		initDataDeals ();
	}
	public void ButtonGoldHistory ()
	{
		SoundManager.instance.PlayEfxClicked ();
		notiMessage.ShowNotification (DefineLanguage.NotifyWaitFunction [GlobalVariable.Instance.indexLanguage]);
	}

	/// <summary>
	/// Channel buttons: each one ignores a click on the channel already shown, and otherwise
	/// redraws the open detail panel for the new channel.
	/// </summary>
	public void ButtonGoldViettel ()
	{
		if (currCardUsed == CardType.VTT) {
			return;
		}
		currCardUsed = CardType.VTT;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonGoldVina ()
	{
		if (currCardUsed == CardType.VNP) {
			return;
		}
		currCardUsed = CardType.VNP;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonGoldMobile ()
	{
		if (currCardUsed == CardType.VMS) {
			return;
		}
		currCardUsed = CardType.VMS;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonGoldFPT()
	{
		if (currCardUsed == CardType.FPT) {
			return;
		}
		currCardUsed = CardType.FPT;
		SwitchDataGoldDiamondCard();
	}

	public void ButtonGoldSMS ()
	{
		if (currCardUsed == CardType.SMS) {
			return;
		}
		currCardUsed = CardType.SMS;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonGoldGoogleBilling ()
	{
		if (currCardUsed == CardType.GPY) {
			return;
		}
		currCardUsed = CardType.GPY;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonWPBilling ()
	{
		if (currCardUsed == CardType.WPN) {
			return;
		}
		currCardUsed = CardType.WPN;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonIOS ()
	{
		if (currCardUsed == CardType.IOS) {
			return;
		}
		currCardUsed = CardType.IOS;
		SwitchDataGoldDiamondCard ();
	}
	
	public void ButtonBIT ()
	{
		if (currCardUsed == CardType.BIT) {
			return;
		}
		currCardUsed = CardType.BIT;
		SwitchDataGoldDiamondCard ();
	}

	public void ButtonGiftCode ()
	{
		panelGiftCode.SetActive (true);
	}

	public void ButtonSentGiftCode ()
	{
		SendGiftCode (inputGiftCode.value);
	}

	public void ButtonCloseGiftCode ()
	{
		panelGiftCode.SetActive (false);
	}

	/// <summary>
	/// Redraws only the detail panel that is open; in any other state it just plays the click
	/// sound.
	/// </summary>
	void SwitchDataGoldDiamondCard ()
	{
		SoundManager.instance.PlayEfxClicked ();
		if (currState == ShopState.BuyGoldDetail) {
				SwitchDataGoldByCard (currCardUsed, thongtinGayGData);
		} else if (currState == ShopState.BuyDiamondDetail) {
				SwitchDataDiamondByCard (currCardUsed, thongtinGayDData);
		}
	}

	/// <summary>
	/// Every label in labelsGold shows the same formatted money value; ChangeDiamondTopBar does the
	/// same with jewel.
	/// </summary>
	void ChangeGoldTopBar ()
	{
		for (int i = 0; i < labelsGold.Length; i++) {
				labelsGold [i].text = CommonFunction.FormatMoney (ShareNetWork.player.money);
		}
	}

	void ChangeDiamondTopBar ()
	{
		for (int i = 0; i < labelsDiamond.Length; i++) {
				labelsDiamond [i].text = CommonFunction.FormatMoney (ShareNetWork.player.jewel);
		}
	}

	public void ShowHistoryCard ()
	{
		notiMessage.ShowNotification (DefineLanguage.NotifyWaitFunction [GlobalVariable.Instance.indexLanguage]);
	}

	public void ShowHistorySMS ()
	{
		print ("HSMS");
	}

	public void ShowHistoryIAPGoogle ()
	{
		print ("HIAPGoogle");
	}

	public void ShowHistoryIAPWindowPhone ()
	{
		print ("HIAPWP");
	}

	public void ShowHistoryIAPIOS ()
	{
		print ("HIAPIOS");
	}

	public void ShowHistoryTransferGold ()
	{
		print ("HTransferGold");
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount stays fixed during this loop and
	/// every child is reached.
	/// </summary>
	void ClearItemHistory ()
	{
		for (int i = 0; i < scrollViewHistory.transform.GetChild(0).childCount; i++) {
				Destroy (scrollViewHistory.transform.GetChild(0).GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// The history row must hold three UILabel children in the order date, transfer, content.
	/// </summary>
	void AddVariableToItemHistory (string dateTime, string transfer, string content, GameObject objItem)
	{
		objItem.transform.GetChild (0).gameObject.GetComponent<UILabel> ().text = dateTime;
		objItem.transform.GetChild (1).gameObject.GetComponent<UILabel> ().text = transfer;
		objItem.transform.GetChild (2).gameObject.GetComponent<UILabel> ().text = content;
	}

	/// <summary>
	/// Removes every dot before parsing, so "1.500.000" becomes 1500000. Any other non-digit
	/// character makes long.Parse throw.
	/// </summary>
	long ConvertStringToLong (string text)
	{
		return long.Parse (text.Replace (".", string.Empty));
	}

	/// <summary>
	/// The clicked row's name carries the sku after the first '-'; for example, a name "Item-sku1"
	/// gives "sku1". The card channels and BIT open the card dialog (BIT with its own title), and
	/// SMS opens the SMS dialog. IOS, GPY and WPN start a store purchase at once, with true marking
	/// it as gold.
	/// </summary>
	public void ReceiveMessageGold (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		notiMessage.countTimeDeActiveNoti = -1;
		currSkuGold = obj.name.Split ('-') [1];
		orderID = String.Empty + ShareNetWork.player.userid + new System.Random().Next();
		if (currCardUsed == CardType.FPT || currCardUsed == CardType.VNP || currCardUsed == CardType.VTT || currCardUsed == CardType.VMS || currCardUsed == CardType.BIT) {
				if(currCardUsed == CardType.BIT){
						titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogBITTitle[GlobalVariable.Instance.indexLanguage];
				}else{
						titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogTitle[GlobalVariable.Instance.indexLanguage];
				}
				panelDialogBuy.SetActive (true);
				panelDialogBuySMS.SetActive (false);
				isDialog = true;
		} else if (currCardUsed == CardType.SMS) {
				panelDialogBuy.SetActive (false);
				panelDialogBuySMS.SetActive (true);
				isDialog = true;
		} 
		if (currCardUsed == CardType.IOS) {
			panelLoading.StartLoading ();
			billingGPY.PurchaseItem(currSkuGold,true);
		} 
		if (currCardUsed == CardType.GPY) {
			panelLoading.StartLoading ();
			billingGPY.PurchaseItem(currSkuGold,true);
		}
		if(currCardUsed == CardType.WPN){
			panelLoading.StartLoading();
			billingGPY.PurchaseItem(currSkuGold,true);
		}
	}
	
	 /// <summary>
	 /// Waits half a second so the repopulated list exists before the scroll position is reset.
	 /// </summary>
	 IEnumerator DelayReloadGold ()
	{
		yield return new WaitForSeconds (0.5f);
		scrollViewBuyGold.GetComponent<UIScrollView>().ResetPosition ();
	}

	public void OnDragNotificationItemGold ()
	{
		print (scrollViewBuyGold.GetComponent<UIScrollView>());
	}

	/// <summary>
	/// Fills a price row by child index: 0 is the name, 1/0 the amount received, 2/0 the bonus with
	/// a percent sign added, 3/0 the amount after the bonus, and 4/1 the price.
	/// </summary>
	void AddVariableToItemBuyGoldAndDiamond (string name, string goldReceive, string promontion, string goldAfterPromontion, string price, GameObject buyGoldObj)
	{
		buyGoldObj.transform.GetChild (0).gameObject.GetComponent<UILabel> ().text = name;
		buyGoldObj.transform.GetChild (1).GetChild (0).gameObject.GetComponent<UILabel> ().text = goldReceive;
		buyGoldObj.transform.GetChild (2).GetChild (0).gameObject.GetComponent<UILabel> ().text = promontion + "%";
		buyGoldObj.transform.GetChild (3).GetChild (0).gameObject.GetComponent<UILabel> ().text = goldAfterPromontion;
		buyGoldObj.transform.GetChild (4).GetChild (1).gameObject.GetComponent<UILabel> ().text = price;
	}

	/// <summary>
	/// Mirror of ReceiveMessageGold for diamonds; the store purchase is flagged false.
	/// </summary>
	public void ReceiveMessageDiamond (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		notiMessage.countTimeDeActiveNoti = -1;
		currSkuDiamond = obj.name.Split ('-') [1];
		orderID = String.Empty + ShareNetWork.player.userid + new System.Random().Next();
		if (currCardUsed == CardType.FPT || currCardUsed == CardType.VNP || currCardUsed == CardType.VTT || currCardUsed == CardType.VMS || currCardUsed == CardType.BIT) {
				if(currCardUsed == CardType.BIT){
						titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogBITTitle[GlobalVariable.Instance.indexLanguage];
				}else{
						titleDialogCard.text = DefineLanguage.BuyGoldDiamondDialogTitle[GlobalVariable.Instance.indexLanguage];
				}
				panelDialogBuy.SetActive (true);
				panelDialogBuySMS.SetActive (false);
				isDialog = true;
		} else if (currCardUsed == CardType.SMS) {
				panelDialogBuy.SetActive (false);
				panelDialogBuySMS.SetActive (true);
				isDialog = true;
		} 
		if (currCardUsed == CardType.IOS) {
			panelLoading.StartLoading ();
			billingGPY.PurchaseItem(currSkuDiamond,false);
		} 
		if (currCardUsed == CardType.GPY) {
			panelLoading.StartLoading ();
			billingGPY.PurchaseItem(currSkuDiamond,false);
		}
		if(currCardUsed == CardType.WPN){
			panelLoading.StartLoading();
			billingGPY.PurchaseItem(currSkuDiamond,false);
		}
	}

	 IEnumerator DelayReloadDiamond ()
	{
		yield return new WaitForSeconds (0.5f);
		scrollViewBuyDiamond.GetComponent<UIScrollView>().ResetPosition ();
	}

	public void SendSMS ()
	{ 
		SoundManager.instance.PlayEfxClicked ();
		// The SMS number must pass ValidInput.ValidDigit before anything else happens.
		if (!ValidInput.ValidDigit (inputSMSNumber.value)) {
				notiMessage.ShowNotification (
						string.Format (
								DefineLanguage.NotifyDigitInputOnly [GlobalVariable.Instance.indexLanguage], 
								DefineLanguage.BuyGoldDiamondDialogNumberCard [GlobalVariable.Instance.indexLanguage]
						).ToLower ()
				);
				return;
		}
		if (currCardUsed == CardType.SMS) {
				if (currState == ShopState.BuyDiamondDetail) {
						print ("Send Diamond SMS");
				}
				if (currState == ShopState.BuyGoldDetail) {
						print ("Send Gold SMS");
				}
		}
	}

	/// <summary>
	/// Checks the card number and then the serial, stopping at the first one that fails. The
	/// request uses the sku saved by the last ReceiveMessageGold or ReceiveMessageDiamond and the
	/// panel recorded in currState. Update closes the loading panel once donebuynapthecao or an
	/// exception callback sets its flag.
	/// </summary>
	public void SendCard ()
	{
		SoundManager.instance.PlayEfxClicked ();
		if (!ValidInput.ValidCard (inputCardNumber.value)) {
				notiMessage.ShowNotification (
						string.Format (
								DefineLanguage.NotifyDigitInputOnly [GlobalVariable.Instance.indexLanguage], 
								DefineLanguage.BuyGoldDiamondDialogNumberCard [GlobalVariable.Instance.indexLanguage]
						).ToLower ()
				);
				return;
		}
		if (!ValidInput.ValidCard (inputSeriNumber.value)) {
				notiMessage.ShowNotification (
						string.Format (
								DefineLanguage.NotifyDigitInputOnly [GlobalVariable.Instance.indexLanguage], 
								DefineLanguage.BuyGoldDiamondDialogSeriNumber [GlobalVariable.Instance.indexLanguage]
						).ToLower ()
				);
				return;
		}
		if (currState == ShopState.BuyDiamondDetail) {
			panelLoading.StartLoading ();
			ShareNetWork.centersenddata.callnapthecaomuakimcuong(this, currSkuDiamond, inputSeriNumber.value, inputCardNumber.value);
		} else if (currState == ShopState.BuyGoldDetail) {
			panelLoading.StartLoading ();
			ShareNetWork.centersenddata.callnapthecaomuagold(this, currSkuGold, inputSeriNumber.value, inputCardNumber.value);
		}
	}
	
	/// <summary>
	/// Clears both card inputs and releases isDialog so back navigation works again.
	/// </summary>
	public void CancelBuyCard ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelDialogBuy.SetActive (false);
		notiMessage.countTimeDeActiveNoti = -1;
		isDialog = false;
		inputCardNumber.value = String.Empty;
		inputSeriNumber.value = String.Empty;
	}

	public void CancelBuySMS ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelDialogBuySMS.SetActive (false);
		notiMessage.countTimeDeActiveNoti = -1;
		isDialog = false;
		inputSMSNumber.value = String.Empty;
	}

	/// <summary>
	/// Button names are split on '-', with the currency at index 1 and the item id at index 2;
	/// "Buy-gold-12" would mean item 12 priced in gold. The row number and price come from
	/// InfiniteItemBehavior two levels up. When funds are short, TutorialStatus 1 also opens the
	/// top-up panel, status 0 shows a tutorial hint in the gold case, and other statuses only show
	/// a notice.
	/// </summary>
	public void ReceiveMessageBuySpinny (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		string[] temp = obj.name.Split ('-');
		idBoughtSkinny = int.Parse (temp [2]);
		objSkinnySelected = obj;
		indexKeepBuy = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().itemNumber;
		int totalPrice = obj.transform.parent.parent.GetComponent<InfiniteItemBehavior>().totalPrice;
		if (temp [1].Equals ("gold")) {
				if (ShareNetWork.player.money < totalPrice) {
						if(PlayerPrefs.GetInt("TutorialStatus") == 0){
							notiMessage.ShowNotification (DefineLanguage.NotifyClickTutorial[GlobalVariable.Instance.indexLanguage]);
						}else{
							if(PlayerPrefs.GetInt("TutorialStatus") == 1){
								ButtonBuyGold();
							}
							notiMessage.ShowNotification (DefineLanguage.NotifyNotEnoughGold [GlobalVariable.Instance.indexLanguage]);
						}
						
				} else {
						isSkinnyGold = true;
						ShowDialogBuySkinny ();
				}
		} else {
				if (ShareNetWork.player.jewel < totalPrice) {
						if(PlayerPrefs.GetInt("TutorialStatus") == 1){
							ButtonBuyDiamond();
						}
						notiMessage.ShowNotification (DefineLanguage.NotifyNotEnoughDiamond [GlobalVariable.Instance.indexLanguage]);
				} else {
						isSkinnyGold = false;
						ShowDialogBuySkinny ();
				}
		}
	}

	/// <summary>
	/// Reads the item name from label child 0 of the row and formats it into the LabelWarningCancel
	/// text of the confirm dialog.
	/// </summary>
	void ShowDialogBuySkinny ()
	{
		print("vao cai thu 1 dcm");
		string nameSkinny = objSkinnySelected.transform.parent.parent.GetChild (0).GetComponent<UILabel> ().text;
		print("vao cai thu 2 dcm");
		panelDialogBuyDiamon.transform.GetChild (0).Find ("LabelWarningCancel").GetComponent<UILabel> ().text = string.Format (DefineLanguage.ShopBuySkinnyTitle[GlobalVariable.Instance.indexLanguage], nameSkinny);
		print("vao cai thu 3 dcm");
		isDialog = true;
		panelDialogBuyDiamon.SetActive (true);
	}

	/// <summary>
	/// Sends only idBoughtSkinny. The result comes back through donemuagay or exceptionmuagay and
	/// is handled in Update.
	/// </summary>
	public void BuySkinny ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelLoading.StartLoading ();
		int pricePerOne = objSkinnySelected.transform.parent.parent.GetComponent<InfiniteItemBehavior>().totalPrice;
		ShareNetWork.centersenddata.callmuagay (this, idBoughtSkinny);

	}
	
	/// <summary>
	/// Returns every pending-purchase field to its idle value: -1 for the ids, null for the
	/// selected row, and gold for the currency.
	/// </summary>
	public void CancelDialogBuySkinny ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelDialogBuyDiamon.transform.GetChild (0).Find ("LabelWarningCancel").GetComponent<UILabel>().text = String.Empty;
		isSkinnyGold = true;
		idBoughtSkinny = -1;
		indexKeepBuy = -1;
		objSkinnySelected = null;
		panelDialogBuyDiamon.SetActive (false);
		isDialog = false;
	}

	/// <summary>
	/// Keeps the row two parents up so Update can swap its buttons when donesudunggay arrives; the
	/// id sent is name part 2.
	/// </summary>
	public void ReceiveMessageReadySpinny (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		panelLoading.StartLoading ();
		string[] temp = obj.name.Split ('-');
		int idStickUsed = int.Parse (temp [2]);
		objectUsedSkinnyClicked = obj.transform.parent.parent.gameObject;
		ShareNetWork.centersenddata.callsudunggay (this, idStickUsed);
	}

	public void ReceiveMessageUsedSpinny (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		string[] temp = obj.name.Split ('-');
		print ("Used Spinny " + temp [1]);
	}

	public void ReceiveMessageLockSpinny (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		notiMessage.ShowNotification (DefineLanguage.BuySkinnyBlock [GlobalVariable.Instance.indexLanguage]);
	}
	
	/// <summary>
	/// Row controls sit under child 4: index 0 is hidden once the item is bought, index 1 shows
	/// while it is owned but not equipped, and index 2 shows while it is equipped. itemType
	/// follows, with 1 for owned and 2 for equipped. The first equipped row is demoted, then the
	/// row at indexKeepBuy is marked equipped, so indexKeepBuy must be a valid child index.
	/// </summary>
	public void BuySkinnySuccess ()
	{
		for (int i = 0; i < scrollViewBuySpinny.transform.GetChild (0).childCount; i++) {
				if (scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetComponent<InfiniteItemBehavior>().itemType == 2) {
						scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetChild (4).GetChild (1).gameObject.SetActive (true);
						scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetChild (4).GetChild (2).gameObject.SetActive (false);
						scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetComponent<InfiniteItemBehavior>().itemType = 1;
						break;
				}
		}		
		scrollViewBuySpinny.transform.GetChild (0).GetChild (indexKeepBuy).GetChild (4).GetChild (0).gameObject.SetActive (false);
		scrollViewBuySpinny.transform.GetChild (0).GetChild (indexKeepBuy).GetChild (4).GetChild (2).gameObject.SetActive (true);
		scrollViewBuySpinny.transform.GetChild (0).GetChild (indexKeepBuy).GetComponent<InfiniteItemBehavior>().itemType = 2;
	}

	/// <summary>
	/// Requests data only while skinnyData is empty. Both callbacks may run: the first fills
	/// skinnyData, and the second rebinds the view.
	/// </summary>
	public void InitItemBuySkinny ()
	{
		if ((skinnyData != null) && (skinnyData.Count > 0)) {
				return;
		}
		panelLoading.StartLoading ();
		poolAPI.ExecuteSkinny (OnDoneLoadDataCacheSkinny, OnDoneLoadDataSkinnySV);
	}

	public void InitItemBuyVip ()
	{
		LoadGoiVip ();
	}

	/// <summary>
	/// Appends each array element to skinnyData. This depends on the list being empty, which
	/// InitItemBuySkinny ensures.
	/// </summary>
	void OnDoneLoadDataCacheSkinny (ArrayList result)
	{
		print ("Skinny Cache Data");
		JSONNode jsonData = result [0] as JSONNode;
		for (int i = 0; i < jsonData.Count; i++) {
			skinnyData.Add (jsonData [i]);
		}
		RefreshSkinnyData ();
	}

	/// <summary>
	/// Builds a fresh sorted and grouped list and rebinds the view with it; skinnyData itself is
	/// left unchanged.
	/// </summary>
	void OnDoneLoadDataSkinnySV (ArrayList result)
	{
		print ("Skinny Recall Data");
		InfiniteListPopulator infiniListPopulator = scrollViewBuySpinny.GetComponent<InfiniteListPopulator> ();
		infiniListPopulator.ReBindData (ConvertSkinnyFromJSon (result));
	}

	/// <summary>
	/// Element 0 of the result is a JSONNode array. Its items are flattened, sorted by level and
	/// grouped in the same way as skinnyData.
	/// </summary>
	ArrayList ConvertSkinnyFromJSon (ArrayList listData)
	{
		ArrayList listStick = new ArrayList ();
		JSONNode jsonData = listData [0] as JSONNode;
		for (int i = 0; i < jsonData.Count; i++) {
			listStick.Add (jsonData [i]);
		}
		SortDataSkinny (listStick);
		RefineDataSkinny (listStick);
		return listStick;
	}

	void getListItemEnable ()
	{
		
	}

	/// <summary>
	/// Reloads the owned and equipped ids first, because RefineDataSkinny groups by them. It then
	/// sorts and groups skinnyData in place and hands that same list to the populator.
	/// </summary>
	void RefreshSkinnyData ()
	{
		LoadStoreSkinny ();
		InfiniteListPopulator infiniListPopulator = scrollViewBuySpinny.GetComponent<InfiniteListPopulator> ();
		infiniListPopulator.onDoneLoadData = OnDoneLoadDataSkinny;
		SortDataSkinny (skinnyData);
		RefineDataSkinny (skinnyData);
		infiniListPopulator.listItemsScrollView = skinnyData;
		infiniListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.Skinny;
		infiniListPopulator.StartDemo ();
	}

	/// <summary>
	/// liststick holds entries separated by ':', each of the form "id&amp;state&amp;time", where
	/// state "0" means owned and "1" means equipped. The time is multiplied by 10,000, turning
	/// milliseconds into ticks, and TimeFromLogin is subtracted. For example, "5&amp;0&amp;60000"
	/// gives 600,000,000 ticks; if 100,000,000 are subtracted, 500,000,000 remain (50 s) and item 5
	/// gets a timer. Entries with id 1, or with no time left, get no timer. Owned ids are added
	/// without duplicates and are never removed here.
	/// </summary>
	void LoadStoreSkinny ()
	{
		
		string[] savedStick = ShareNetWork.player.liststick.Split (':');
		timeLeftSkinny.Clear ();
		keyTimeLeft.Clear ();
		for (int i = 0; i < savedStick.Length; i++) {
				if (savedStick [i] == null || savedStick [i] == string.Empty) {
						continue;
				}
				if (savedStick [i].Split ('&').Length > 0 && savedStick [i].Split ('&') [1] == "0") {
						int ownedId = int.Parse (savedStick [i].Split ('&') [0]);
						if (!currStore.Contains (ownedId)) currStore.Add (ownedId);
				} 
				if (savedStick [i].Split ('&').Length > 0 && savedStick [i].Split ('&') [1] == "1") {
						currSpinnyUsed = int.Parse (savedStick [i].Split ('&') [0]);
				}
				long timeSave = long.Parse (savedStick [i].Split ('&') [2]);
				TimeSpan tempSpan = new TimeSpan (timeSave * 10000);
				tempSpan = new TimeSpan (tempSpan.Ticks - CommonFunction.TimeFromLogin ());
				timeSave = tempSpan.Ticks;
				if (timeSave > 0 && savedStick [i].Split ('&') [0] != "1") {
						timeLeftSkinny.Add (int.Parse (savedStick [i].Split ('&') [0]), timeSave);
						keyTimeLeft.Add (int.Parse (savedStick [i].Split ('&') [0]));
				}
		}
		// Cancelling first keeps a single one-second timer running, even though this method runs
		// on every list refresh.
		CancelInvoke ("CalculateTimeLeftSkinny");
		InvokeRepeating ("CalculateTimeLeftSkinny", 0.0f, 1.0f);
	}

	/// <summary>
	/// Runs every second and takes 10,000,000 ticks (one second) off each timed item. When an item
	/// reaches zero or less it is dropped from currStore and from the timers, and RefreshSkinnyData
	/// runs. Through LoadStoreSkinny, that rebuilds timeLeftSkinny and keyTimeLeft from liststick
	/// and restarts this timer.
	/// </summary>
	void CalculateTimeLeftSkinny ()
	{ 
		for (int i = 0; i < keyTimeLeft.Count; i++) {
				if (timeLeftSkinny [keyTimeLeft [i]] > 0) {
						timeLeftSkinny [keyTimeLeft [i]] -= 10000000;
				} else {
						currStore.Remove (keyTimeLeft [i]);
						timeLeftSkinny.Remove (keyTimeLeft [i]);
						keyTimeLeft.Remove (keyTimeLeft [i]);
						RefreshSkinnyData ();
				}
		}
	}

	/// <summary>
	/// Reorders the list in place into groups: owned or equipped, then hot, then on sale (onsale
	/// not 100), then VIP, then the rest. Each item lands in the first group it fits and keeps its
	/// level order within that group. During the tutorial, the cheapest item with a jewel price
	/// above zero, searched from index 1, is taken out first and placed at the very front; jewel
	/// prices 50, 30 and 0 at indexes 1 to 3 pick index 2. Index 1 is read in every case, so the
	/// list needs at least two items.
	/// </summary>
	void RefineDataSkinny (ArrayList dataSkinny)
	{ 
		ArrayList arrUsed = new ArrayList ();
		ArrayList arrHot = new ArrayList ();
		ArrayList arrVip = new ArrayList ();
		ArrayList arrRest = new ArrayList ();
		ArrayList arrSale = new ArrayList ();
		int tutorialStatus = PlayerPrefs.GetInt ("TutorialStatus");
		JSONNode cost = dataSkinny[1] as JSONNode;
		if (tutorialStatus == 0) {
				int costIndex=1;
				for(int i=1;i<dataSkinny.Count;i++){
					JSONNode nextCost  = dataSkinny[i] as JSONNode;
					if(nextCost["jewel"].AsDouble<cost["jewel"].AsDouble && nextCost["jewel"].AsDouble>0){
							cost=nextCost;
							costIndex=i;
					}
				}
			dataSkinny.RemoveAt(costIndex);
			
		}
		for (int i = 0; i < dataSkinny.Count; i++) {
				JSONNode node = dataSkinny [i] as JSONNode;
				if (currStore.Contains (node ["id"].AsInt) || currSpinnyUsed == node ["id"].AsInt) {
						arrUsed.Add (dataSkinny [i]);
				} else if (node ["vip"].AsInt != 0) {
						arrVip.Add (node);
				} else if (node ["hot"].AsInt == 1) {
						arrHot.Add (node);
				} else if(node ["onsale"].AsInt != 100){
						arrSale.Add(node);
				}else {
						arrRest.Add (node);
				}
		}
		// Each group is inserted at index 0 from its last element backwards. That leaves the
		// groups in the reverse order of these loops, so the owned group ends up first.
		dataSkinny.Clear ();
		for (int i = arrRest.Count - 1; i >= 0; i--) {
				dataSkinny.Insert (0, arrRest [i]);
		}
		for (int i = arrVip.Count - 1; i >= 0; i--) {
				dataSkinny.Insert (0, arrVip [i]);
		}
		for (int i = arrSale.Count - 1; i >= 0; i--) {
			dataSkinny.Insert (0, arrSale [i]);
		}
		for (int i = arrHot.Count - 1; i >= 0; i--) {
				dataSkinny.Insert (0, arrHot [i]);
		}
		for (int i = arrUsed.Count - 1; i >= 0; i--) {
				dataSkinny.Insert (0, arrUsed [i]);
		}
		if (tutorialStatus == 0) {
				dataSkinny.Insert (0, cost);
		}
	}

	/// <summary>
	/// Exchange sort by ascending level. Position i is swapped with any later item of lower level,
	/// so after pass i the lowest remaining level sits at i. Items with equal levels may not keep
	/// their original order.
	/// </summary>
	void SortDataSkinny (ArrayList dataSkinny)
	{ 
		System.Object swap;
		for (int i = 0; i < dataSkinny.Count - 1; i++) {
				for (int j = i + 1; j < dataSkinny.Count; j++) {
						JSONNode node1 = dataSkinny [i] as JSONNode;
						JSONNode node2 = dataSkinny [j] as JSONNode;
						if (node2 ["level"].AsInt < node1 ["level"].AsInt) {
								swap = dataSkinny [j];
								dataSkinny [j] = dataSkinny [i];
								dataSkinny [i] = swap;
						}
				}
		}
	}

	/// <summary>
	/// Resets the scroll now and again after half a second through ResetPosSkinny, and closes the
	/// loading panel that InitItemBuySkinny started.
	/// </summary>
	void OnDoneLoadDataSkinny ()
	{
		scrollViewBuySpinny.GetComponent<UIScrollView>().ResetPosition ();
		panelLoading.StopLoad ();
		Invoke("ResetPosSkinny",0.5f);
	}
	void ResetPosSkinny(){
		scrollViewBuySpinny.GetComponent<UIScrollView>().ResetPosition ();
	}

	/// <summary>
	/// Returns 2 for equipped, 1 for owned and 0 for neither; equipped wins when both hold.
	/// </summary>
	int GetButtonStatusSkinny (int index)
	{ 
		if (index == currSpinnyUsed) {
				return 2;
		}
		if (currStore.Contains (index)) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Swaps the equipped item. With 4 equipped and currStore {7}, using 7 leaves currStore {4} and
	/// equips 7.
	/// </summary>
	void ChangeSkinnyUsed (int id)
	{
		currStore.Remove (id);
		currStore.Add (currSpinnyUsed);
		currSpinnyUsed = id;
	}

	/// <summary>
	/// Demotes the first row marked as equipped, then marks the given row as equipped; during the
	/// tutorial, its index-0 control is hidden too.
	/// </summary>
	void ChangeButtonUsedSkinny (GameObject currSkinnyUsed)
	{
		for (int i = 0; i < scrollViewBuySpinny.transform.GetChild (0).childCount; i++) {
			if (scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetComponent<InfiniteItemBehavior>().itemType == 2) {
				scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetChild (4).GetChild (1).gameObject.SetActive (true);
				scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetChild (4).GetChild (2).gameObject.SetActive (false);
				scrollViewBuySpinny.transform.GetChild (0).GetChild (i).GetComponent<InfiniteItemBehavior>().itemType = 1;
				break;
			}
		}
		if(PlayerPrefs.GetInt("TutorialStatus") == 0){
			currSkinnyUsed.transform.GetChild (4).GetChild (0).gameObject.SetActive (false);
		}
		currSkinnyUsed.transform.GetChild (4).GetChild (1).gameObject.SetActive (false);
		currSkinnyUsed.transform.GetChild (4).GetChild (2).gameObject.SetActive (true);
		currSkinnyUsed.GetComponent<InfiniteItemBehavior>().itemType = 2;
	}

	/// <summary>
	/// newIndex is one-based, so 1 refers to the first row.
	/// </summary>
	void ChangeButtonBuySkinny (int newIndex)
	{
		scrollViewBuySpinny.transform.GetChild (0).GetChild (newIndex - 1).GetChild (4).GetChild (0).gameObject.SetActive (false);
		scrollViewBuySpinny.transform.GetChild (0).GetChild (newIndex - 1).GetChild (4).GetChild (2).gameObject.SetActive (true);
	}

	void InitThongtinGayGData (int channelId, int type)
	{
		// Requests the gold price list only while it is empty.
		if (thongtinGayGData.Count == 0) {
				poolAPI.ExecuteThongtinGayG (OnDoneLoadDataThongtinGayG, OnDoneLoadReCallDataThongtinGayG);
		} 
	}

	void InitThongtinGayDData (int channelId, int type)
	{
		if (thongtinGayDData.Count == 0) {
				poolAPI.ExecuteThongtinGayD (OnDoneLoadDataThongtinGayD, OnDoneLoadReCallDataThongtinGayD);
		} 
	}

	void OnDoneLoadDataThongtinGayG (ArrayList result)
	{
		
	}

	/// <summary>
	/// The first PoolAPI callback is ignored for price lists. Here the list is stored only on its
	/// first arrival and its GPY skus are registered. It then sets the flag Update waits for and,
	/// if the gold panel is open, redraws it with the first listed channel.
	/// </summary>
	void OnDoneLoadReCallDataThongtinGayG (ArrayList result)
	{
		if(thongtinGayGData.Count==0){
			thongtinGayGData = result;
			GetItemBilling(result);
		}
			
		countDoneLoadThongtinGay++;
		isloadedTTGayG = true;
		if (currState == ShopState.BuyGoldDetail && thongtinGayGData.Count > 0) {
			currCardUsed = InitGroupButtonCard (thongtinGayGData);
			SwitchDataGoldByCard (currCardUsed, thongtinGayGData);
		}
	}

	void OnDoneLoadDataThongtinGayD (ArrayList result)
	{
	}

	/// <summary>
	/// Diamond counterpart of OnDoneLoadReCallDataThongtinGayG.
	/// </summary>
	void OnDoneLoadReCallDataThongtinGayD (ArrayList result)
	{
		if(thongtinGayDData.Count==0){
			thongtinGayDData = result;
			GetItemBilling(result);
		}
			
		countDoneLoadThongtinGay++;
		isloadedTTGayD = true;
		if (currState == ShopState.BuyDiamondDetail && thongtinGayDData.Count > 0) {
			currCardUsed = InitGroupButtonCard (thongtinGayDData);
			SwitchDataDiamondByCard (currCardUsed, thongtinGayDData);
		}
	}
	
	/// <summary>
	/// Maps each GPY entry's sku to its price text. Dictionary.Add throws on a key already present,
	/// so a sku must not repeat across the two lists.
	/// </summary>
	void GetItemBilling (ArrayList result)
	{
		foreach (JSONNode node in result) {
			if (node ["kenh"].Value.Equals ("GPY")) {
				skus.Add (node ["sku"].Value, node ["gia"].Value);
			}
		}
	}

	/// <summary>
	/// For each entry, its channel is kept when it equals a CardType name. The first match becomes
	/// the returned channel, and VTT is returned when nothing matches. The kept names, repeats
	/// included, decide which card buttons remain.
	/// </summary>
	CardType InitGroupButtonCard (ArrayList result)
	{
		ArrayList groupCard = new ArrayList ();
		Array values = Enum.GetValues (typeof(CardType));
		bool isFirst = true;
		CardType type = CardType.VTT;
		foreach (JSONNode node in result) {
			foreach (object item in values) {
				if (node ["kenh"].Value.Equals (item.ToString ())) {
					if(isFirst){
						isFirst=false;
						type = (CardType)item;
					}
					groupCard.Add (item.ToString ());
					break;
				}
			}
		}
		ShowHideButtonCard (groupCard);
		return type;
	}

	/// <summary>
	/// Button indexes 0 to 8 follow the order VTT, VMS, VNP, FPT, SMS, GPY, WPN, IOS, BIT, which
	/// differs from the CardType value order. Buttons whose channel is not listed are destroyed
	/// rather than hidden, so they stay gone for the rest of the scene.
	/// </summary>
	void ShowHideButtonCard (ArrayList result)
	{
		List<int> index = new List<int> ();
		foreach (string item in result) {
				switch (item) {
						case "VTT":
								index.Add (0);
								break;
						case "VMS":
								index.Add (1);
								break;
						case "VNP":
								index.Add (2);
								break;
						case "FPT":
								index.Add (3);
								break;
						case "SMS":
								index.Add (4);
								break;
						case "GPY":
								index.Add (5);
								break;
						case "WPN":
								index.Add (6);
								break;
						case "IOS":
								index.Add (7);
								break;
						case "BIT":
								index.Add (8);
								break;
				}
		}
		if (currState == ShopState.BuyGoldDetail) {
			for(int i=0;i<buttonBuyGoldCard.Length;i++){
				if(!index.Contains(i)){
					Destroy(buttonBuyGoldCard[i]);
				}
			}
		} else if (currState == ShopState.BuyDiamondDetail) {
			for(int i=0;i<buttonBuyDiamondCard.Length;i++){
				if(!index.Contains(i)){
					Destroy(buttonBuyDiamondCard[i]);
				}
			}
		}
		StartCoroutine(DelaySortListButtonGoldDiamond());
	}

	/// <summary>
	/// Destroy completes only after the current frame, so waiting 0.2 s lets Reposition lay out
	/// just the remaining buttons; all remaining children are also switched on first.
	/// </summary>
	IEnumerator DelaySortListButtonGoldDiamond ()
	{
		yield return new WaitForSeconds (0.2f);
		if (currState == ShopState.BuyGoldDetail) {
			for(int i=0;i<tableGoldCard.transform.childCount;i++){
				tableGoldCard.transform.GetChild(i).gameObject.SetActive(true);
			}
			tableGoldCard.Reposition();
		} else if (currState == ShopState.BuyDiamondDetail) {
			for(int i=0;i<tableDiamondCard.transform.childCount;i++){
				tableDiamondCard.transform.GetChild(i).gameObject.SetActive(true);
			}
			tableDiamondCard.Reposition();
		}
	}

	/// <summary>
	/// Filters the price list to one channel, rebinds the gold view, highlights that channel's
	/// button and resets the scroll after half a second. The diamond version uses the same GoldNew
	/// row type.
	/// </summary>
	void SwitchDataGoldByCard (CardType cardType, ArrayList goldData)
	{
		InfiniteListPopulator infiniListPopulator = scrollViewBuyGold.GetComponent<InfiniteListPopulator> ();
		infiniListPopulator.listItemsScrollView = SplitThongtinGay (cardType, goldData);
		infiniListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.GoldNew;
		infiniListPopulator.onDoneLoadData = OnDoneLoadDataGoldAndDiamond;
		infiniListPopulator.StartDemo ();
		
		SwitchColorButtonGoldDiamond (tableGoldCard.transform);
		StartCoroutine (DelayReloadGold ());
	}

	void SwitchDataDiamondByCard (CardType cardType, ArrayList diamondData)
	{
		InfiniteListPopulator infiniListPopulator = scrollViewBuyDiamond.GetComponent<InfiniteListPopulator> ();
		infiniListPopulator.listItemsScrollView = SplitThongtinGay (cardType, diamondData);
		infiniListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.GoldNew;
		infiniListPopulator.onDoneLoadData = OnDoneLoadDataGoldAndDiamond;
		infiniListPopulator.StartDemo ();
		SwitchColorButtonGoldDiamond (tableDiamondCard.transform);
		StartCoroutine (DelayReloadDiamond ());
	}

	/// <summary>
	/// Keeps the entries whose "kenh" equals the channel's enum name; when none match, the view is
	/// left empty.
	/// </summary>
	ArrayList SplitThongtinGay (CardType cardType, ArrayList result)
	{
		ArrayList outData = new ArrayList ();
		foreach (JSONNode node in result) {
				if (node ["kenh"].Value.Equals (cardType.ToString ())) {
						outData.Add (node);	
				}
		}
		return outData;
	}

	void OnDoneLoadDataGoldAndDiamond ()
	{
	}



	/// <summary>
	/// The counter always restarts from the player's numspin. Package data is requested only while
	/// turnResult is empty.
	/// </summary>
	public void InitCurrentTurn ()
	{ 
		totalTurn1.Clear (ShareNetWork.player.numspin);
		totalTurn1.StartCouter (ShareNetWork.player.numspin);
		if ((turnResult != null) && (turnResult.Count > 0)) {
				return;
		}
		panelLoading.StartLoading ();
		poolAPI.ExecuteBuyMiniGame (DoneLoadDataTurn, DoneLoadDataTurnCallBack);
	}

	void DoneLoadDataTurn (ArrayList result)
	{
		BindDataMiniGame (result);
		panelLoading.StopLoad ();
		
	}

	/// <summary>
	/// Package order in the array: 0 is group 1, 1 is group 2, 2 is group 1 hot, and 3 is group 2
	/// hot. BuyMiniGame uses the same indexes.
	/// </summary>
	void BindDataMiniGame (ArrayList result)
	{
		turnResult = result;
		JSONNode node = result [0] as JSONNode;
		labelGroup1.text = node [0] ["jewel"].Value;
		labelGroupHot1.text = node [2] ["jewel"].Value;
		labelGroup2.text = node [1] ["jewel"].Value;
		labelGroupHot2.text = node [3] ["jewel"].Value;
		labelBuyDiamond1.text = string.Format (DefineLanguage.MiniGameBuyDiamond1 [GlobalVariable.Instance.indexLanguage], node [0] ["amount"].AsInt);
		labelBuyDiamondHot1.text = string.Format (DefineLanguage.MiniGameBuyDiamond1 [GlobalVariable.Instance.indexLanguage], node [2] ["amount"].AsInt);
		labelBuyDiamond2.text = string.Format (DefineLanguage.MiniGameBuyDiamond1 [GlobalVariable.Instance.indexLanguage], node [1] ["amount"].AsInt);
		labelBuyDiamondHot2.text = string.Format (DefineLanguage.MiniGameBuyDiamond1 [GlobalVariable.Instance.indexLanguage], node [3] ["amount"].AsInt);
	}

	void DoneLoadDataTurnCallBack (ArrayList result)
	{
		BindDataMiniGame(result);
	}

	public void ButtonBuyMiniGame1 ()
	{
		BuyMiniGame (1, false);
	}

	public void ButtonBuyMiniGameHot1 ()
	{
		BuyMiniGame (1, true);
	}

	public void ButtonBuyMiniGame2 ()
	{
		BuyMiniGame (2, false);
	}

	public void ButtonBuyMiniGameHot2 ()
	{
		BuyMiniGame (2, true);
	}

	/// <summary>
	/// Requires turnResult to be loaded. The jewel balance must be strictly greater than the
	/// package price: with a price of 100, a balance of 100 sends the player to the diamond panel
	/// instead. On a purchase, the package id is kept in cacheTypeSpin for Update.
	/// </summary>
	void BuyMiniGame (int group, bool isHot)
	{
		if ((turnResult == null) || (turnResult.Count == 0)) {
				notiMessage.ShowNotification (DefineLanguage.NotifyCantLoadData [GlobalVariable.Instance.indexLanguage]);
				return;
		}
		JSONNode node = turnResult [0] as JSONNode;
		if (group == 1) {
				if (!isHot) {
						if (ShareNetWork.player.jewel > node [0] ["jewel"].AsInt) {
								SoundManager.instance.PlayEfxClicked ();
								panelLoading.StartLoading ();
								cacheTypeSpin = node [0] ["id"].Value;
								ShareNetWork.centersenddata.callmualuotquay (this, cacheTypeSpin);
						} else {
								SoundManager.instance.PlayEfxChangeScene ();
								ButtonBuyDiamond ();
								notiMessage.ShowNotification (DefineLanguage.DialogBuyTurnContent [GlobalVariable.Instance.indexLanguage]);
						}
				} else {
						if (ShareNetWork.player.jewel > node [2] ["jewel"].AsInt) {
								SoundManager.instance.PlayEfxClicked ();
								panelLoading.StartLoading ();
								cacheTypeSpin = node [2] ["id"].Value;
								ShareNetWork.centersenddata.callmualuotquay (this, cacheTypeSpin);
						} else {
								SoundManager.instance.PlayEfxChangeScene ();
								ButtonBuyDiamond ();
								notiMessage.ShowNotification (DefineLanguage.DialogBuyTurnContent [GlobalVariable.Instance.indexLanguage]);
						}
				}
		} else {
				if (!isHot) {
						if (ShareNetWork.player.jewel > node [1] ["jewel"].AsInt) {
								SoundManager.instance.PlayEfxClicked ();
								panelLoading.StartLoading ();
								cacheTypeSpin = node [1] ["id"].Value;
								ShareNetWork.centersenddata.callmualuotquay (this, cacheTypeSpin);
						} else {
								SoundManager.instance.PlayEfxChangeScene ();
								ButtonBuyDiamond ();
								notiMessage.ShowNotification (DefineLanguage.DialogBuyTurnContent [GlobalVariable.Instance.indexLanguage]);
						}
				} else {
						if (ShareNetWork.player.jewel > node [3] ["jewel"].AsInt) {
								SoundManager.instance.PlayEfxClicked ();
								panelLoading.StartLoading ();
								cacheTypeSpin = node [3] ["id"].Value;
								ShareNetWork.centersenddata.callmualuotquay (this, cacheTypeSpin);
						} else {
								SoundManager.instance.PlayEfxChangeScene ();
								ButtonBuyDiamond ();
								notiMessage.ShowNotification (DefineLanguage.DialogBuyTurnContent [GlobalVariable.Instance.indexLanguage]);
						}
				}
		}
	}
	
	public void CancelBuyMoreTurn ()
	{
		panelDialogBuyDiamon.SetActive (false);
	}
	public void donerewardcue (int cue)
	{
	
	}
	
	public void AcceptBuyMoreTurn ()
	{ 
		panelDialogBuyDiamon.SetActive (false);
	}

	/// <summary>
	/// A valid code is sent to the server, which answers through donenapgiftcode; an invalid one
	/// clears the input after the notice.
	/// </summary>
	void SendGiftCode (string val)
	{
		if (ValidInput.ValidGiftCode (val)) {
				ShareNetWork.centersenddata.callnapgiftcode (this, val);
		} else {
				notiMessage.ShowNotification ("Gift Code chỉ gồm chữ và số, độ dài > 5 và < 20");
				inputGiftCode.value = string.Empty;
		}
	}
	
	/// <summary>
	/// Every state change also closes the loading panel, so callers that load data start it again
	/// afterwards. The Shop case switches off shopsG[0] and shopsD[0] and leaves the two detail
	/// panel fields as they were.
	/// </summary>
	void ChangePanelByState (ShopState state)
	{
		currState = state;
		panelLoading.StopLoad ();
		switch (currState) {
				case ShopState.Shop:
						panelShop.SetActive (true);
						shopsG[0].SetActive(false);
						shopsD[0].SetActive(false);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.BuyDiamondDetail:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (true);
						panelBuyGoldDetail.SetActive (false);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.BuyGoldDetail:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyGoldDetail.SetActive (true);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.BuySkinny:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyGoldDetail.SetActive (false);
						panelBuySkinny.SetActive (true);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.History:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyGoldDetail.SetActive (false);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (true);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.BuyMiniGame:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyGoldDetail.SetActive (false);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (true);
						panelBuyVip.SetActive (false);
						break;
				case ShopState.BuyVip:
						panelShop.SetActive (false);
						panelBuyDiamondDetail.SetActive (false);
						panelBuyGoldDetail.SetActive (false);
						panelBuySkinny.SetActive (false);
						panelHistory.SetActive (false);
						panelBuyMiniGame.SetActive (false);
						panelBuyVip.SetActive (true);
						break;
		}
	}
	
	/// <summary>
	/// Highlights the button whose name matches currCardUsed; VPM has no case here and leaves the
	/// colours unchanged.
	/// </summary>
	void SwitchColorButtonGoldDiamond (Transform root)
	{
		switch (currCardUsed) {
				case CardType.VTT:
						ChangeColorButtonGoldDiamond (root, "ButtonCardViettel");
						break;
				case CardType.VNP:
						ChangeColorButtonGoldDiamond (root, "ButtonCardVina");
						break;
				case CardType.VMS:
						ChangeColorButtonGoldDiamond (root, "ButtonCardMobile");
						break;
				case CardType.FPT:
						ChangeColorButtonGoldDiamond (root, "ButtonCardFPT");
						break;
				case CardType.SMS:
						ChangeColorButtonGoldDiamond (root, "ButtonCardSMS");
						break;
				case CardType.GPY:
						ChangeColorButtonGoldDiamond (root, "ButtonCardGoogleBilling");
						break;
				case CardType.WPN:
						ChangeColorButtonGoldDiamond (root, "ButtonCardWPBilling");
						break;
				case CardType.IOS:
						ChangeColorButtonGoldDiamond (root, "ButtonCardIOS");
						break;
				case CardType.BIT:
						ChangeColorButtonGoldDiamond (root, "ButtonCardBIT");
						break;
		}
	}

	/// <summary>
	/// The selected button gets sprite "LichSuGiaoDich (5)" and a white label, and every other
	/// child gets "LichSuGiaoDich (6)" and cyan; both spriteName and normalSprite are set.
	/// </summary>
	void ChangeColorButtonGoldDiamond (Transform root, string buttonName)
	{
		for (int i = 0; i < root.childCount; i++) {
				if (root.GetChild (i).gameObject.name == buttonName) {
						root.GetChild (i).GetComponent<UISprite> ().spriteName = "LichSuGiaoDich (5)";
						root.GetChild (i).GetComponent<UIButton> ().normalSprite = "LichSuGiaoDich (5)";
						root.GetChild (i).GetChild (0).GetComponent<UILabel> ().color = Color.white;
				} else {
						root.GetChild (i).GetComponent<UISprite> ().spriteName = "LichSuGiaoDich (6)";
						root.GetChild (i).GetComponent<UIButton> ().normalSprite = "LichSuGiaoDich (6)";
						root.GetChild (i).GetChild (0).GetComponent<UILabel> ().color = Color.cyan;
				}
		}
	}

	// ------------------------------------------------------ CALLBACK FUNCTION -------------------------------------------//
	public void donemuagay ()
	{
		// The server callbacks from here on only store a flag and a message; Update does the UI
		// work on its next frame.
		isDoneBuySkinnyShop = true;
	}

	public void exceptionmuagay (string message)
	{
		// Skinny purchase, billing, card and turn errors all share isErrorItemShop, so one Update
		// branch shows the message and closes the loading panel.
		this.isErrorItemShop = true;
		messageServerShop = message;
	}

	public void donesudunggay (int idstick)
	{
		isDoneUsedSkinny = true;
		idUsedSkinny = idstick;
	}

	public void exceptionsudunggay (string message)
	{
		this.isErrorUsedSkinny = true;
		messageServerShop = message;
	}

	public void donebuybilling (string message)
	{
		isDoneBuyByCard = true;
		messageServerShop = message;
	}

	public void exceptionbuybilling (string message)
	{
		isErrorItemShop = true;
		messageServerShop = message;
	}

	public void donebuynapthecao (string message)
	{
		isDoneBuyByCard = true;
		messageServerShop = message;
	}

	public void exceptionbuynapthecao (string message)
	{
		this.isErrorItemShop = true;
		messageServerShop = message;
	}

	public void donequayluckybox (float gocquay, int vitrinhanduoc)
	{
		
	}

	public void exceptionquayluckybox (string message)
	{
		
	}

	public void donemualuotquay ()
	{
		isDoneBuyNumSpin = true;
	}

	public void exceptionmualuotquay (string message)
	{
		isErrorItemShop = true;
		messageServerShop = message;
	}

	private void initDataDeals ()
	{
		PoolAPI poo = FindObjectOfType<PoolAPI> ();
		// Requests deals for the player's user id and channel.
		poo.ExecuteDeal (OnDoneLoadDataDeals, ShareNetWork.player.userid, ShareNetWork.channel);
	}

	private void OnDoneLoadDataDeals (ArrayList result)
	{
		// Only deals with active equal to 1 are queued, replacing the previous queue; each one
		// then loads its image in its own coroutine.
		listDeals.Clear ();
		for (int i = 0; i < result.Count; i++) {
			JSONNode node = result [i] as JSONNode;
			if (node ["active"].AsInt == 1) {
				listDeals.Add (new Deals (node ["id"].Value, node ["title"].Value, node ["image"].Value, node ["url"].Value, node ["link"].AsInt, node ["money"].AsInt, node ["jewel"].AsInt, node ["vip"].AsInt, node ["cue"].AsInt, node ["mail"].AsInt, node ["rank"].AsInt, node ["active"].AsInt));
			}
		}
		if (listDeals.Count > 0) {
			foreach (Deals deals in listDeals) {
				StartCoroutine (loadImage (deals));
			}
		}
	}

	/// <summary>
	/// The cache file name is the deal id, then "=Deal=", then the texture name from the image URL.
	/// A cached image is used directly. Otherwise it is downloaded, and on success any earlier file
	/// stored for the same deal id is deleted before the new name is recorded and the texture is
	/// saved. Each finished load then tries to show the first queued deal.
	/// </summary>
	IEnumerator loadImage (Deals deals)
	{
		string fileName = deals.id + "=Deal=" + CommonFunction.GetTextureNameFromUrl (deals.image);
		Texture2D texture2D = CommonFunction.GetImageFromResouce (fileName);
		Debug.Log (fileName);
		if (texture2D == null) {
			WWW www = new WWW (deals.image);
			yield return www;
			if(www!=null){
				deals.imageTexture = www.texture;
			}
			// Only an image that downloaded without an error is stored.
			if(string.IsNullOrEmpty(www.error)){
				string oldFileName = CheckImageDealChange(fileName);
				if(!string.IsNullOrEmpty(oldFileName)){
					CommonFunction.DeleteFileFromResource(oldFileName);
					DeleteFileNameDeal(oldFileName);
					AddNewFileNameDeal(fileName);
				}else{
					AddNewFileNameDeal(fileName);
				}
				CommonFunction.SaveImageToResource (www.texture, fileName);
			}
		} else {
			deals.imageTexture = texture2D;
			yield return null;
		}
		displayDialogDeals ();
	}

	/// <summary>
	/// Shows only the head of the queue, and only when its texture is ready and no deal is on
	/// screen; the shown deal is removed from the queue and kept in tempDeals.
	/// </summary>
	void displayDialogDeals ()
	{
		if (listDeals.Count > 0) {
			if (listDeals [0].imageTexture) {
				if (!isShowDialogDeals) {
					tempDeals = listDeals [0];
					titleDeals.text = listDeals [0].title;
					imgDeals.sprite2D = Sprite.Create (listDeals [0].imageTexture, new Rect (0, 0, listDeals [0].imageTexture.width, listDeals [0].imageTexture.height), Vector2.zero);
					listDeals.Remove (listDeals [0]);
					panelDealsInfo.SetActive (true);
					isShowDialogDeals = true;
					Debug.Log ("show deals");
					isDialog = true;
					panelLoading.StopLoad ();
				}
			}
		}

	}

	/// <summary>
	/// A link value of 1 opens the deal URL. Otherwise the first flag set, in the order money,
	/// jewel, vip, cue, mail, rank, picks the destination. Mail and rank push the current screen
	/// and the target id (17 or 26) before loading their scene.
	/// </summary>
	private void callGetDeals ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		if (tempDeals.link == 1) {
			Application.OpenURL (tempDeals.url);
		} else {
			if (tempDeals.money == 1) {
				ButtonBuyGold ();
			} else if (tempDeals.jewel == 1) {
				ButtonBuyDiamond ();
			} else if (tempDeals.vip == 1) {
				ButtonBuyVip ();
			} else if (tempDeals.cue == 1) {
				ButtonBuySkinny ();
			} else if (tempDeals.mail > 0) {
				PanelNoti_MailBox.idFromDeal = tempDeals.mail;
				Debug.Log ("idmail" + tempDeals.mail);
				NavgatorScreen.AddScreen (currScreen);
				NavgatorScreen.AddScreen (17);
				AutoFade.LoadLevel ("MailBox", 0.5f, 0.2f, Color.clear);
			} else if (tempDeals.rank == 1) {
				NavgatorScreen.AddScreen (currScreen);
				NavgatorScreen.AddScreen (26);
				AutoFade.LoadLevel ("Ranking", 0.5f, 0.2f, Color.clear);
			}
		}
		isDialog = false;
		isShowDialogDeals = false;
		panelDealsInfo.SetActive (false);
	}

	/// <summary>
	/// Closing one deal immediately tries to show the next queued one.
	/// </summary>
	private void closeDeals ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelDealsInfo.SetActive (false);
		isDialog = false;
		isShowDialogDeals = false;
		displayDialogDeals();
	}
	
	/// <summary>
	/// Pref holding the cached deal image names, each followed by ':', for example
	/// "7=Deal=a.png:9=Deal=b.png:".
	/// </summary>
	private const string FILE_DEAL_SAVE = "DealImg";
	void DeleteFileNameDeal(string fileName){
		string value = PlayerPrefs.GetString (FILE_DEAL_SAVE);
		// A ':' is added in front so the first name also matches the ":name:" pattern, and it is
		// removed again afterwards. Removing A from "A:B:" goes ":A:B:", then ":B:", then "B:".
		value = (":" + value).Replace (":" + fileName + ":", ":").Substring (1);
		PlayerPrefs.SetString (FILE_DEAL_SAVE, value);
	}
	
	void AddNewFileNameDeal(string fileName){
		string value = PlayerPrefs.GetString (FILE_DEAL_SAVE);
		print(value);
		// A name counts as present when it occurs anywhere in the string, even inside a longer
		// name.
		if (value.IndexOf (fileName) == (-1)) {
			value = value + fileName + ":";
			PlayerPrefs.SetString (FILE_DEAL_SAVE, value);	
		}
	}
	
	/// <summary>
	/// Finds the stored name with the same id (the part before the first '=') and returns it when
	/// it differs from fileName; otherwise it returns empty. The search runs on ":" + value, so the
	/// index found points at the entry's first character in value. For example, value
	/// "7=Deal=a.png:" and fileName "7=Deal=b.png" find index 0, read "7=Deal=a.png" up to the ':'
	/// and return it.
	/// </summary>
	string CheckImageDealChange(string fileName){
		string[] tempName = fileName.Split ('=');
		string value = PlayerPrefs.GetString (FILE_DEAL_SAVE);
		if(value != string.Empty){
			int indexSplit = (":" + value).IndexOf(":" + tempName[0] + "=");
			if(indexSplit != -1){
				string fileNameFromPref = string.Empty;
				for(int i=indexSplit;i<value.Length;i++){
					if(value[i] != ':'){
						fileNameFromPref += value[i];
					}else{
						break;
					}
				}
				if(!fileName.Equals(fileNameFromPref)){
					return fileNameFromPref;
				}else{
					return string.Empty;
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Refreshes the balances and requests the VIP packages, using the same handler for both
	/// callbacks.
	/// </summary>
	private void LoadGoiVip() {
		loadGoldAndDiamondInfo ();
		poolAPI.ExecuteBuyVip (OnDoneLoadDataVip, OnDoneLoadDataVip);
	}
	
	/// <summary>
	/// Flattens element 0 into the VIP view and passes this GameObject to the populator as shopObj.
	/// </summary>
	private void OnDoneLoadDataVip(ArrayList result) {
		JSONNode node = result [0] as JSONNode;
		ArrayList listVIP = new ArrayList ();
		for (int i=0; i<node.Count; i++) {
			listVIP.Add (node[i]);
		}
		InfiniteListPopulator infiniListPopulator = scrview.GetComponent<InfiniteListPopulator>();
		infiniListPopulator.listItemsScrollView = listVIP;
		infiniListPopulator.shopObj = this.gameObject;
		infiniListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.BuyVIP;
		infiniListPopulator.onDoneLoadData = DoneLoadDataBuyVIP;
		infiniListPopulator.StartDemo();
	}
	
	private void DoneLoadDataBuyVIP() {
		scrview.ResetPosition();
	}
	
	/// <summary>
	/// The VIP level counts only while CalculateTimeRemainingVip is positive; each row under the
	/// view's first child redraws itself against that level.
	/// </summary>
	private void ReloadVip() {
		int currentVip = CommonFunction.CalculateTimeRemainingVip () > 0 ? ShareNetWork.player.vip : 0;
		GameObject panel = scrview.transform.GetChild (0).gameObject;
		for (int i=0; i<panel.transform.childCount; i++) {
			GameObject obj = panel.transform.GetChild (i).gameObject;
			obj.GetComponent<BuyVip_Item> ().setItem (currentVip);
		}
	}
	
	/// <summary>
	/// item is a button whose parent holds BuyVip_Item. typeVip 1, 2 and 3 pick month, week and
	/// day, and any other value leaves the type blank. payType 0 prices in gold and anything else
	/// in diamonds. The second warning shows while a VIP period is still running.
	/// </summary>
	private void callConfirm(GameObject item) {
		SoundManager.instance.PlayEfxClicked ();
		this.clickedItem = item;
		string type = string.Empty;
		string price = string.Empty;
		switch (item.transform.parent.GetComponent<BuyVip_Item>().typeVip) {
		case 1: type = DefineLanguage.TypeVIPMonth[GlobalVariable.Instance.indexLanguage];
			break;
		case 2: type = DefineLanguage.TypeVIPWeek[GlobalVariable.Instance.indexLanguage];
			break;
		case 3: type = DefineLanguage.TypeVIPDay[GlobalVariable.Instance.indexLanguage];
			break;
		}
		if (item.transform.parent.GetComponent<BuyVip_Item>().payType == 0) {
			price = item.transform.parent.GetComponent<BuyVip_Item>().price + " " + DefineLanguage.GoldUnit[GlobalVariable.Instance.indexLanguage];
		} else {
			price = item.transform.parent.GetComponent<BuyVip_Item>().price + " " + DefineLanguage.DiamondUnit[GlobalVariable.Instance.indexLanguage];
		}
		LabelWarning.text = string.Format(DefineLanguage.BuyVIPConfirm[GlobalVariable.Instance.indexLanguage],type,price);
		if (CommonFunction.CalculateTimeRemainingVip () > 0) {
			LabelWarning2.gameObject.SetActive(true);
		} else {
			LabelWarning2.gameObject.SetActive(false);
		}
		PanelConfirm.SetActive(true);
	}
	
	public void callCancel() {
		SoundManager.instance.PlayEfxClicked ();
		PanelConfirm.SetActive (false);
	}
	
	public void callBuyVIP() {
		PanelConfirm.SetActive (false);
		SoundManager.instance.PlayEfxClicked ();
		// A buttonStatus of 0 navigates back instead of buying. Otherwise the id is cast to byte
		// and sent, and payType is saved for the failure path in Update.
		if (clickedItem.transform.parent.GetComponent<BuyVip_Item> ().buttonStatus == 0) {
			callBack();
		} else {
			byte id = (byte) clickedItem.transform.parent.GetComponent<BuyVip_Item>().id;
			payType = clickedItem.transform.parent.GetComponent<BuyVip_Item>().payType;
			ShareNetWork.centersenddata.callmuavip (this,id);
		}
	}
	
	public void donemuavip (string message)
	{
		isLoadBuyVip = true;
		this.message = message;
	}
	
	public void exceptionmuavip(string message) {
		isLoadBuyVipErr = true;
		this.message = message;
	}
	
	private void loadGoldAndDiamondInfo() {
		ChangeDiamondTopBar ();
		ChangeGoldTopBar ();
	}
	
	public void callAddGold() {
		SoundManager.instance.PlayEfxChangeScene ();
		NavgatorScreen.AddScreen (10);
	}
	
	/// <summary>
	/// Pushes 27 and then 11, and reloads the Shop scene, whose Start opens the panel for the id it
	/// peeks.
	/// </summary>
	public void callAddDiamond() {
		SoundManager.instance.PlayEfxChangeScene ();
		NavgatorScreen.AddScreen (27);
		NavgatorScreen.AddScreen (11);
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}
	
	/// <summary>
	/// Handles only SelectRoom, Menu and Shop ids; other scene kinds do nothing here.
	/// </summary>
	private void callBack() {
		SoundManager.instance.PlayEfxChangeScene ();
		int id = NavgatorScreen.PeekScreen ();
		switch (NavgatorScreen.CheckIdAndSwitchScene (id)) {
		case NavgatorScreen.Scence.SelectRoom:
			AutoFade.LoadLevel ("ChonPhong", 0.5f, 0.2f, Color.clear);
			NavgatorScreen.BackScreen ();
			break;
		case NavgatorScreen.Scence.Menu:
			AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
			break;
		case NavgatorScreen.Scence.Shop:
			AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
			break;
		}
	}

	private void CheckDoiQuaAndConfig ()
	{
		// Whether the gift code button shows depends on CheckConfigExChangeMailBoxAds(2).
		if (CommonFunction.CheckConfigExChangeMailBoxAds (2)) {
			buttonGiftCode.SetActive (true);
		} else {
			buttonGiftCode.SetActive (false);
		}
	}

	public void donenapgiftcode (string message, long money)
	{
		// Gift code success reuses the card-purchase flag, so Update also clears the card and SMS
		// inputs and closes the card dialog.
		isDoneBuyByCard = true;
		messageServerShop = message;
	}
}
