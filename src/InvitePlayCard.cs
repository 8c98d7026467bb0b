/*
 * Runs the invite-to-play flow for card games, where gameid picks the socket calls for both the
 * user list request and the invite. Enabling the panel clears the list and requests ids. The
 * socket reply reaches donelaydanhsach, which stores the id string and raises isHasList; Update
 * then asks PoolAPI for the users' details. The details, each tagged with a "checked" field,
 * become InfiniteListPopulator's listItemsScrollView, which the tick handlers change and
 * SendInvite reads to build the invite. RefreshListIvite works at most once every three seconds.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;

public class InvitePlayCard : MonoBehaviour, socketplugin.danhsachnguoichoingoaiphongchoListener
{
    /// <summary>
    /// Comma-free raw reply from the socket layer; an empty string leads to the no-user notice
    /// instead of a details request.
    /// </summary>
    private string listUserOnline = string.Empty;

    /// <summary>
    /// Raised by donelaydanhsach and consumed by Update; volatile makes a write from another thread
    /// visible to the read in Update.
    /// </summary>
    private volatile bool isHasList = false;

    /// <summary>
    /// Selects the socket calls: 0 and 1 each have their own list request and invite call. With any
    /// other value, GetListUserIdOnline requests nothing, and SendInvite sends nothing but still
    /// closes the panel when rows are ticked.
    /// </summary>
    public int gameid = 0;
    public NotiMessage notiMessage;
    public UIToggle checkBoxAll;
    public GameObject scrollViewInVitePlay;
    public GameObject loaddingtext;

    /// <summary>
    /// Cleared by each refresh and set back by CheckTimeRefresh after three seconds.
    /// </summary>
    private bool isRefreshed = true;

    void Start()
    {
        // Without this registration the list reply never reaches donelaydanhsach.
        socketplugin.ShareNetWork.session.itsMessenger.setDanhsachplayngoaiphongcho(this);
    }

    void OnEnable()
    {

        RefreshListIvite();

        // Restarts the loading animation that the empty-list branch turns off.
        loaddingtext.GetComponent<TextLoading>().enabled = true;
    }

    void Update()
    {
        if (isHasList)
        {
            // Cleared before processing, so a reply arriving during the call is picked up on a
            // later frame.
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
        if (gameid == 0)
        {
            socketplugin.ShareNetWork.centersenddata.calllaydanhsachmoichoicard();
        }
        else if (gameid == 1)
        {
            socketplugin.ShareNetWork.centersenddata.calllaydanhsachmoichoicardlieng();
        }
    }

    private void GetUserInfoByUserId()
    {
        // No users: shows the localised notice and replaces the loading text with a fixed message,
        // then stops without calling PoolAPI.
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

        // Looks up PoolAPI in the scene each time; OnDoneLoadListUserInfo gets the fetched
        // records.
        PoolAPI poolAPI = UnityEngine.Object.FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteListUserInfo(listUserOnline, OnDoneLoadListUserInfo);

    }

    void OnDoneLoadListUserInfo(ArrayList result)
    {
        if (loaddingtext != null)
        {
            loaddingtext.SetActive(false);
        }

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
        // Round-trips the records through JSON text so each becomes a JSONNode with checked set to
        // "0"; these nodes replace the original entries at the same indexes.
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
        // Updates only the first row with a matching userId; an unknown id leaves the list
        // unchanged.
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
        // The row's user id is read from the toggle's parent, and the toggle value is copied into
        // that row.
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
        // Calls within three seconds of the previous refresh are ignored entirely.
        if (isRefreshed)
        {
            InfiniteListPopulator infiniteListPopulator =
            scrollViewInVitePlay.GetComponent<InfiniteListPopulator>();


            infiniteListPopulator.listItemsScrollView = new ArrayList();
            infiniteListPopulator.scrollViewType = InfiniteListPopulator.ScrollViewType.InvitePlay;
            infiniteListPopulator.onDoneLoadData = DoneLoadDataInvitePlay;

            infiniteListPopulator.StartDemo();

            checkBoxAll.value = false;

            // The IsInvoking check keeps one pending timer at a time.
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

        // Collects ids of rows with checked 1; for example, ids 3 and 7 give "3,7," before the
        // last comma is removed.
        for (int i = 0; i < vList.Count; i++)
        {
            JSONNode jsonNode = vList[i] as JSONNode;

            if (jsonNode["checked"].AsInt == 1)
            {
                listUserId = listUserId + jsonNode["userId"].Value + ",";
            }
        }

        // Nothing ticked means no invite is sent and the panel stays open.
        if (listUserId != string.Empty)
        {
            listUserId = listUserId.Substring(0, listUserId.Length - 1);
            if (gameid == 0)
            {
                socketplugin.ShareNetWork.centersenddata.callmoichoicard(listUserId);
            }
            else if (gameid == 1)
            {
                socketplugin.ShareNetWork.centersenddata.callmoichoicardlieng(listUserId);
            }

            gameObject.SetActive(false);
        }
    }

    public void CheckAll()
    {
        ArrayList vList = scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().listItemsScrollView;

        for (int i = 0; i < vList.Count; i++)
        {
            JSONNode jsonNode = vList[i] as JSONNode;

            // Copies the select-all value into every row; ReBindData then redraws the rows so the
            // toggles agree.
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
        // Stores the reply and raises the flag; Update does the rest.
        Debug.Log("Danh sach ve:" + liuser);
        listUserOnline = liuser;

        isHasList = true;
    }

    #endregion
}
