/*
 * Fills the recycled item GameObjects of scroll lists with data. The lists cover the skin shop,
 * friends, play history, gold and diamond packs, mail, rewards, ranks, VIP cards, tutorials,
 * rooms, room dropdowns, play invites and reward exchange. Every Bind method first resets the
 * item's localScale to one, then walks the prefab's fixed child hierarchy by index to set labels,
 * sprites and active states. It points each UIButtonMessage target at the controller object passed
 * in, and stores ids on item components or in button names so click handlers can tell which record
 * was pressed. Shop items come in two parallel paths, one reading a ShopGame controller and one
 * reading a ShopSkinny controller, each with its own private fill and status helpers. Localized
 * text comes from DefineLanguage arrays indexed by GlobalVariable.Instance.indexLanguage.
 */
using socketplugin;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Keeps no fields, so one instance can bind any number of items; all state lives in the bound
/// GameObjects and in the controller objects passed to each call.
/// </summary>
public class BindDataItemScrollView
{
    public BindDataItemScrollView()
    {
    }

    /// <summary>
    /// Bind du lieu len ScrollView skinny
    /// </summary>
    /// <param name="itemBuyS">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToSkinny(GameObject itemBuyS, JSONNode node, GameObject shopObj, bool isCheapest)
    {
        // Items are reused by the scroll view, so scale is reset on each bind rather than trusted
        // from the prefab.
        itemBuyS.transform.localScale = Vector3.one;
        // cur is true when the skin is either the one in use or already in the owned list; it
        // drives the check mark and suppresses the VIP badge.
        bool cur = false;
        ShopGame shopGame = shopObj.GetComponent<ShopGame>();
        if (node["id"].AsInt == shopGame.currSpinnyUsed || shopGame.currStore.Contains(node["id"].AsInt))
            cur = true;
        itemBuyS.transform.GetChild(1).GetChild(0).gameObject.SetActive(cur);
        // The VIP badge only appears on skins the player does not yet have and that carry a
        // nonzero vip tier; owned or used skins always get the badge hidden in the else branch.
        if (!cur && node["vip"].AsInt != 0)
        {
            itemBuyS.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            string buttonName = string.Empty;
            string unitName = string.Empty;
            string timerAssist = string.Empty;
            // Tiers 1, 2 and 3 pick matching sprite pairs and a duration text; any other nonzero
            // tier leaves all three strings empty, so the badge shows with blank sprites and text.
            switch (node["vip"].AsInt)
            {
                case 1:
                    buttonName = "VIP Green1";
                    unitName = "Shop VIP Green3";
                    timerAssist = DefineLanguage.BuySkinnyTimeLeftDay[GlobalVariable.Instance.indexLanguage];
                    break;
                case 2:
                    buttonName = "VIP Pink2";
                    unitName = "Shop VIP pink3";
                    timerAssist = DefineLanguage.BuySkinnyVipWeek[GlobalVariable.Instance.indexLanguage];
                    break;
                case 3:
                    buttonName = "VIP Red 3";
                    unitName = "Shop VIP Red3";
                    timerAssist = DefineLanguage.BuySkinnyVipMonth[GlobalVariable.Instance.indexLanguage];
                    break;
            }
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = buttonName;
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<UISprite>().spriteName = unitName;
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text = timerAssist;
        }
        else
            itemBuyS.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
        // All four state buttons under child 4 (buy, ready, used, lock) send their click messages
        // to the shop controller.
        itemBuyS.transform.GetChild(4).GetChild(0).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(1).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(2).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(3).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        // Button names carry the currency and id, which the shop handler can split on '-'. For
        // example, money 0 and id 12 give "ButtonBuy-jewel-12", while any nonzero money gives
        // "-gold-". The lock button on the last line carries only the id.
        itemBuyS.transform.GetChild(4).GetChild(0).gameObject.name = "ButtonBuy-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(1).gameObject.name = "ButtonReady-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(2).gameObject.name = "ButtonUsed-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(3).gameObject.name = "ButtonLock-" + node["id"].Value;
        // hanlde add variable to item
        AddVariableToItemBuySpinny(node["namevni"].Value, 1, node["id"].AsInt, node["image"].AsInt, node["money"].AsInt == 0 ? node["jewel"].AsInt : node["money"].AsInt, node["money"].AsInt == 0, new int[] { node["sucmanh"].AsInt, node["duongdan"].AsInt, node["doxoay"].AsInt }, node["onsale"].AsInt, GetButtonStatusSkinny(node["id"].AsInt, shopObj,node["level"].AsInt), itemBuyS, shopGame, node["hot"].AsInt == 1 ? true : false, node["level"].AsInt);
    }

    /// <summary>
    /// Bind du lieu len ScrollView skinny
    /// </summary>
    /// <param name="itemBuyS">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToSkinnyInGame(GameObject itemBuyS, JSONNode node, GameObject shopObj, bool isCheapest)
    {
        // Same flow as BindDataToSkinny but reads a ShopSkinny controller and uses the in-game
        // layout sizes and currency sprites.
        itemBuyS.transform.localScale = Vector3.one;
        bool cur = false;
        ShopSkinny shopGame = shopObj.GetComponent<ShopSkinny>();
        if (node["id"].AsInt == shopGame.currSpinnyUsed || shopGame.currStore.Contains(node["id"].AsInt))
            cur = true;
        itemBuyS.transform.GetChild(1).GetChild(0).gameObject.SetActive(cur);
        // As in the shop version, the VIP badge is limited to unowned, unused skins with a nonzero
        // vip tier.
        if (!cur && node["vip"].AsInt != 0)
        {
            itemBuyS.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            string buttonName = string.Empty;
            string unitName = string.Empty;
            string timerAssist = string.Empty;
            switch (node["vip"].AsInt)
            {
                case 1:
                    buttonName = "VIP Green1";
                    unitName = "Shop VIP Green3";
                    timerAssist = DefineLanguage.BuySkinnyTimeLeftDay[GlobalVariable.Instance.indexLanguage];
                    break;
                case 2:
                    buttonName = "VIP Pink2";
                    unitName = "Shop VIP pink3";
                    timerAssist = DefineLanguage.BuySkinnyVipWeek[GlobalVariable.Instance.indexLanguage];
                    break;
                case 3:
                    buttonName = "VIP Red 3";
                    unitName = "Shop VIP Red3";
                    timerAssist = DefineLanguage.BuySkinnyVipMonth[GlobalVariable.Instance.indexLanguage];
                    break;
            }
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = buttonName;
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<UISprite>().spriteName = unitName;
            itemBuyS.transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text = timerAssist;
        }
        else
            itemBuyS.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
        itemBuyS.transform.GetChild(4).GetChild(0).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(1).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(2).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        itemBuyS.transform.GetChild(4).GetChild(3).gameObject.GetComponent<UIButtonMessage>().target = shopObj;
        // Only this in-game variant uses isCheapest, toggling the extra marker under the Buy
        // button; the shop version accepts the flag but never reads it.
        itemBuyS.transform.GetChild(4).GetChild(0).GetChild(1).gameObject.SetActive(isCheapest);
        itemBuyS.transform.GetChild(4).GetChild(0).gameObject.name = "ButtonBuy-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(1).gameObject.name = "ButtonReady-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(2).gameObject.name = "ButtonUsed-" + (node["money"].AsInt == 0 ? "jewel" : "gold") + "-" + node["id"].Value;
        itemBuyS.transform.GetChild(4).GetChild(3).gameObject.name = "ButtonLock-" + node["id"].Value;
        // hanlde add variable to item
        AddVariableToItemBuySpinnyInGame(node["namevni"].Value, 1, node["id"].AsInt, node["image"].AsInt, node["money"].AsInt == 0 ? node["jewel"].AsInt : node["money"].AsInt, node["money"].AsInt == 0, new int[] { node["sucmanh"].AsInt, node["duongdan"].AsInt, node["doxoay"].AsInt }, node["onsale"].AsInt, GetButtonStatusSkinnyInGame(node["id"].AsInt, shopObj, node["level"].AsInt), itemBuyS, shopGame, node["hot"].AsInt == 1 ? true : false, node["level"].AsInt);
    }

    /// <summary>
    /// Writes the visible fields of one shop skin item and records its state on
    /// InfiniteItemBehavior. typeButton is the index returned by GetButtonStatusSkinny and selects
    /// which child of child 4 is turned on. sale is a percentage of the full price, with 100
    /// meaning no discount.
    /// </summary>
    private void AddVariableToItemBuySpinny(string typeSpinny, int lifeTime, int spinnyId, int imageId, int price, bool isJewel, int[] feature, int sale, int typeButton, GameObject buySpinnyObj, ShopGame shopGame, bool hot, int levelSkinny)
    {
        buySpinnyObj.transform.GetChild(0).GetComponent<UILabel>().text = typeSpinny;
        // Sprites are looked up by spinnyId - 1, so skin ids are expected to start at 1 and stay
        // within shopGame.spinnis.
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UI2DSprite>().sprite2D = shopGame.spinnis[spinnyId - 1];
        // After MakePixelPerfect the native aspect ratio is kept while the height is forced to
        // 630. For example, an aspect ratio of 0.5 gives a width of FloorToInt(315) = 315.
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UI2DSprite>().MakePixelPerfect();
        float rat = buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().aspectRatio;
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().width = Mathf.FloorToInt(630 * rat);
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().height = 630;
        buySpinnyObj.transform.GetChild(1).GetChild(1).localPosition = new Vector3(202,-13.06f,0);
        // A hot skin always shows the corner badge with the hot text; otherwise the same badge is
        // reused for the promotion text and only shown when sale is not 100.
        if (hot)
        {
            buySpinnyObj.transform.GetChild(1).GetChild(2).gameObject.SetActive(hot);
            buySpinnyObj.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyHot[GlobalVariable.Instance.indexLanguage];
        }else
        {
            buySpinnyObj.transform.GetChild(1).GetChild(2).gameObject.SetActive(sale == 100 ? false : true);
            buySpinnyObj.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyPromotion[GlobalVariable.Instance.indexLanguage];
        }
        // Skin id 1 gets no price panel at all; every other skin shows the price with a jewel or
        // gold icon.
        if (spinnyId != 1)
        {
            // The discounted price uses integer math. For example, price 1000 with sale 80 gives
            // 1000*80/100 = 800, and any fraction is dropped.
            buySpinnyObj.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = sale == 100? CommonFunction.FormatMoney(price) : CommonFunction.FormatMoney((price * sale) / 100);
            buySpinnyObj.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = isJewel ? "Diamond (1)" : "28";
            buySpinnyObj.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
            buySpinnyObj.transform.GetChild(2).gameObject.SetActive(false);
		// Each stat is scaled by 20/8 with integer division and floored at one bar, so a stat of 0
		// still shows one segment. For example, 1 gives 20/8 = 2, 3 gives 60/8 = 7 and 8 gives 20.
		SetSlideLength(((feature[0]*20)/8==0?1:(feature[0]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(0).GetChild(0).gameObject);
		SetSlideLength(((feature[1]*20)/8==0?1:(feature[1]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(1).GetChild(0).gameObject);
		SetSlideLength(((feature[2]*20)/8==0?1:(feature[2]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(2).GetChild(0).gameObject);
        buySpinnyObj.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyStrengh[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(3).GetChild(1).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyRange[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnySpin[GlobalVariable.Instance.indexLanguage];
        // Only the chosen state button is switched on here; the names and targets for all four
        // were set by the caller.
        buySpinnyObj.transform.GetChild(4).GetChild(typeButton).gameObject.SetActive(true);
        // The timer component under the image gets the skin id and shop so it can track time for
        // this skin.
        buySpinnyObj.transform.GetChild(1).GetChild(0).GetComponent<TimeSkinny>().StartReduceTime(spinnyId, shopGame);
        // When discounted, children 6 and 7 appear and child 7 shows the undiscounted price next
        // to the sale price set earlier.
        if (sale != 100)
        {
            buySpinnyObj.transform.GetChild(6).gameObject.SetActive(true);
            buySpinnyObj.transform.GetChild(7).gameObject.SetActive(true);
            buySpinnyObj.transform.GetChild(7).GetComponent<UILabel>().text = CommonFunction.FormatMoney(price);
        }
        else
        {
            buySpinnyObj.transform.GetChild(6).gameObject.SetActive(false);
            buySpinnyObj.transform.GetChild(7).gameObject.SetActive(false);
        }
        buySpinnyObj.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButonBuy[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(1).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonReady[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonUsed[GlobalVariable.Instance.indexLanguage];
        // The lock label appends the required level, e.g. lock text plus " 5" for a level-5 skin.
        buySpinnyObj.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonLock[GlobalVariable.Instance.indexLanguage]+" "+levelSkinny;
        buySpinnyObj.GetComponent<InfiniteItemBehavior>().itemType = typeButton;
        // totalPrice stores the same discounted value shown on the label, so a purchase handler
        // reading it matches what the player saw.
        buySpinnyObj.GetComponent<InfiniteItemBehavior>().totalPrice = sale == 100 ? price : (price * sale) / 100;
        buySpinnyObj.GetComponent<InfiniteItemBehavior>().itemID = spinnyId.ToString();
    }
    
    /// <summary>
    /// In-game counterpart of AddVariableToItemBuySpinny, reading a ShopSkinny controller. It
    /// differs in a 500-pixel image height, a different image position and the "17-v"/"19-v"
    /// currency sprites, and it does not write itemID.
    /// </summary>
    private void AddVariableToItemBuySpinnyInGame(string typeSpinny, int lifeTime, int spinnyId, int imageId, int price, bool isJewel, int[] feature, int sale, int typeButton, GameObject buySpinnyObj, ShopSkinny shopGame, bool hot, int levelSkinny)
    {
        buySpinnyObj.transform.GetChild(0).GetComponent<UILabel>().text = typeSpinny;
        // Same 1-based lookup as the shop version: skin id n uses spinnis[n - 1].
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UI2DSprite>().sprite2D = shopGame.spinnis[spinnyId - 1];
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UI2DSprite>().MakePixelPerfect();
        float rat = buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().aspectRatio;
        // Height is fixed at 500 and the width follows the aspect ratio, e.g. ratio 0.8 gives
        // FloorToInt(400) = 400.
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().width = Mathf.FloorToInt(500 * rat);
        buySpinnyObj.transform.GetChild(1).GetChild(1).GetComponent<UIWidget>().height = 500;
        buySpinnyObj.transform.GetChild(1).GetChild(1).localPosition = new Vector3(327, -14, 0);
        // The badge logic matches the shop version: hot wins, otherwise the badge shows only for a
        // discount.
        if (hot)
        {
            buySpinnyObj.transform.GetChild(1).GetChild(2).gameObject.SetActive(hot);
            buySpinnyObj.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyHot[GlobalVariable.Instance.indexLanguage];
        }
        else
        {
            buySpinnyObj.transform.GetChild(1).GetChild(2).gameObject.SetActive(sale == 100 ? false : true);
            buySpinnyObj.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyPromotion[GlobalVariable.Instance.indexLanguage];
        }
        if (spinnyId != 1)
        {
            buySpinnyObj.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = sale == 100? CommonFunction.FormatMoney(price) : CommonFunction.FormatMoney((price * sale) / 100);
            // isJewel picks the jewel icon, otherwise the gold icon, using this layout's own
            // sprite names.
            buySpinnyObj.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = isJewel ? "17-v" : "19-v";
            buySpinnyObj.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
            buySpinnyObj.transform.GetChild(2).gameObject.SetActive(false);
		// Same bar formula as the shop version: (stat*20)/8, with a minimum of one active segment.
		SetSlideLength(((feature[0]*20)/8==0?1:(feature[0]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(0).GetChild(0).gameObject);
		SetSlideLength(((feature[1]*20)/8==0?1:(feature[1]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(1).GetChild(0).gameObject);
		SetSlideLength(((feature[2]*20)/8==0?1:(feature[2]*20)/8), buySpinnyObj.transform.GetChild(3).GetChild(2).GetChild(0).gameObject);
		buySpinnyObj.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyStrengh[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(3).GetChild(1).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyRange[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<UILabel>().text = DefineLanguage.BuySkinnySpin[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(typeButton).gameObject.SetActive(true);
        buySpinnyObj.transform.GetChild(1).GetChild(0).GetComponent<TimeSkinny>().StartReduceTime(spinnyId, shopGame);
        // Children 6 and 7 carry the undiscounted price only when sale is not 100.
        if (sale != 100)
        {
            buySpinnyObj.transform.GetChild(6).gameObject.SetActive(true);
            buySpinnyObj.transform.GetChild(7).gameObject.SetActive(true);
            buySpinnyObj.transform.GetChild(7).GetComponent<UILabel>().text = CommonFunction.FormatMoney(price);
        }
        else
        {
            buySpinnyObj.transform.GetChild(6).gameObject.SetActive(false);
            buySpinnyObj.transform.GetChild(7).gameObject.SetActive(false);
        }
        buySpinnyObj.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButonBuy[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(1).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonReady[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonUsed[GlobalVariable.Instance.indexLanguage];
        buySpinnyObj.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.BuySkinnyButtonLock[GlobalVariable.Instance.indexLanguage]+" "+levelSkinny;
        buySpinnyObj.GetComponent<InfiniteItemBehavior>().itemType = typeButton;
        // Stores the same integer-discounted price as the label, e.g. 2000 at sale 50 gives 1000.
        buySpinnyObj.GetComponent<InfiniteItemBehavior>().totalPrice = sale == 100 ? price : (price * sale) / 100;
    }
    
	/// <summary>
	/// Turns every child of the grid off, then turns on the first value children, so the bar length
	/// equals value. value must not exceed the grid's child count, since GetChild throws for an
	/// index past the end.
	/// </summary>
	private void SetSlideLength(int value,GameObject grid){
		for (int i = 0; i < grid.transform.childCount; i++) {
			grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < value; i++) {
			grid.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

    /// <summary>
    /// Returns the child index of the state button to show: 2 when the skin is in use, 1 when
    /// owned, 3 when the player's level is below the skin's level, and 0 for buyable. The checks
    /// run in that order, so a used skin that is also owned reports 2, and the level lock only
    /// applies to skins the player does not own.
    /// </summary>
    private int GetButtonStatusSkinny(int id, GameObject shopObj, int level)
    {
        if (id == shopObj.GetComponent<ShopGame>().currSpinnyUsed) {
            return 2;
        }
        if (shopObj.GetComponent<ShopGame>().currStore.Contains(id)) {
            return 1;
        }
        // The player's level comes from their xp through CommonFunction.GetLevel, so a skin of
        // level 10 stays locked until that function returns 10 or more.
        if (CommonFunction.GetLevel(ShareNetWork.player.xp) < level) {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Same ordering and return values as GetButtonStatusSkinny, but reads the used and owned skins
    /// from a ShopSkinny component.
    /// </summary>
    private int GetButtonStatusSkinnyInGame(int id, GameObject shopObj, int level)
    {
        if (id == shopObj.GetComponent<ShopSkinny>().currSpinnyUsed) {
            return 2;
        }
        if (shopObj.GetComponent<ShopSkinny>().currStore.Contains(id)) {
            return 1;
        }
        if (CommonFunction.GetLevel(ShareNetWork.player.xp) < level) {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Bind du lieu len ScrollView friend
    /// </summary>
    /// <param name="itemFriend">Prefabs to bind</param>
    /// <param name="friend">Data in search friend</param>
    /// <param name="index">Item index</param>
    public void BindDataToFriend(GameObject itemFriend, JSONNode friend, int index, GameObject shopObj, bool isFindFriend)
    {
        // Outside search mode, the static FriendGame.isRemoveFriend flag picks between the remove
        // button (child 1) and the invite button (child 0). Exactly one of the three action
        // buttons is left active.
        if (!isFindFriend)
        {
            if (FriendGame.isRemoveFriend) {
                itemFriend.transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(1).gameObject.SetActive(true);
                itemFriend.transform.GetChild(5).GetChild(2).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(1).GetComponent<UIButtonMessage>().target = shopObj;
                itemFriend.transform.GetChild(5).GetChild(1).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.FriendRemove[GlobalVariable.Instance.indexLanguage];
            }
            else
            {
                itemFriend.transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
                itemFriend.transform.GetChild(5).GetChild(1).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(2).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(0).GetComponent<UIButtonMessage>().target = shopObj;
                itemFriend.transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>().text= DefineLanguage.FriendInviteLower[GlobalVariable.Instance.indexLanguage];
            }
        }
        else
        {
            // In search mode the result is compared by user id against the player's friend list,
            // stopping at the first match.
            var friendsAll = ShareNetWork.player.lifriend;
            bool isFriend = false;
            for (int i = 0; i < friendsAll.Count; i++)
            {
                if (friendsAll[i].userid == friend["userId"].AsInt)
                {
                    isFriend = true;
                    break;
                }
            }
            // An existing friend gets the invite button with its sprite set explicitly, and the
            // add button stays hidden.
            if (isFriend) {
                itemFriend.transform.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "BanBe (5)";
                itemFriend.transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.FriendInviteLower[GlobalVariable.Instance.indexLanguage];
                itemFriend.transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
                itemFriend.transform.GetChild(5).GetChild(1).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                itemFriend.transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.FriendInviteLower[GlobalVariable.Instance.indexLanguage];
                itemFriend.transform.GetChild(5).GetChild(2).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.FriendAddFriend[GlobalVariable.Instance.indexLanguage];
                itemFriend.transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(1).gameObject.SetActive(false);
                itemFriend.transform.GetChild(5).GetChild(2).gameObject.SetActive(true);
            }

            // All three action buttons point at the controller in search mode, whichever one is
            // active.
            itemFriend.transform.GetChild(5).GetChild(0).GetComponent<UIButtonMessage>().target = shopObj;
            itemFriend.transform.GetChild(5).GetChild(1).GetComponent<UIButtonMessage>().target = shopObj;
            itemFriend.transform.GetChild(5).GetChild(2).GetComponent<UIButtonMessage>().target = shopObj;
        }
        // The whole row also sends clicks to the controller, with the user's identity stored on
        // InfiniteItemBehavior for the handler to read.
        itemFriend.GetComponent<UIButtonMessage>().target = shopObj;
        InfiniteItemBehavior itemBeh = itemFriend.GetComponent<InfiniteItemBehavior>();
        itemBeh.userId = friend["userId"].AsInt;
        itemBeh.nick = (string)friend["nick"];
        itemBeh.typeLogin = friend["typelogin"].AsInt;
        itemBeh.avata = (string)friend["avatar"];
        // The vip value is read as a double and truncated to long before CommonFunction.GetVip
        // converts it.
        itemBeh.vip = CommonFunction.GetVip((long)friend["vip"].AsDouble);
        itemFriend.transform.localScale = Vector3.one;
        // The first label shows a 1-based position, e.g. index 0 displays "1".
        itemFriend.transform.GetChild(0).GetComponent<UILabel>().text = (index + 1).ToString();
        // An empty name falls back to "Player" followed by the user id, e.g. "Player42".
        itemFriend.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = (friend["name"].Value == string.Empty ? "Player" + friend["userId"].Value : friend["name"].Value);
        // long.Parse throws if the money text is empty or not a whole number, so the node must
        // carry a numeric string here.
        itemFriend.transform.GetChild(2).GetComponent<UILabel>().text = CommonFunction.FormatMoney(long.Parse(friend["money"].Value));
        itemFriend.transform.GetChild(3).GetComponent<UILabel>().text = CommonFunction.GetLevel(friend["xp"].AsDouble).ToString();
        itemFriend.transform.GetChild(4).GetComponent<UILabel>().text = CommonFunction.GetAchievement(friend["achievement"].AsDouble, GlobalVariable.Instance.indexLanguage);
        itemFriend.GetComponent<InfiniteItemBehavior>().itemID = friend["userId"].Value;
    }

    /// <summary>
    /// Bind du lieu len ScrollView LSD
    /// </summary>
    /// <param name="itemHistoryWL">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToHistoryWL(GameObject itemHistoryWL, JSONNode node)
    {
        itemHistoryWL.transform.localScale = Vector3.one;
        // The location line joins the mapped room type, "P." with the room id, and the localized
        // table word with the table id, e.g. type, P.3, table 7.
        itemHistoryWL.transform.GetChild(0).GetComponent<UILabel>().text = SwitchValueTTBC(node["bigroomid"].Value, GlobalVariable.Instance.indexLanguage) + ", P."+node["roomid"].Value +", "+DefineLanguage.RoomSelectTable[GlobalVariable.Instance.indexLanguage]+" "+ node["tableid"].Value;
        // Both stake amounts are shortened by CommonFunction.ToShortString and joined with a
        // slash.
        itemHistoryWL.transform.GetChild(1).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)node["cuocla"].AsDouble) + "/"+ CommonFunction.ToShortString((long)node["cuoclo"].AsDouble);
        // The flag shows the localized yes text only when duongdan is exactly 1; any other value
        // leaves the column blank.
        itemHistoryWL.transform.GetChild(2).GetComponent<UILabel>().text = node["duongdan"].AsInt == 1 ? DefineLanguage.InfoYes[GlobalVariable.Instance.indexLanguage] : string.Empty;
        itemHistoryWL.transform.GetChild(3).GetComponent<UILabel>().text = node["note"].Value;
        // Server time is converted with CommonFunction.ConvertTimeServer and shown as
        // day/month/year hour:minute.
        itemHistoryWL.transform.GetChild(4).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)node["timeupdate"].AsDouble).ToString("dd/MM/yyyy HH:mm");
    }
    /// <summary>
    /// Maps the string codes "0" to "3" onto localized room type names, with "3" fixed as "VIP".
    /// Any other string, including an empty one, yields an empty label.
    /// </summary>
    private string SwitchValueTTBC(string value, int indexLanguage)
    {
        switch (value)
        {
            case ("0"):
                return DefineLanguage.AchiTraining[indexLanguage];
            case ("1"):
                return DefineLanguage.AchiProfessional[indexLanguage];
            case ("2"):
                return DefineLanguage.MenuMenuNormal[indexLanguage];
            case ("3"):
                return "VIP";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Bind du lieu len ScrollView Gold
    /// </summary>
    /// <param name="itemGoldDetail">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToGoldDiamondDetail(GameObject itemGoldDetail, JSONNode node, int index, GameObject shopObj)
    {
        itemGoldDetail.transform.localScale = Vector3.one;
        // The buy button's name carries the sku after "ID-", which a click handler can strip to
        // know which pack was chosen.
        itemGoldDetail.transform.GetChild(4).GetChild(0).GetComponent<UIButtonMessage>().target = shopObj;
        itemGoldDetail.transform.GetChild(4).GetChild(0).gameObject.name = "ID-" + node["sku"].Value;
        itemGoldDetail.transform.GetChild(0).GetComponent<UILabel>().text = node["mota"].Value;
        // The base amount is parsed with long.Parse, so kl must be a plain integer string or the
        // bind throws.
        itemGoldDetail.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(long.Parse(node["kl"].Value));
        itemGoldDetail.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = node["km"].Value + "%";
        // The total adds the bonus percentage to the base. For example, kl 1000 and km 20 give
        // 1000 * 120 / 100 = 1200, truncated to a long.
        itemGoldDetail.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)(node["kl"].AsDouble * (node["km"].AsInt + 100) / 100f));
        itemGoldDetail.transform.GetChild(4).GetChild(1).GetComponent<UILabel>().text = node["gia"].Value;
        itemGoldDetail.GetComponent<InfiniteItemBehavior>().itemID = node["sku"].Value;
    }

    /// <summary>
    /// Bind du lieu len ScrollView Gold
    /// </summary>
    /// <param name="itemGoldDetail">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToGoldDiamondDetailNew(GameObject itemGoldDetail, JSONNode node, int index, GameObject shopObj)
    {
        itemGoldDetail.transform.localScale = Vector3.one;
        // A bonus of zero hides the bonus badge and the total panel, so only the base amount and
        // price remain.
        if (node["km"].AsInt != 0){
            itemGoldDetail.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            itemGoldDetail.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            itemGoldDetail.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            itemGoldDetail.transform.GetChild(1).gameObject.SetActive(false);
        }
        itemGoldDetail.transform.GetChild(2).GetChild(0).GetComponent<UIButtonMessage>().target = shopObj;
        // As in the older layout, the sku is encoded in the button name behind "ID-".
        itemGoldDetail.transform.GetChild(2).GetChild(0).gameObject.name = "ID-" + node["sku"].Value;
        itemGoldDetail.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(long.Parse(node["kl"].Value));
        // The total uses the same formula as the older layout: kl * (km + 100) / 100.
        itemGoldDetail.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)(node["kl"].AsDouble * (node["km"].AsInt + 100) / 100f));
        itemGoldDetail.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = node["gia"].Value;
        itemGoldDetail.GetComponent<InfiniteItemBehavior>().itemID = node["sku"].Value;
    }

    /// <summary>
    /// Bind du lieu len ScrollView Lich su mua the
    /// </summary>
    /// <param name="itemHistoryBuyCard">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToHistoryBuyCard(GameObject itemHistoryBuyCard, JSONNode node)
    {
        itemHistoryBuyCard.transform.localScale = Vector3.one;
        // Writes fixed text into all three columns; the node argument is not read.
        itemHistoryBuyCard.transform.GetChild(0).GetComponent<UILabel>().text = "BAN 1 DUOC 3";
        itemHistoryBuyCard.transform.GetChild(1).GetComponent<UILabel>().text = "500";
        itemHistoryBuyCard.transform.GetChild(2).GetComponent<UILabel>().text = "50%";
    }

    /// <summary>
    /// Bind du lieu len ScrollView Lich su SLIV
    /// </summary>
    /// <param name="itemHistoryVS">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToHistoryVS(GameObject itemHistoryVS, JSONNode node)
    {
        itemHistoryVS.transform.localScale = Vector3.one;
        // The same sku value is copied into all six columns.
        itemHistoryVS.transform.GetChild(0).GetComponent<UILabel>().text = node["sku"].Value;
        itemHistoryVS.transform.GetChild(1).GetComponent<UILabel>().text = node["sku"].Value;
        itemHistoryVS.transform.GetChild(2).GetComponent<UILabel>().text = node["sku"].Value;
        itemHistoryVS.transform.GetChild(3).GetComponent<UILabel>().text = node["sku"].Value;
        itemHistoryVS.transform.GetChild(4).GetComponent<UILabel>().text = node["sku"].Value;
        itemHistoryVS.transform.GetChild(5).GetComponent<UILabel>().text = node["sku"].Value;
    }

    /// <summary>
    /// Bind du lieu len ScrollView MailBox
    /// </summary>
    /// <param name="itemMailBox">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToMailBox(GameObject itemMailBox, JSONNode node, GameObject shopObj)
    {
        itemMailBox.transform.localScale = Vector3.one;
        // Children 2 and 4 are the two clickable parts of the mail row and both report to the
        // controller.
        itemMailBox.transform.GetChild(2).GetComponent<UIButtonMessage>().target = shopObj;
        itemMailBox.transform.GetChild(4).GetComponent<UIButtonMessage>().target = shopObj;

        // hanlde add variable to item
        ScrollNotiItem itemScrollNoti = itemMailBox.GetComponent<ScrollNotiItem>();
        itemScrollNoti.id = node["id"].AsInt;
        itemScrollNoti.usrID = node["userid"].AsInt;
        itemScrollNoti.createTime = (long)node["createTime"].AsDouble;
        itemScrollNoti.title = node["title"].Value;
        itemScrollNoti.content = node["content"].Value;
        itemScrollNoti.status = node["status"].AsInt;
        itemScrollNoti.type = node["type"].AsInt;
        // setItem is called last, after every field has been assigned from the node.
        itemScrollNoti.setItem();
    }

    /// <summary>
    /// Bind du lieu len ScrollView Reward
    /// </summary>
    /// <param name="itemReward">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToReward(GameObject itemReward, JSONNode node, GameObject shopObj)
    {
        itemReward.transform.localScale = Vector3.one;
        // Only child 3 is wired to the controller; the rest of the row is filled by the reward
        // item itself.
        itemReward.transform.GetChild(3).GetComponent<UIButtonMessage>().target = shopObj;

        // hanlde add variable to item
        ScrollRewardItem itemScrollReward = itemReward.GetComponent<ScrollRewardItem>();
        itemScrollReward.manv = node["manv"].Value;
        itemScrollReward.content = node["mota"].Value;
        itemScrollReward.reward = (long)node["thuong"].AsDouble;
        itemScrollReward.dateid = node["dateid"].Value;
        // The type is cast to byte, so values above 255 wrap.
        itemScrollReward.type = (byte)node["loai"].AsInt;
        int isCheck = node["trangthai"].AsInt;
        // Any nonzero status marks the reward as claimed; only 0 means not yet claimed.
        if (isCheck == 0) {
            itemScrollReward.isreward = false;
        }
        else {
            itemScrollReward.isreward = true;
        }
        itemScrollReward.kl = node["kl"].AsInt;
        itemScrollReward.tong = node["tong"].AsInt;
        // The mission code doubles as the recycling id on InfiniteItemBehavior.
        itemReward.GetComponent<InfiniteItemBehavior>().itemID = node["manv"].Value;
        // setItem runs only after all fields, including isreward, are set.
        itemScrollReward.setItem();
    }

    /// <summary>
    /// Bind du lieu len ScrollView Rank
    /// </summary>
    /// <param name="itemRank">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToRank(GameObject itemRank, JSONNode node, GameObject shopObj, int index)
    {
        itemRank.transform.localScale = Vector3.one;
        itemRank.GetComponent<UIButtonMessage>().target = shopObj;

        // hanlde add variable to item
        ScrollRankItem itemScrollRank = itemRank.GetComponent<ScrollRankItem>();
        // The rank item's id is the list position passed in, not an id from the node.
        itemScrollRank.id = index;
        itemScrollRank.usrID = node["userId"].AsInt;
        itemScrollRank.nameRank = node["name"].Value;
        itemScrollRank.achievementRank = node["achievement"].AsDouble;
        itemScrollRank.money = (long)node["score"].AsDouble;
        itemScrollRank.loginType = (byte)node["typelogin"].AsInt;
        itemScrollRank.uid = node["nick"].Value;
        itemScrollRank.avatar = node["avatar"].Value;

        // handle level
        long level = (long)node["xp"].AsDouble;
        itemScrollRank.level = CommonFunction.GetLevel(level);
        itemScrollRank.setItem();
    }

    /// <summary>
    /// Bind du lieu len ScrollView BuyVip
    /// </summary>
    /// <param name="itemVIP">Prefabs to bind</param>
    /// <param name="node">Data in json</param>
    public void BindDataToBuyVIP(GameObject itemVIP, JSONNode node, GameObject shopObj)
    {
        itemVIP.transform.localScale = Vector3.one;
        // Child 6 is the buy button; it reports clicks to the controller.
        itemVIP.transform.GetChild(6).gameObject.GetComponent<UIButtonMessage>().target = shopObj;

        // hanlde add variable to item
        BuyVip_Item itemScrollVip = itemVIP.GetComponent<BuyVip_Item>();
        itemScrollVip.id = node["id"].AsInt;
        int days = node["days"].AsInt;
        long jewel = (long)node["jewel"].AsDouble;
        long money = (long)node["money"].AsDouble;
        // The button status is stored on the item and also read again below to show or hide the
        // buy button.
        itemScrollVip.buttonStatus = node["statusbutton"].AsInt;

        GameObject vipObj = itemVIP.transform.GetChild(0).gameObject;

        string image = node["image"].Value;

        // The image codes map in reverse order to typeVip: vipcard1 gives 3, vipcard2 gives 2 and
        // vipcard3 gives 1. Any other code leaves both the card sprite and typeVip as they were.
        if (image.Equals("vipcard1"))
        {
            vipObj.GetComponent<UISprite>().spriteName = "VIP Card Red2";
            itemScrollVip.typeVip = 3;
        }
        else if (image.Equals("vipcard2"))
        {
            vipObj.GetComponent<UISprite>().spriteName = "VIP Card Red3";
            itemScrollVip.typeVip = 2;
        }
        else if (image.Equals("vipcard3"))
        {           
            vipObj.GetComponent<UISprite>().spriteName = "VIP Card Red";
            itemScrollVip.typeVip = 1;
        }

        vipObj.transform.GetChild(0).gameObject.GetComponent<UILabel>().text = node["name"].Value;

        GameObject buyObj = itemVIP.transform.GetChild(6).gameObject;
        UILabel buyLabel = itemVIP.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject.GetComponent<UILabel>();

        UILabel priceLabel = itemVIP.transform.GetChild(7).gameObject.transform.GetChild(0).gameObject.GetComponent<UILabel>();
        UISprite priceLogo = itemVIP.transform.GetChild(7).GetComponent<UISprite>();

        buyLabel.text = DefineLanguage.BuyVIPButton[GlobalVariable.Instance.indexLanguage];
        // A status of 0 hides the buy button and disables its collider; any other value shows it
        // and re-enables the collider, which matters when the item is reused.
        if (node["statusbutton"].AsInt == 0)
        {
            buyObj.GetComponent<BoxCollider>().enabled = false;
            buyObj.SetActive(false);
        }
        else
        {
            buyObj.SetActive(true);
            buyObj.GetComponent<BoxCollider>().enabled = true;
        }

        // Gold takes priority: a positive money value sets payType 0 even if jewel is also
        // positive. For example, days 30 and money 5000 show "30 <days> / 5000".
        if (money > 0)
        {
            itemScrollVip.price = money;
            itemScrollVip.payType = 0;
            priceLogo.spriteName = "Gold (1)";
            priceLabel.text = "" + days + " " + DefineLanguage.BuyVIPDays[GlobalVariable.Instance.indexLanguage] + " / " + money;
            priceLogo.MakePixelPerfect();
            priceLogo.transform.localScale = Vector3.one;
        }
        else if (jewel > 0)
        {
            itemScrollVip.price = jewel;
            itemScrollVip.payType = 1;
            priceLogo.spriteName = "Diamond (1)";
            priceLabel.text = "" + days + " " + DefineLanguage.BuyVIPDays[GlobalVariable.Instance.indexLanguage] + " / " + jewel;
            priceLogo.MakePixelPerfect();
            priceLogo.transform.localScale = Vector3.one;
        }
        else
        {
            priceLogo.spriteName = string.Empty;
            priceLabel.text = "" + days + " " + DefineLanguage.BuyVIPDays[GlobalVariable.Instance.indexLanguage];
        }

        // Children 1 to 5 of the card are bonus rows and read bonusdetail entries 0 to 4, so the
        // loop index is shifted by one.
        JSONNode detailArr = node["bonusdetail"].AsArray;

        for (int i = 1; i < 6; i++)
        {
            JSONNode detailItem = detailArr[i - 1];
            GameObject child = itemVIP.transform.GetChild(i).gameObject;

            string description = detailItem["description"].Value;

            // A row with an empty description is hidden.
            if (description.Equals(string.Empty))
            {
                child.SetActive(false);
            }
            else
            {
                UILabel descLabel = child.transform.GetChild(0).gameObject.GetComponent<UILabel>();
                UISprite imageSprite = child.transform.GetChild(1).gameObject.GetComponent<UISprite>();

                descLabel.text = description;

                string imageDesc = detailItem["imagedesc"].Value;

                // An icon is placed only when imagedesc is present. vip1, vip2 and vip3 reuse the
                // shop VIP badge sprites and crown1 uses a friend sprite. An unknown code keeps
                // the previous sprite but is still sized and moved.
                if (!imageDesc.Equals(string.Empty))
                {
                    if (imageDesc.Equals("vip1"))
                    {
                        imageSprite.spriteName = "VIP Green1";
                    }
                    else if (imageDesc.Equals("vip2"))
                    {
                        imageSprite.spriteName = "VIP Pink2";
                    }
                    else if (imageDesc.Equals("vip3"))
                    {
                        imageSprite.spriteName = "VIP Red 3";
                    }
                    else if (imageDesc.Equals("crown1"))
                    {
                        imageSprite.spriteName = "BanBe (9)";
                    }
                    imageSprite.MakePixelPerfect();
                    // Icons are shrunk to 0.75 after MakePixelPerfect and placed 45 units past the
                    // label's width. For example, a 200-wide label puts the icon at x 245.
                    imageSprite.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                    float labelWidth = descLabel.localSize.x;
                    imageSprite.transform.localPosition = new Vector3(labelWidth + 45f, 0f, 0f);
                }
                else
                    imageSprite.spriteName = string.Empty;
            }
        }



        // The card id becomes the recycling id so the list can match this item back to its node.
        itemVIP.GetComponent<InfiniteItemBehavior>().itemID = node["id"].Value;
    }

    public void BindDataToTut(GameObject itemTut, Tutorial tut, GameObject shopObjs)
    {
        itemTut.transform.localScale = Vector3.one;
        // hanlde add variable to item
        Tutorial itemTuts = itemTut.GetComponent<Tutorial>();
        itemTuts.urlImage = tut.urlImage;
        itemTuts.id = tut.id;
        itemTuts.acitve = tut.acitve;
        // A new Sprite is built on each bind from the whole texture, with its pivot at the
        // bottom-left corner; tut.imageTexture must already be loaded.
        itemTuts.imgTut.sprite2D = Sprite.Create(tut.imageTexture, new Rect(0, 0, tut.imageTexture.width, tut.imageTexture.height), Vector2.zero);

    }
    /// <summary>
    /// Bind data to room
    /// </summary>
    /// <param name="itemRoom"></param>
    /// <param name="room"></param>
    /// <param name="shopObj"></param>
    public void BindDataToRoom(GameObject itemRoom, room room, GameObject shopObj)
    {
        itemRoom.transform.localScale = Vector3.one;
        itemRoom.GetComponent<UIButtonMessage>().target = shopObj;
        // The table-number button sits at child 4 of child 4 and is wired separately from the row
        // itself.
        GameObject TabNumber = itemRoom.transform.GetChild(4).gameObject.transform.GetChild(4).gameObject;
        TabNumber.GetComponent<UIButtonMessage>().target = shopObj;

        // hanlde add variable to item
        ScrollRoom itemScrollRoom = itemRoom.GetComponent<ScrollRoom>();
        itemScrollRoom.idphong = room.tableid;
        itemScrollRoom.status = room.status;
        itemScrollRoom.songuoi = room.songuoi;
        itemScrollRoom.duongdan = room.isduongdan;
        itemScrollRoom.cuocla = room.cuocla;
        // The room's cuoclo10 value is stored in the item's cuoclo field.
        itemScrollRoom.cuoclo = room.cuoclo10;
        itemScrollRoom.soseo = room.soseo;
        itemScrollRoom.sola = room.sola;
        // setItem runs after the room fields are copied.
        itemScrollRoom.setItem();
    }

    public void BindDataToRoomList(GameObject itemList, string itemName, GameObject shopObj, int index)
    {
        itemList.transform.localScale = Vector3.one;
        itemList.GetComponent<UIButtonMessage>().target = shopObj;
        itemList.GetComponent<UILabel>().text = itemName;

        // hanlde add variable to item
        ItemListControl itemListControl = itemList.GetComponent<ItemListControl>();
        itemListControl.id = index;

        DropdownControl dropControl = shopObj.GetComponent<DropdownControl>();
        // The row whose index equals the chosen room id gets the highlight sprite; every other row
        // has it cleared, so recycled rows do not keep an old highlight.
        if (dropControl.chosenRoomID == index)
        {
            itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Select_BangCuoc";
        }
        else
            itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
    }

    public void BindDataToRoomSetting(GameObject itemList, JSONNode node, GameObject shopObj, int index)
    {
        itemList.transform.localScale = Vector3.one;
        itemList.GetComponent<UIButtonMessage>().target = shopObj;
        // The label starts as the formatted num value; the cuoclo10 branch below overwrites it.
        itemList.GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["num"].AsDouble);

        // hanlde add variable to item
        ItemListControl itemListControl = itemList.GetComponent<ItemListControl>();
        // The item id and amounts come from the node, while the highlight checks below compare the
        // list index, not this id.
        itemListControl.id = node["id"].AsInt;
        itemListControl.num = (long)node["num"].AsDouble;
        itemListControl.max = (long)node["max"].AsDouble;

        DropdownControl dropControl = shopObj.GetComponent<DropdownControl>();
        // Only the first open dropdown flag is honored, checked in the order cuocla, cuocLo10,
        // soLabai, soSeo; if none is set, the highlight sprite is left untouched.
        if (dropControl.isOpenCuocLa)
        {
            if (dropControl.muccuoclaID == index)
            {
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Select_BangCuoc";
            }
            else
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;           
        }
        else if (dropControl.isOpencuocLo10)
        {
            // In this mode the amount is a multiple of the chosen cuocla. For example, num 10 with
            // cuocla 500 shows 5000.
            itemList.GetComponent<UILabel>().text = CommonFunction.FormatMoney(itemListControl.num * dropControl.cuocla);
            if (dropControl.mucuocloID == index)
            {
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Select_BangCuoc";
            }
            else
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
        }
        else if (dropControl.isOpenSoLabai)
        {
            if (dropControl.solabaiID == index)
            {
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Select_BangCuoc";
            }
            else
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty; 
        }
        else if (dropControl.isOpenSoSeo)
        {
            if (dropControl.soseoID == index)
            {
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Select_BangCuoc";
            }
            else
                itemList.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty; 
        }

    }

    public void BindDataInvitePlay(GameObject itemList, JSONNode node, GameObject invitePlay, int index)
    {
        itemList.transform.localScale = Vector3.one;
        itemList.transform.GetChild(4).GetComponent<UIButtonMessage>().target = invitePlay;

        // An empty name falls back to "Player" followed by the user id.
        string name = node["name"].Value;
        if (name == string.Empty)
            name = "Player" + node["userId"].Value;
        itemList.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = name;
        itemList.transform.GetChild(1).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["money"].AsDouble);
        itemList.transform.GetChild(2).GetComponent<UILabel>().text = CommonFunction.GetLevel(node["xp"].AsDouble).ToString();
        itemList.transform.GetChild(3).GetComponent<UILabel>().text = CommonFunction.GetAchievement(node["achievement"].AsDouble, GlobalVariable.Instance.indexLanguage);
        // Any nonzero checked value turns the toggle on, so a reused row reflects the server's
        // selection rather than its previous state.
        itemList.transform.GetChild(4).GetComponent<UIToggle>().value = (node["checked"].AsInt == 0 ? false : true);
        // hanlde add variable to item
        InfiniteItemBehavior itemListControl = itemList.GetComponent<InfiniteItemBehavior>();
        itemListControl.userId = node["userId"].AsInt;
        itemListControl.nick = (string)node["nick"];
        itemListControl.typeLogin = node["typelogin"].AsInt;
        itemListControl.avata = (string)node["avatar"];
    }

    public void BindDataToChangeAdward(GameObject itemList, JSONNode node, GameObject adward)
    {
        itemList.transform.localScale = Vector3.one;
        InfiniteItemBehavior itemListControl = itemList.GetComponent<InfiniteItemBehavior>();
        // The url from the node is stored in the nick field of InfiniteItemBehavior.
        itemListControl.idAdward = node["id"].Value;
        itemListControl.nick = node["url"].Value;
        itemList.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = node["title"].Value;
        itemList.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney((long)node["money"].AsDouble);
        itemList.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = node["value"].Value;

        itemList.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.TitleChangeAdward[GlobalVariable.Instance.indexLanguage];
        itemList.transform.GetChild(3).GetChild(0).GetComponent<UIButtonMessage>().target = adward;
        // The exchange button is renamed to the reward id so its click handler can read which
        // reward was picked.
        itemList.transform.GetChild(3).GetChild(0).name = node["id"].Value;
    }

    public void BindDataToHisAdward(GameObject itemList, JSONNode node, GameObject adward)
    {
        itemList.transform.localScale = Vector3.one;
        InfiniteItemBehavior itemListControl = itemList.GetComponent<InfiniteItemBehavior>();
        // The request time is converted from server time and shown with the seconds in brackets,
        // followed by the card name.
        string dateTime = CommonFunction.ConvertTimeServer((long)node["timereq"].AsDouble).ToString("dd/MM/yyyy [HH:mm:ss]");
        itemList.transform.GetChild(0).GetComponent<UILabel>().text = dateTime + " " + node["cardname"].Value;
        string note = string.Empty;
        // Status picks one of three controls under child 2. Status 0 shows the cancel button,
        // named with the request id. Status 1 shows the other button with a four-part name.
        // Statuses 2 and 3 show a note label. Any other status changes no controls and leaves the
        // note empty.
        switch (node["status"].AsInt)
        {
            case 0:                
                note = node["note"].Value;
                itemList.transform.GetChild(2).GetChild(1).GetComponent<UIButtonMessage>().target = adward;
                itemList.transform.GetChild(2).GetChild(1).name = node["id"].Value;
                itemList.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                itemList.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.LabelCancel[GlobalVariable.Instance.indexLanguage];
                break;
            case 1:
                // For status 1 the note has three lines: the server note, the card number and the
                // serial.
                note = node["note"].Value + "\n";
                note += DefineLanguage.LabelCardNumber[GlobalVariable.Instance.indexLanguage] + " : " + node["mathe"].Value + "\n";
                note += "Serial : " + node["serial"].Value;
                itemList.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.HistoryCardLow[GlobalVariable.Instance.indexLanguage];
                // The button name joins sku, card number, serial and id with colons, so a handler
                // can split it into exactly four parts as long as none of them contains a colon.
                itemList.transform.GetChild(2).GetChild(0).name = node["sku"].Value + ":" + node["mathe"].Value + ":" + node["serial"].Value + ":"+node["id"].Value;
                itemList.transform.GetChild(2).GetChild(0).GetComponent<UIButtonMessage>().target = adward;
                itemList.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                itemList.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                // Status 2 builds the same three-line note as status 1, while the side label shows
                // only the plain server note.
                note = node["note"].Value + "\n";
                note += DefineLanguage.LabelCardNumber[GlobalVariable.Instance.indexLanguage] + " : " + node["mathe"].Value + "\n";
                note += "Serial : " + node["serial"].Value;
                itemList.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                itemList.transform.GetChild(2).GetChild(2).GetComponent<UILabel>().text = node["note"].Value;
                break;
            case 3:
                // Status 3 uses the plain server note for both the note column and the side label;
                // the button label is filled but the button stays hidden.
                note = node["note"].Value;
                itemList.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<UILabel>().text = DefineLanguage.HistoryCardLow[GlobalVariable.Instance.indexLanguage];
                itemList.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                itemList.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                itemList.transform.GetChild(2).GetChild(2).GetComponent<UILabel>().text = node["note"].Value;
                break;
            default:
                break;
        }
        // The note chosen in the switch always lands in child 1, empty for an unrecognized status.
        itemList.transform.GetChild(1).GetComponent<UILabel>().text = note;
    }
}
