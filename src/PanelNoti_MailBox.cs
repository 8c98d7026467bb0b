/*
 * Loads the current user's mailbox from the server, shows one kind of entry in an infinite scroll
 * list, and lets the user open or delete entries. loadNewList asks PoolAPI for the mail.
 * OnDoneLoadDataMail keeps the full result and passes the filtered part to InfiniteListPopulator,
 * which calls DoneLoadDataMailBox once the rows exist. Opening an entry fills the shared
 * PanelOpenInfo and records the entry in a per-user cache file. Deleting asks the server, then
 * rebuilds the list from the stored full result without reloading it.
 */
using UnityEngine;
using System.Collections;

public class PanelNoti_MailBox : MonoBehaviour {
    public PanelLoading loadList;
	private PoolAPI poolAPI;
    public UIScrollView scrview;

    /// <summary>
    /// Full, unfiltered server result from the last load or delete; OnDoneDeleteMail removes
    /// entries from it and filters it again.
    /// </summary>
    private ArrayList tempList;

    public UITable table;
    public bool isMail = true;

    /// <summary>
    /// Id of an entry to open automatically after the next load; it is reset to 0 only when a
    /// matching row is found.
    /// </summary>
    public static int idFromDeal = 0;

    /// <summary>
    /// The delete request's user, id and type are kept here until OnDoneDeleteMail uses them to
    /// find the entry; being static, they are shared by every instance.
    /// </summary>
    private static int indexUser;
    private static int indexDeletingMail;
    private static int indexType;
    public PanelOpenInfo openInfo;

    public NotiMessage noti;

    public void loadNewList()
    {
		poolAPI = FindObjectOfType<PoolAPI>();
		poolAPI.ExecuteMail(OnDoneLoadDataMail,socketplugin.ShareNetWork.player.userid);
    }

	private void OnDoneLoadDataMail(ArrayList result){
		tempList = result;
		var temp = new ArrayList();
		for (var i = 0; i < result.Count; i++) {
			// With isMail only type 1 entries are kept, otherwise only type 0; entries of any
			// other type are dropped in both cases.
			if (isMail) {
				if ((result[i] as SimpleJSON.JSONNode)["type"].AsInt == 1) {
					temp.Add (result [i]);
				}
			} else {
				if ((result [i] as SimpleJSON.JSONNode) ["type"].AsInt == 0) {
						temp.Add (result[i]);
					}
			}
		}
		var populator = scrview.GetComponent<InfiniteListPopulator>();
		populator.listItemsScrollView = temp;
		populator.shopObj = gameObject;
		populator.scrollViewType = InfiniteListPopulator.ScrollViewType.MailBox;
		populator.onDoneLoadData = DoneLoadDataMailBox;

		populator.StartDemo();
	}

    void DoneLoadDataMailBox(){
		loadList.StopLoad();
        scrview.ResetPosition();
        if(idFromDeal > 0){
            for(int i = 0; i < table.transform.childCount ; i++){
                GameObject it = table.transform.GetChild(i).gameObject;
                Debug.Log("idmailBox" + it.GetComponent<ScrollNotiItem>().id);
                if(it.GetComponent<ScrollNotiItem>().id == idFromDeal){
					// The row's third child is passed because openContent reads the row through
					// item.transform.parent.
					openContent(it.transform.GetChild(2).gameObject);
                    idFromDeal = 0;
                    return;
                }
            }
        }
    }

	public void openContent(GameObject item){
        SoundManager.instance.PlayEfxClicked();
		openInfo.createTime = item.transform.parent.GetComponent<ScrollNotiItem> ().createTime;
		openInfo.title = "[" + CommonFunction.ConvertTimeServer(openInfo.createTime).ToString("HH:mm:ss") + "] " +
			item.transform.parent.GetComponent<ScrollNotiItem> ().title;
		openInfo.content = item.transform.parent.GetComponent<ScrollNotiItem> ().content;
		// The cache key is createTime/id/userid; for example createTime 5, id 12 and user 7 give
		// "5/12/7".
		var temp = item.transform.parent.GetComponent<ScrollNotiItem> ().createTime
			+ "/" + item.transform.parent.GetComponent<ScrollNotiItem> ().id + "/" + socketplugin.ShareNetWork.player.userid;
		CommonFunction.saveKeyToFile(temp,GlobalVariable.Instance.cacheMailFileName,socketplugin.ShareNetWork.player.userid);
		item.transform.parent.GetComponent<ScrollNotiItem> ().sOpen.spriteName = "nut-hom-thu";
		item.transform.parent.GetComponent<ScrollNotiItem> ().sOpen.MakePixelPerfect();
		item.transform.parent.GetComponent<ScrollNotiItem> ().sOpen.transform.localPosition = new Vector3(375,15,0);
		openInfo.setItem();
	}

	public void deleteContent(GameObject item){
		SoundManager.instance.PlayEfxClicked();
		indexUser = item.transform.parent.GetComponent<ScrollNotiItem> ().usrID;
		indexDeletingMail = item.transform.parent.GetComponent<ScrollNotiItem> ().id;
		indexType = item.transform.parent.GetComponent<ScrollNotiItem> ().type;
		// Only type 1 entries are deleted on the server; other types show a notice and send
		// nothing.
		if (indexType == 1) {
			poolAPI = FindObjectOfType<PoolAPI>();
			poolAPI.ExecuteDeleteMail(OnDoneDeleteMail,indexUser,indexDeletingMail,indexType);
            loadList.StartLoading();
		} else{
            noti.ShowNotification(DefineLanguage.MailBoxCantDelete[GlobalVariable.Instance.indexLanguage]);
		}
	}

	private void OnDoneDeleteMail(ArrayList result)
	{
		for(var i=0;i<tempList.Count;i++){
			var item = tempList[i] as SimpleJSON.JSONNode;
			if(item["id"].AsInt == indexDeletingMail && item["userid"].AsInt == indexUser && item["type"].AsInt == indexType){
				tempList.RemoveAt(i);
			}
		}
		OnDoneLoadDataMail(tempList);

        loadList.StopLoad();
        noti.ShowNotification(DefineLanguage.MailBoxDeleteSuccess[GlobalVariable.Instance.indexLanguage]);
	}

}
