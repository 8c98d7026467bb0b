using UnityEngine;
using System.Collections;
using socketplugin;

/// <summary>
/// The mailbox mission list. Rows come from GetNhiemVu; a finished, unclaimed row's button claims
/// its reward by command 68. The reply arrives on the socket thread, so it only sets a flag that
/// Update acts on.
/// </summary>
public class PanelReward_MailBox : MonoBehaviour, inboxListener {
    public PanelLoading loadList;
	private PoolAPI poolAPI;
    public UIScrollView scrview;

    public NotiMessage noti;

    private bool isDoneNhanThuong;
    private bool isErrorNhanThuong;
    private string message = "";

    public void loadNewList()
    {
		poolAPI = FindObjectOfType<PoolAPI>();
		poolAPI.ExecuteReward(OnDoneLoadDataReward);
    }

	private void OnDoneLoadDataReward(ArrayList result){
		var populator = scrview.GetComponent<InfiniteListPopulator>();
		populator.listItemsScrollView = result;
		populator.shopObj = gameObject;
		populator.scrollViewType = InfiniteListPopulator.ScrollViewType.Reward;
		populator.onDoneLoadData = DoneLoadDataReward;

		populator.StartDemo();
	}

    void DoneLoadDataReward(){
		loadList.StopLoad();
        scrview.ResetPosition();
    }

	/// <summary>
	/// Button message of a row's claim button; the row is the button's parent.
	/// </summary>
	public void claimReward(GameObject item){
		SoundManager.instance.PlayEfxClicked();
		ScrollRewardItem reward = item.transform.parent.GetComponent<ScrollRewardItem> ();
		if (reward.isreward) {
			noti.ShowNotification(DefineLanguage.MailBoxIsRewardTrue[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		loadList.StartLoading();
		ShareNetWork.centersenddata.callnhanthuong(this, reward.manv, reward.dateid);
	}

	void Update ()
	{
		// A successful claim reloads the list, so the row shows the claimed state the server keeps.
		if (isDoneNhanThuong) {
			isDoneNhanThuong = false;
			noti.ShowNotification(message);
			loadNewList();
		}
		if (isErrorNhanThuong) {
			isErrorNhanThuong = false;
			loadList.StopLoad();
			noti.ShowNotification(message);
		}
	}

    public void donenhanthuong(string message)
    {
        this.message = message;
        isDoneNhanThuong = true;
    }

    public void exceptionnhanthuong(string message)
    {
        this.message = message;
        isErrorNhanThuong = true;
    }
}
