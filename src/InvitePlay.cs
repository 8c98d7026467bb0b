/*
 * Shows a list of online users who can be invited to play, lets the player tick some or all of
 * them, and sends the invitation. Enabling the panel clears the scroll view and asks the socket
 * layer for user ids. The reply arrives through donelaydanhsach, which only stores the id string
 * and raises isHasList; Update then passes the ids to PoolAPI to fetch user details. The details
 * are tagged with a "checked" field and handed to InfiniteListPopulator, whose listItemsScrollView
 * list is the shared state that the tick handlers edit and SendInvite reads. Refreshes are limited
 * to one per three seconds.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;

public class InvitePlay : MonoBehaviour, socketplugin.danhsachnguoichoingoaiphongchoListener
{
    /// <summary>
    /// Raw user id string from the last socket reply; an empty string makes GetUserInfoByUserId
    /// show the no-user notice instead of requesting details.
    /// </summary>
    private string listUserOnline = string.Empty;

    /// <summary>
    /// Raised by the socket callback and cleared by Update before processing, so each reply is
    /// handled once; volatile makes a write from another thread visible to Update's read.
    /// </summary>
    private volatile bool isHasList = false;

    public NotiMessage notiMessage;
    public UIToggle checkBoxAll;
    public GameObject scrollViewInVitePlay;
    public GameObject loaddingtext;

    /// <summary>
    /// True while a refresh is allowed; RefreshListIvite clears it and CheckTimeRefresh sets it
    /// again three seconds later.
    /// </summary>
    private bool isRefreshed = true;

    void Start()
    {
        // Registers this component as the receiver of the user list reply; without it
        // donelaydanhsach is never called.
        socketplugin.ShareNetWork.session.itsMessenger.setDanhsachplayngoaiphongcho(this);
    }

    void OnEnable()
    {

        RefreshListIvite();

        // Restarts the loading animation, which GetUserInfoByUserId turns off when the list comes
        // back empty.
        loaddingtext.GetComponent<TextLoading>().enabled = true;
    }

    void Update()
    {
        if (isHasList)
        {
            // The flag is cleared before processing, so a reply that arrives meanwhile raises it
            // again and is handled on a later frame.
            isHasList = false;
            GetUserInfoByUserId();
        }
    }

    public void GetListUserIdOnline()
    {
        if (loaddingtext != null)
        {
            loaddingtext.SetActive(true);
        }
        socketplugin.ShareNetWork.centersenddata.calldanhsachuserngoaiphongcho();
    }

    private void GetUserInfoByUserId()
    {
        if (listUserOnline == string.Empty)
        {
            if (notiMessage != null)
            {
                notiMessage.ShowNotification(DefineLanguage.NotifyNoUserOnline[GlobalVariable.Instance.indexLanguage]);
            }

            if (loaddingtext != null)
            {
                loaddingtext.GetComponent<TextLoading>().enabled = false;
                loaddingtext.GetComponent<UILabel>().text = "Không còn user ngoài phòng chờ !";
            }

            return;
        }

        // Looks up the PoolAPI instance in the scene on each call; OnDoneLoadListUserInfo receives
        // the fetched user records.
        PoolAPI poolAPI = UnityEngine.Object.FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteListUserInfo(listUserOnline, OnDoneLoadListUserInfo);

    }

    void OnDoneLoadListUserInfo(ArrayList result)
    {
        if (loaddingtext != null)
        {
            loaddingtext.SetActive(false);
        }

        // Every row starts unticked because each record gets checked = "0" before the list is
        // shown.
        result = AddVariableJson(result);

        InfiniteListPopulator infiniteListPopulator =
        scrollViewInVitePlay.GetComponent<InfiniteListPopulator>();

        infiniteListPopulator.listItemsScrollView = result;
        infiniteListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.InvitePlay;
        infiniteListPopulator.onDoneLoadData = DoneLoadDataInvitePlay;

        infiniteListPopulator.StartDemo();
    }

    ArrayList AddVariableJson(ArrayList result)
    {
        // Serialises the list to JSON text and parses it back as a JSONNode array, then puts each
        // node into result at the same index. For two records, result ends up holding two JSONNode
        // objects, each with checked "0".
        JSONNode jsonNode = JSONNode.Parse(CommonFunction.ConvertArrayListToJSONNode(result));

        for (int i = 0; i < jsonNode.Count; i++)
        {
            jsonNode[i]["checked"] = "0";
            result[i] = jsonNode[i];
        }

        return result;
    }

    void ReBindDataChecked(int userId, bool isChecked)
    {
        // Changes only the first row whose userId matches; an id that matches no row changes
        // nothing.
        ArrayList vList = scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().listItemsScrollView;

        for (int i = 0; i < vList.Count; i++)
        {
            JSONNode jsonNode = vList[i] as JSONNode;

            if (jsonNode["userId"].AsInt == userId)
            {
                jsonNode["checked"] = isChecked ? "1" : "0";

                vList[i] = jsonNode;

                break;
            }
        }

    }

    void DoneLoadDataInvitePlay()
    {
        scrollViewInVitePlay.GetComponent<UIScrollView>().ResetPosition();
    }

    public void CheckedUserId(GameObject item)
    {
        // The toggle's parent carries the row's user id, and the toggle's current value is copied
        // into that row's data.
        int userId = item.transform.parent.GetComponent<InfiniteItemBehavior>().userId;

        if (item.GetComponent<UIToggle>().value)
        {
            ReBindDataChecked(userId, true);
        }
        else
        {
            ReBindDataChecked(userId, false);
        }
    }

    public void RefreshListIvite()
    {
        // A call within three seconds of the last refresh does nothing, including the request for
        // new user ids.
        if (isRefreshed)
        {
            InfiniteListPopulator infiniteListPopulator =
            scrollViewInVitePlay.GetComponent<InfiniteListPopulator>();


            // Empties the view at once so old rows vanish while the new list loads; the select-all
            // box is reset to match.
            infiniteListPopulator.listItemsScrollView = new ArrayList();
            infiniteListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.InvitePlay;
            infiniteListPopulator.onDoneLoadData = DoneLoadDataInvitePlay;

            infiniteListPopulator.StartDemo();

            checkBoxAll.value = false;

            // The IsInvoking check keeps a single pending timer.
            if (!IsInvoking("CheckTimeRefresh"))
            {
                Invoke("CheckTimeRefresh", 3f); //Set time delay refresh list invite
            }

            GetListUserIdOnline();

            isRefreshed = false;
        }



    }

    private void CheckTimeRefresh()
    {
        isRefreshed = true;
    }

    public void SendInvite()
    {
        ArrayList vList = scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().listItemsScrollView;

        string listUserId = string.Empty;

        // Builds a comma-separated id string from rows with checked 1; for example, ticked ids 5
        // and 9 give "5,9," and the trailing comma is cut below.
        for (int i = 0; i < vList.Count; i++)
        {
            JSONNode jsonNode = vList[i] as JSONNode;

            if (jsonNode["checked"].AsInt == 1)
            {
                listUserId = listUserId + jsonNode["userId"].Value + ",";
            }
        }

        // With nothing ticked, no invite is sent and the panel stays open.
        if (listUserId != string.Empty)
        {
            listUserId = listUserId.Substring(0, listUserId.Length - 1);

            socketplugin.ShareNetWork.centersenddata.callmoichoi(listUserId);

            gameObject.SetActive(false);
        }
    }

    public void CheckAll()
    {
        ArrayList vList = scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().listItemsScrollView;

        for (int i = 0; i < vList.Count; i++)
        {
            JSONNode jsonNode = vList[i] as JSONNode;

            // Writes the select-all value into every row; ReBindData then redraws the rows so
            // their toggles match.
            jsonNode["checked"] = checkBoxAll.value ? "1" : "0";
        }

        scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().ReBindData(vList);
    }

    #region close invite play
    public void CloseInvitePlay()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region API

    public void donelaydanhsach(string liuser)
    {
        // Only stores the data and raises the flag; the details request happens in Update.
        listUserOnline = liuser;

        isHasList = true;
    }

    #endregion
}
