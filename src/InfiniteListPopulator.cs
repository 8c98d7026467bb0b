/*
 * Fills a scroll view: one row per entry of listItemsScrollView, made from itemPrefab under the
 * table and bound through BindDataItemScrollView by the kind of list. The rows are made afresh
 * on each bind: a binder switches on only what its row shows.
 */
using System.Collections;
using SimpleJSON;
using socketplugin;
using UnityEngine;

/// <summary>
/// The rows are rebuilt on every bind, so a row's itemDataIndex always matches its entry's current
/// position in listItemsScrollView.
/// </summary>
public class InfiniteListPopulator : MonoBehaviour
{
    /// <summary>
    /// Chooses which BindDataItemScrollView method BindRow calls for every row; each value has a
    /// case, and Friend and FindFriend share one binder that differs only in its last flag.
    /// </summary>
    public enum ScrollViewType
    {
        RoomList,
        SettingList,
        Friend,
        FindFriend,
        HistoryWL,
        Rank,
        InvitePlay,
        MailBox,
        Reward,
        Room,
        Tut,
        GoldNew,
        BuyVIP,
        Skinny,
        Gold,
        SkinnyInGame
    }

    public delegate void OnDoneLoadData();

    // Parent of the rows.
    public UITable table;
    public GameObject itemPrefab;
    // The screen the rows' buttons report to.
    public GameObject shopObj;
    public ScrollViewType scrollViewType;
    /// <summary>
    /// Entries are JSONNode objects except for RoomList (string), Room (room) and Tut (Tutorial);
    /// BindRow casts to these types, so an entry of another type makes the cast throw.
    /// </summary>
    public ArrayList listItemsScrollView;
    public OnDoneLoadData onDoneLoadData;

    /// <summary>
    /// One binder per populator, reused for every row and every rebind.
    /// </summary>
    private BindDataItemScrollView bindData = new BindDataItemScrollView();

    /// <summary>
    /// Binds from whatever list is already set, then fires onDoneLoadData if a listener is
    /// attached; ReBindData never fires it.
    /// </summary>
    public void StartDemo()
    {
        BindRows();
        if (onDoneLoadData != null)
        {
            onDoneLoadData();
        }
    }

    public void ReBindData(ArrayList list)
    {
        listItemsScrollView = list;
        BindRows();
    }

    private void BindRows()
    {
        // A null list counts as zero rows, so the old rows are still cleared and the table is left
        // empty.
        int count = listItemsScrollView == null ? 0 : listItemsScrollView.Count;
        while (table.transform.childCount > 0)
        {
            // The loop always takes child 0. SetParent(null) detaches it at once because Destroy
            // only takes effect at the end of the frame; without the detach childCount would never
            // drop and the loop would not end.
            Transform old = table.transform.GetChild(0);
            old.SetParent(null);
            Destroy(old.gameObject);
        }
        for (int i = 0; i < count; i++)
        {
            GameObject row = NGUITools.AddChild(table.gameObject, itemPrefab);
            // Must be set before BindRow: the prefab needs an InfiniteItemBehavior, and button
            // handlers use this index to find the row's entry.
            row.GetComponent<InfiniteItemBehavior>().itemDataIndex = i;
            BindRow(row, listItemsScrollView[i], i);
        }
        // Lays out the rows that were just added.
        table.Reposition();
    }

    private void BindRow(GameObject row, object data, int index)
    {
        // With 'as', node is null for the string, room and Tutorial entries instead of throwing;
        // the cases that use those entries cast data directly.
        JSONNode node = data as JSONNode;
        switch (scrollViewType)
        {
            case ScrollViewType.RoomList:
                bindData.BindDataToRoomList(row, (string)data, shopObj, index);
                break;
            case ScrollViewType.SettingList:
                bindData.BindDataToRoomSetting(row, node, shopObj, index);
                break;
            case ScrollViewType.Friend:
                bindData.BindDataToFriend(row, node, index, shopObj, false);
                break;
            case ScrollViewType.FindFriend:
                bindData.BindDataToFriend(row, node, index, shopObj, true);
                break;
            case ScrollViewType.HistoryWL:
                bindData.BindDataToHistoryWL(row, node);
                break;
            case ScrollViewType.Rank:
                bindData.BindDataToRank(row, node, shopObj, index);
                break;
            case ScrollViewType.InvitePlay:
                bindData.BindDataInvitePlay(row, node, shopObj, index);
                break;
            case ScrollViewType.MailBox:
                bindData.BindDataToMailBox(row, node, shopObj);
                break;
            case ScrollViewType.Reward:
                bindData.BindDataToReward(row, node, shopObj);
                break;
            case ScrollViewType.Room:
                bindData.BindDataToRoom(row, (room)data, shopObj);
                break;
            case ScrollViewType.Tut:
                bindData.BindDataToTut(row, (Tutorial)data, shopObj);
                break;
            case ScrollViewType.GoldNew:
                bindData.BindDataToGoldDiamondDetailNew(row, node, index, shopObj);
                break;
            case ScrollViewType.BuyVIP:
                bindData.BindDataToBuyVIP(row, node, shopObj);
                break;
            case ScrollViewType.Gold:
                bindData.BindDataToGoldDiamondDetail(row, node, index, shopObj);
                break;
            // During the tutorial the shop puts the cheapest cue first.
            case ScrollViewType.Skinny:
                // PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never saved
                // a tutorial status also gets the first row highlighted.
                bindData.BindDataToSkinny(row, node, shopObj, index == 0 && PlayerPrefs.GetInt("TutorialStatus") == 0);
                break;
            case ScrollViewType.SkinnyInGame:
                bindData.BindDataToSkinnyInGame(row, node, shopObj, index == 0 && PlayerPrefs.GetInt("TutorialStatus") == 0);
                break;
        }
    }
}
