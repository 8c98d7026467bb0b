using UnityEngine;
using System.Collections;
using SimpleJSON;
using socketplugin;

/// <summary>
/// Controller of the "ChangeAwardP" scene: spending coins (gold) on the awards the server lists,
/// the history of those exchanges (a pending one can be cancelled, a delivered card can be used to
/// top up) and the titi points. The menu pushes its screen and 32 before loading the scene; 32
/// stays on the stack while the shop is visited from here (the shop comes back by it) and is
/// popped on back. Network callbacks only set flags; Update shows the results.
/// </summary>
public class ChangeAwardP : MonoBehaviour, doithuongListener, huydoithuongListener, shopListener
{
	public GameObject panelAdward;
	public GameObject panelHistory;
	public GameObject panelConfirm;
	public UILabel labelConfirm;
	public UILabel labelTitle;
	public UILabel labelTotalGold;
	public UILabel labelTitiDay;
	public UILabel labelTitiWeek;
	public UITable tableAdward;
	public UITable tableHistory;
	public GameObject itemAdward;
	public GameObject itemHistory;
	public NotiMessage notiMessage;
	public PanelLoading panelLoading;

	private PoolAPI poolAPI;
	private BindDataItemScrollView bindData = new BindDataItemScrollView();
	private ArrayList adwards = new ArrayList();
	// The row button the confirm dialog or the last request is for.
	private GameObject clickedItem;
	// What the confirm dialog accepts: 0 exchange, 1 cancel, 2 go to the gold top-up.
	private int confirmType;

	private bool isDone;
	private bool isError;
	private bool isDoneCancel;
	private bool isDoneCard;
	private bool isTiti;
	private string message = string.Empty;

	void Start ()
	{
		poolAPI = FindObjectOfType<PoolAPI> ();
		ShowMoney ();
		ButtonAdward ();
		ShareNetWork.centersenddata.calllaydiemtiti (this);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackButton ();
		}
		if (isDone) {
			isDone = false;
			ShowMoney ();
			panelLoading.StopLoad ();
			notiMessage.ShowNotification (message);
		}
		if (isError) {
			isError = false;
			panelLoading.StopLoad ();
			notiMessage.ShowNotification (message);
		}
		if (isDoneCancel) {
			isDoneCancel = false;
			ShowMoney ();
			ShowRowDone (DefineLanguage.AdwardCancelLabel [GlobalVariable.Instance.indexLanguage]);
		}
		if (isDoneCard) {
			isDoneCard = false;
			ShowMoney ();
			ShowRowDone (DefineLanguage.AdwardInsertedLabel [GlobalVariable.Instance.indexLanguage]);
		}
		if (isTiti) {
			isTiti = false;
			labelTitiDay.text = string.Empty + ShareNetWork.player.titiday;
			labelTitiWeek.text = string.Empty + ShareNetWork.player.titiweek;
		}
	}

	void ShowMoney ()
	{
		labelTotalGold.text = DefineLanguage.TotalGoldChangeAdward [GlobalVariable.Instance.indexLanguage] + ": " + CommonFunction.FormatMoney (ShareNetWork.player.money);
	}

	/// <summary>
	/// The history row of the clicked button gets the text in place of its note, and its button goes.
	/// </summary>
	void ShowRowDone (string text)
	{
		panelLoading.StopLoad ();
		notiMessage.ShowNotification (message);
		clickedItem.transform.parent.parent.GetChild (1).GetComponent<UILabel> ().text = text;
		clickedItem.SetActive (false);
	}

	public void ButtonAdward ()
	{
		panelAdward.SetActive (true);
		panelHistory.SetActive (false);
		labelTitle.text = DefineLanguage.TitleChangeAdward [GlobalVariable.Instance.indexLanguage];
		panelLoading.StartLoading ();
		poolAPI.ExecuteListOrt (OnDoneLoadAdward, "GetDanhSachDoiThuong");
	}

	public void ButtonHistory ()
	{
		panelAdward.SetActive (false);
		panelHistory.SetActive (true);
		labelTitle.text = DefineLanguage.AdwardHisTitle [GlobalVariable.Instance.indexLanguage];
		panelLoading.StartLoading ();
		poolAPI.ExecuteLSOrt (OnDoneLoadHistory);
	}

	void OnDoneLoadAdward (ArrayList result)
	{
		adwards = result;
		BindRows (tableAdward, itemAdward, result, false);
	}

	void OnDoneLoadHistory (ArrayList result)
	{
		BindRows (tableHistory, itemHistory, result, true);
	}

	void BindRows (UITable table, GameObject item, ArrayList result, bool isHistory)
	{
		for (int i = 0; i < table.transform.childCount; i++) {
			Destroy (table.transform.GetChild (i).gameObject);
		}
		foreach (JSONNode node in result) {
			GameObject row = NGUITools.AddChild (table.gameObject, item);
			if (isHistory) {
				bindData.BindDataToHisAdward (row, node, gameObject);
			} else {
				bindData.BindDataToChangeAdward (row, node, gameObject);
			}
		}
		table.Reposition ();
		panelLoading.StopLoad ();
	}

	/// <summary>
	/// An award's button is named after the award id. Without enough coins the dialog offers the top-up.
	/// </summary>
	public void ReceiveMessageAdward (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		clickedItem = obj;
		foreach (JSONNode node in adwards) {
			if (node ["id"].Value != obj.name) {
				continue;
			}
			long price = (long)node ["money"].AsDouble;
			if (ShareNetWork.player.money < price) {
				notiMessage.ShowNotification (DefineLanguage.NotifyNotEnoughGoldAdward [GlobalVariable.Instance.indexLanguage]);
				ShowConfirm (2, DefineLanguage.AdwardDialogTitleInsertCard [GlobalVariable.Instance.indexLanguage]);
			} else {
				ShowConfirm (0, string.Format (DefineLanguage.AdwardDialogTitle [GlobalVariable.Instance.indexLanguage], CommonFunction.FormatMoney (price), node ["title"].Value));
			}
		}
	}

	/// <summary>
	/// A pending exchange's cancel button is named after the exchange id.
	/// </summary>
	public void ReceiveMessageCancel (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		clickedItem = obj;
		ShowConfirm (1, DefineLanguage.AdwardDialogTitleCancel [GlobalVariable.Instance.indexLanguage]);
	}

	/// <summary>
	/// A delivered card's button is named "sku:card number:serial:exchange id"; the card tops up the account.
	/// </summary>
	public void ReceiveMessageInsertCard (GameObject obj)
	{
		SoundManager.instance.PlayEfxClicked ();
		clickedItem = obj;
		string[] card = obj.name.Split (':');
		panelLoading.StartLoading ();
		ShareNetWork.centersenddata.callnapthedoithuong (this, int.Parse (card [3]), card [0], card [2], card [1]);
	}

	void ShowConfirm (int type, string text)
	{
		confirmType = type;
		labelConfirm.text = text;
		panelConfirm.SetActive (true);
	}

	public void ButtonAccept ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelConfirm.SetActive (false);
		if (confirmType == 0) {
			panelLoading.StartLoading ();
			ShareNetWork.centersenddata.calldoithuong (this, clickedItem.name);
		} else if (confirmType == 1) {
			panelLoading.StartLoading ();
			ShareNetWork.centersenddata.callhuydoithuong (this, int.Parse (clickedItem.name));
		} else {
			SoundManager.instance.PlayEfxChangeScene ();
			NavgatorScreen.AddScreen (10);
			AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
		}
	}

	public void ButtonCancel ()
	{
		SoundManager.instance.PlayEfxClicked ();
		panelConfirm.SetActive (false);
	}

	public void BackButton ()
	{
		SoundManager.instance.PlayEfxChangeScene ();
		NavgatorScreen.BackScreen ();
		AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
	}

	public void donedoithuong (string message)
	{
		this.message = message;
		isDone = true;
	}

	public void exceptiondoithuong (string message)
	{
		this.message = message;
		isError = true;
	}

	public void donediemtiti (int ititiday, int ititiweek)
	{
		isTiti = true;
	}

	public void donehuydoithuong (string message)
	{
		this.message = message;
		isDoneCancel = true;
	}

	public void exceptionhuydoithuong (string message)
	{
		this.message = message;
		isError = true;
	}

	public void donebuynapthecao (string message)
	{
		this.message = message;
		isDoneCard = true;
	}

	public void exceptionbuynapthecao (string message)
	{
		this.message = message;
		isError = true;
	}

	public void donemuagay ()
	{
	}

	public void exceptionmuagay (string message)
	{
	}

	public void donesudunggay (int idstick)
	{
	}

	public void exceptionsudunggay (string message)
	{
	}

	public void donebuybilling (string message)
	{
	}

	public void exceptionbuybilling (string message)
	{
	}

	public void donenapgiftcode (string message, long money)
	{
	}
}
